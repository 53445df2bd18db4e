/*
 * Plays a looping background track on an AudioSource added in Awake, loading clips by name from
 * the BackgroundMusics resources folder. While the track plays, Update copies Config's volume to
 * it each frame.
 */
using UnityEngine;

public class BackgroundMusic : SceneComponent {

    private AudioSource bg;
    protected string musicName;

	public BackgroundMusic() {
	}



	private void Awake () {

        bg = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
	}

    public void ChangeMusic(string musicName) {
        this.musicName = musicName;
        // Resources.Load returns null for an unknown name, which leaves the source without a clip.
        bg.clip = Resources.Load("BackgroundMusics/" + musicName) as AudioClip;
        bg.Play();
        bg.loop = true;
    }

    //To make the background have volume tuning
    void Update() {
        if (isPlaying())
        {
            bg.volume = Config.GetVolume();
        } 
    }

    public string GetName() {
        return musicName;
    }

    public bool isPlaying()
    {
        return bg.isPlaying;
    }

    public void Stop() {
        bg.Stop();
    }
    
    public void Play() {
        bg.Play();
        bg.loop = true;
    }

    public void Destroy() {
        // Destroys only the AudioSource component, not this component or its GameObject.
        Destroy(bg);
    }
    
}
