/*
 * Plays a voice clip with subtitles in step. SetVoiceOver loads the clip and adds a Subtitles
 * component, and must come before Play or Update, which both use them. Each frame, Update applies
 * the configured volume and passes the elapsed time to the subtitles.
 */
using UnityEngine;

public class VoiceOver : SceneComponent {
    AudioSource bg;
    private float _time;
    private Subtitles _st;

    public float SetVoiceOver(string _voiceOver) {
        bg = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
        bg.clip = (AudioClip)Resources.Load("Sounds/" + _voiceOver);
        _st = (Subtitles)GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(Subtitles));
        _st.SetAudioName(_voiceOver);
        _time = 0;
        // Returns the clip length in seconds, which callers use to schedule destruction.
        return bg.clip.length;
    }

    public void Play() {
        bg.Play();
        // The subtitles are removed when the clip ends.
        Destroy(_st, bg.clip.length);
        Util.HideInventoryForTime(bg.clip.length);
    }

    void Update() {
        bg.volume = Config.GetVolume();
        _st.SetTime(_time);
        _time += Time.deltaTime;
    }
}
