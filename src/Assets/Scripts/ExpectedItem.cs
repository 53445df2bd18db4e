/*
 * Holds one scripted reaction tied to an expected flag name. Activated reports a match only while
 * the element is displayed. Action then applies the stored flag changes and runs one outcome
 * branch: a voice-over first, else a video, else a plain scene or room change. The setters must be
 * called beforehand, because Action reads only these fields.
 */
using UnityEngine;

public class ExpectedItem : VisualElement {

    private string _nextScene = null;
    private string _nextRoom = null;
    private string[] _flagsToActivate = null;
    private string[] _flagsDeactivate = null;
    private string _expected = string.Empty;
    /// <summary>
    /// For audio and video only the empty string means none, whereas the next room and next scene
    /// count as unset only when null.
    /// </summary>
    private string _video = string.Empty;
    private string _audio = string.Empty;

    public void setExpected(string e) {
        this._expected = e;
        // Also caches the scene manager into the inherited sm field, so this setter must run
        // before anything that relies on sm.
        sm = GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager)) as SceneManager;
    }

    public bool Activated(string flagLaunched) {
        if (flagLaunched == this._expected && IsDisplayed()) {
            return true;
        } else {
            return false;
        }
    }

    public void SetVideo(string vid) {
        this._video = vid;
    }

    public void SetNextRoom(string nr) {
        this._nextRoom = nr;
    }

    public void SetNextScene(string ns) {
        this._nextScene = ns;
    }

    public void Action() {
        Util.AddFlags(this._flagsToActivate);
        Util.RemoveFlags(this._flagsDeactivate);
        if (_audio != string.Empty) {
            print("playing audio");
            // The voice-over component removes itself after the clip length returned by
            // SetVoiceOver, and input stays blocked for the same span.
            VoiceOver newVo = this.gameObject.AddComponent(typeof(VoiceOver)) as VoiceOver;
            float timeSpace = newVo.SetVoiceOver(this._audio);
            newVo.Play();
            Destroy(newVo, timeSpace);
            Util.BlockInputsForTimer(timeSpace);

            // The room or scene change happens at once, not after the clip, and here a next room
            // wins over a next scene, the reverse of the video and plain branches.
            if (null != this._nextRoom) {
                Util.SetCurrentRoom(this._nextRoom);
            } else if (null != this._nextScene) {
                Util.ChangeScene(this._nextScene);
            }
        } else if (this._video != string.Empty) {
            // The video's destination prefers the next scene, then the next room, and otherwise
            // the current room; the skip button is then handed the new video.
            FrontVideo fv = GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(FrontVideo)) as FrontVideo;
            if (_nextScene != null) {
                fv.ChangeDestScene(_nextScene);
            } else if (null != this._nextRoom) {
                    fv.ChangeDestRoom(this._nextRoom);
            } else {
                    fv.ChangeDestRoom(Util.GetCurrentRoom());
            }
            fv.ChangeTexture(this._video);
            fv.SetRoomName(Util.GetCurrentRoom());
            ((GameObject.Find(Util.SCENEMANAGER_NAME).GetComponent(typeof(SceneManager))) as SceneManager).GetSkipButton().setFrontVideo(fv);
        } else if (null != this._nextScene) {
            Util.ChangeScene(this._nextScene);
        } else if (null != this._nextRoom) {
        Util.SetCurrentRoom(this._nextRoom);
        }
    }

    public string GetExpected() {
        return _expected;
    }

    public void SetAudio(string audio) {
        this._audio = audio;
    }

    public void SetFlags(string[] f) {
        this._flagsToActivate = f;
    }

    public void SetFlagsToDeactivate(string[] f) {
        this._flagsDeactivate = f;
    }
}
