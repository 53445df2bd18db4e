/*
 * A countdown that fires one action when it runs out while displayed, drawing a shrinking time bar
 * meanwhile. Setters store what the action does. Action applies flags, then plays a video, or else
 * a voice over, or else shows a popup and changes scene or room. Time passes only while
 * IsDisplayed is true, and _activated makes the action fire once.
 */
using UnityEngine;
using System;

public class TimedEvent : VisualElement{
    private float _timeCurrent;
    private bool _activated;
    /// <summary>
    /// Used only until SetTime replaces it.
    /// </summary>
    private float _timeTotal = 0.5f;

    protected string[] _flags;
    protected string[] _flagsDeactivate;
    private string _newRoomName;
    private string _newSceneName;
    private string _audioName;
    private string _videoName;
    private string _popupText;
    private Texture _textureJauge;

    private int _screenWidth;

    private int _depth = Util.DEPTH_BUTTON;

    public void SetTime(float t) {
        // The bar texture is loaded only here, and both times are set so the bar starts full.
        _textureJauge = (Texture)Resources.Load("NavigationHelper/barre_temps");
        _timeTotal = t;
        _timeCurrent = t;
    }
    public void SetFlagsToActivate(string[] f) {
        _flags = f;
    }
    public void SetFlagsToDeactivate(string[] f) {
        _flagsDeactivate = f;
    }
    public void SetVideo(string vid) {
        _videoName = vid;
    }
    public void SetNewRoom(string nr) {
        _newRoomName = nr;
    }
    public void SetNewScene(string ns) {
        _newSceneName = ns;
    }
    public void SetAudio(string audio) {
        _audioName = audio;
    }
    public void SetPopUpText(string t) {
        _popupText = t;
    }


    private void Action() {

        // Flags change before any media, whichever branch runs next.
        Util.AddFlags(_flags);
        Util.RemoveFlags(_flagsDeactivate);
        // A video takes priority: room and scene go to the video player, and audio and popup text
        // are ignored.
        if (_videoName != null) {
            FrontVideo _fv = (FrontVideo)GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(FrontVideo));
            _fv.ChangeTexture(_videoName);
            if (_newRoomName != null) {
                _fv.ChangeDestRoom(_newRoomName);
            }
            if (_newSceneName != null) {
                _fv.ChangeDestScene(_newSceneName);
            }
            _fv.SetRoomName(Util.GetCurrentRoom());
        }
        else if (_audioName != null) {
            VoiceOver _vo = (VoiceOver)GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(VoiceOver));
            // The clip length decides when the voice over is destroyed and how long input stays
            // blocked.
            float duration = _vo.SetVoiceOver(_audioName);
            _vo.Play();
            Destroy(_vo, duration);
            Util.BlockInputsForTimer(duration);
        }
        else {
            if (_popupText != null) {
                PopUp pop = (PopUp)GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(PopUp));
                pop.SetPopupText(_popupText);
            }
            // When both are set, the scene change wins over the room change.
            if (_newSceneName != null) {
                Util.ChangeScene(_newSceneName);
            }
            else if (_newRoomName != null) {
                Util.SetCurrentRoom(_newRoomName);
            }
        }

    }

    void Update() {
        if(IsDisplayed() && !_activated) {
            if(_timeCurrent > 0) {
                _timeCurrent -= Time.deltaTime;
            }
            // Checked after the decrement on the same frame, so a time of 0 fires on the first
            // displayed frame.
            if(_timeCurrent <= 0) {
                Action();
                _activated = true;
            }
        }
    }

    void OnGUI() {
        _screenWidth = Screen.width;
        GUI.depth = _depth;
        int cadreWidth = 345;
        int cadreHeight = 26;
        int offset_border = Mathf.FloorToInt((Config.WINDOW_WIDTH * Config.RESOLUTION_RATIO - cadreWidth) / 2);
        if(IsDisplayed()) {
            // The group width is the fraction of time left times 1.1 times the frame width,
            // clipping the bar from the right. Half the time left gives 0.5*345*1.1 = 189.75
            // pixels.
            GUI.BeginGroup(new Rect(offset_border, Config.OFFSET_HEIGHT + 3 * Config.WINDOW_HEIGHT / 4 * Config.RESOLUTION_RATIO,(_timeCurrent / _timeTotal) * cadreWidth * 1.1F, cadreHeight),new GUIStyle());
            GUI.Box(new Rect(0f,0f,cadreWidth,cadreHeight),_textureJauge,new GUIStyle());
            GUI.EndGroup();
        }
    }


}
