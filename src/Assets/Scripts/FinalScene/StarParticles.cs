/*
 * Animates a burst of star sprites from one point: Activate seeds each particle, Update moves and
 * grows them while one shared alpha fades in and out, and OnGUI draws them only while active.
 */
using UnityEngine;

public class StarParticles : VisualElement {
	private static int PARTICLE_NUMBER = 25;
	private static float PARTICLE_DURATION = .5f;
	private static float PARTICLE_SIZE = 8;
	private Texture2D _star;
	private float[] _xPos = new float[PARTICLE_NUMBER];
	private float[] _yPos = new float[PARTICLE_NUMBER];
	private float[] _scale = new float[PARTICLE_NUMBER];
	private Vector2[] _vect = new Vector2[PARTICLE_NUMBER];
	private bool _activated;
	private float _timer;
	private Color _col;
	private float _alpha;
	private float TimerToStart = 2f;

    private void Awake()
    {
        _star = Resources.Load("Particles/star") as Texture2D;
		_alpha = 0;
		_timer = 0;
    }

	public float GetParticleDuration(){
		return PARTICLE_DURATION;
	}

	public void Activate(float posX, float posY){
		for (int i = 0; i < PARTICLE_NUMBER; ++i) {
			_xPos[i] = posX;
			_yPos[i] = posY;
			// Size in pixels is 8 plus 0 to 1.999, since Random.Range with int arguments excludes
			// the maximum.
			_scale[i] = PARTICLE_SIZE + Random.Range(0, 2000) / 1000f;
			// Each velocity component is -150 to 148.5 plus -30 to 29.99 pixels per second, so
			// about -180 to 178.
			_vect[i] = new Vector2(150 * Random.Range(-100, 100) / 100f + Random.Range(-3000, 3000) / 100f, 150 * Random.Range(-100, 100) / 100f + Random.Range(-3000, 3000) / 100f);
		}
		_activated = true;
	}

	// Update is called once per frame
	private void Update () {
		if (_activated) {
			for (int i = 0; i < PARTICLE_NUMBER; ++i) {
				_xPos[i] += Time.deltaTime * _vect[i].x;
				_yPos[i] += Time.deltaTime * _vect[i].y;
				_scale[i] += Time.deltaTime*10;
			}

			_timer+= Time.deltaTime;
			if (_timer <= PARTICLE_DURATION){
				// Half a sine wave: alpha is 0 at the start, 1 at 0.25 s and back to 0 at 0.5 s.
				_alpha = Mathf.Sin(_timer/PARTICLE_DURATION*Mathf.PI);
			}
			else{
				_alpha = 0;
				// Clearing the flag stops both movement and drawing until Activate is called
				// again.
				_activated = false;
				_timer = 0;
			}
			_col = new Color (GUI.color.r, GUI.color.g, GUI.color.b, _alpha);
		}
	}

    private void OnGUI()
    {
		if (_activated) {
			GUI.color = _col;
			for (int i = 0; i < PARTICLE_NUMBER; ++i) {
				GUI.DrawTexture (new Rect (_xPos [i], _yPos [i], _scale[i], _scale[i]), _star);
			}
		}
	}
}
