/*
 * Runs a minigame room on top of the background layer. The first displayed Update calls Activate,
 * which adds a bonus clock and a start banner to the scene manager, pauses the playing background
 * music and starts looping minigame music. Subclasses set _victory. ActionWhenVictory then waits
 * out _timerBeforeVictory, applies flags, scores the clock bonus, restores the music and leaves
 * through a video, a scene or a room. Volume follows the config every frame.
 */
using UnityEngine;
using System.Collections;

public class MiniGame : BackgroundLayer {
    
	protected MinigameBonusClock _clock;
	
	protected float _timerBeforeVictory;
	
	protected int _maxScore;
	protected int _currentScore;
	protected int _tmpScore = 0;
	
	protected bool _victory;
	protected bool _activated;
	
	protected string _newRoom;
	protected string _newScene;
	protected string _videoName;
	protected string[] _flags = new string[0];
	protected string[] _flagsToDeactivate = new string[0];
	
	protected ArrayList bgm;
	protected AudioSource minigameAudio;
	protected MingameStarter starter;
	
	public MiniGame() {
	}
	
	public void SetVideoName(string video) {
		this._videoName = video;
	}
	
	protected virtual void OtherUpdateActions() {
		
	}
	
	
	void Update() {
		if (minigameAudio != null) {
		minigameAudio.volume = Config.GetVolume();
		}
		
		// _activated limits Activate to one call per instance.
		if( IsDisplayed() && !_activated) {
			Activate();
			_activated = true;
		}
		
		if(IsDisplayed() &&  _activated && _victory) {
			ActionWhenVictory();
		}
		OtherUpdateActions();
	}
	
	protected virtual void IncreaseDifficultyWithStarScore() {
	}
	
	public void SetMaxScore(int max) {
		this._maxScore = max;
	}
	
	public int GetMaxScore() {
		return _maxScore;
	}
	
	public void SetCurrentScore(int score) {
		this._currentScore = score;
	}
	
	public int GetCurrentScore() {
		return _currentScore;
	}
	
	protected virtual void ActionWhenVictory() {
        if (_timerBeforeVictory > 0) {
            _timerBeforeVictory -= Time.deltaTime;
            return;
        }
        // Cleared before the exit, so the victory steps run once.
        _victory = false;
        
        Util.AddFlags(this._flags);
        Util.RemoveFlags(this._flagsToDeactivate);
        
        _tmpScore = _clock.GetBonus();
        Util.SetGlobalScore(Util.GetGlobalScore() + _clock.GetBonus());
        Destroy(minigameAudio);
        foreach (BackgroundMusic o in bgm) {
            o.Play();
        }
        // The star score grows only by improvement over the best so far: with best 3, a bonus of 5
        // adds 2 and stores 5, while a bonus of 2 changes nothing.
        if (_tmpScore > _currentScore) {
            Util.SetStarScore(Util.GetStarScore() + _tmpScore - _currentScore);
            _currentScore = _tmpScore;
        }
        
        // A video takes precedence and carries both destinations, and FrontVideo itself prefers
        // the scene when both are set; without a video, scene wins over room.
        if (_videoName != null) {
            FrontVideo fv = GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(FrontVideo)) as FrontVideo;
            fv.ChangeTexture(_videoName);
            if(null != _newRoom) {
                fv.ChangeDestRoom(_newRoom);
            }
            
            if(null != _newScene) {
                fv.ChangeDestScene(_newScene);
            }
            fv.SetRoomName(Util.GetCurrentRoom());
            return;
        }

        if(null != _newScene) {
            Util.ChangeScene(_newScene);
            return;
        }
            
        if(null != _newRoom) {
            Util.SetCurrentRoom(_newRoom);
            return;
        }
	}
	
	protected virtual void Activate() {

		_clock = GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(MinigameBonusClock)) as MinigameBonusClock;
        _clock.SetRoomName(roomName);
        starter = GameObject.Find(Util.SCENEMANAGER_NAME).AddComponent(typeof(MingameStarter)) as MingameStarter;
        starter.SetRoomName(roomName);
        starter.Activate();
        bgm = new ArrayList();
        // Only music that was playing is stopped and remembered, so victory resumes exactly those
        // tracks.
        Component[] listBg = gameObject.GetComponents(typeof(BackgroundMusic));
        foreach(Component o in listBg) {
            BackgroundMusic bg = o as BackgroundMusic;
            if (bg.isPlaying()) {
                bgm.Add(bg);
                bg.Stop();
            }
        }
        // The minigame track lives on this object and is destroyed at victory.
        minigameAudio = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
        minigameAudio.clip = Resources.Load("BackgroundMusics/minigame") as AudioClip;
        minigameAudio.volume = Config.GetVolume();
        minigameAudio.Play();
        minigameAudio.loop = true; 
	}
	
	public void SetFlags(string[] fs) {
		this._flags = fs;
	}
	
	public void SetFlagsToDeactivate(string[] fs) {
		this._flagsToDeactivate = fs;
	}
	
	public void SetNextRoom(string nr) {
		this._newRoom = nr;
	}
	
	public void SetNextScene(string ns) {
		this._newScene = ns;
	}
	
	public MinigameBonusClock GetClock() {
		return _clock;
	}
}
