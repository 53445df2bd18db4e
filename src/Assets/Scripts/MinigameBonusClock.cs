using UnityEngine;

/// <summary>
/// After the intro animation, the bonus drops by one every _turnTime seconds, starting from 10. It
/// stops at 0, and the help screen pauses it.
/// </summary>
public class MinigameBonusClock : VisualElement {

	protected float _turnTime = 15.0f;
	protected int _currentBonus = 10;
	protected float _timeSpent;

	private const int posX = 650;
	private const int posY = 300;

	private const int widthClock = 41;
	private const int heightClock = 56;

	private float _x;
	private float _y;
	private float _finalX;
	private float _finalY;

	private Vector2 centerClock = new Vector2 (670f,328f);
	private float minRotation;

	private float _centerTime;
	private float _timerMove;
	private float _initialTimerMove;

	private float _currentW;
	private float _currentH;
	private float _currentX;
	private float _currentY;

	private float _ratioCenter = 4f;
	private float _ratioAngle = 1f;
	
	private bool _hasFinishedAnimation;

	public MinigameBonusClock() {
	}
	
	void Awake() {
		sm = GameObject.Find (Util.SCENEMANAGER_NAME).GetComponent (typeof(SceneManager)) as SceneManager;
	}

	void Update() {
		// Records the first move duration as the interpolation denominator. If _timerMove is 0,
		// the move phase is skipped.
		if (_initialTimerMove == 0) {
			_initialTimerMove = _timerMove;
		}

		if (!sm.BlockButtonForHelp() && IsDisplayed()) {
			// Phase 1: enlarged 4x and centred, so 41x56 becomes 164x224.
			if (_centerTime > 0) {
				_hasFinishedAnimation = false;
				_centerTime -= Time.deltaTime;
				this._currentW = widthClock * _ratioCenter;
				this._currentH = heightClock * _ratioCenter;
				this._currentX = (Config.WINDOW_WIDTH - _currentW) / 2;
				this._currentY = (Config.WINDOW_HEIGHT - _currentH) / 2;
			}
			else if (_timerMove > 0) {
				_hasFinishedAnimation = false;
				_timerMove -= Time.deltaTime;
				// Phase 2: each frame blends the previous frame's value by the remaining fraction
				// toward the corner position.
				this._currentX = _currentX * (_timerMove / _initialTimerMove) +  posX * _ratioAngle * ((_initialTimerMove-_timerMove)/_initialTimerMove);
				this._currentY = _currentY * (_timerMove / _initialTimerMove) +  posY * _ratioAngle * ((_initialTimerMove-_timerMove)/_initialTimerMove);
				this._currentW = _currentW * (_timerMove / _initialTimerMove) +  widthClock * _ratioAngle * ((_initialTimerMove-_timerMove)/_initialTimerMove);
				this._currentH = _currentH * (_timerMove / _initialTimerMove) +  heightClock * _ratioAngle * ((_initialTimerMove-_timerMove)/_initialTimerMove);
			}
			else {
				_hasFinishedAnimation = true;
				this._currentW = widthClock;
				this._currentH = heightClock;
				this._currentX = posX;
				this._currentY = posY;
				// Phase 3: _timeSpent starts at 0, so the first resting frame drops the bonus from
				// 10 to 9. After that it drops every 15 s.
				if (_currentBonus > 0) {
					_timeSpent -= Time.deltaTime;
					if (_timeSpent <= 0) {
						_currentBonus--;
						_timeSpent = _turnTime;
					}
				}
			}
		}
	}

    public int GetBonus() {
        return _currentBonus;
    }

    private void TurningHands() {
        // The fraction of the turn remaining times 360. Example: 7.5 s left of 15 gives 180
        // degrees.
        minRotation = _timeSpent / _turnTime * 360;
    }
	
	public bool HasFinishedAnimation() {
		return _hasFinishedAnimation;
	}
	
	protected void OnGUI() {
		int newX = Mathf.FloorToInt(Config.OFFSET_WIDTH+Config.RESOLUTION_RATIO*_currentX);
		int newY = Mathf.FloorToInt(Config.OFFSET_HEIGHT+Config.RESOLUTION_RATIO*_currentY);
		int W = Mathf.FloorToInt(Config.RESOLUTION_RATIO*_currentW);
		int H = Mathf.FloorToInt(Config.RESOLUTION_RATIO*_currentH);

		GUI.depth = Util.DEPTH_FRONT;

		if (IsDisplayed()) {
			TurningHands();
			GUI.DrawTexture(new Rect(newX, newY, W, H), Resources.Load("Minigames/clock") as Texture);
			centerClock = new Vector2 (newX+W/2, newY+H/2);
			// The rotation applies only to the hand. The matrix is reset so later GUI is not
			// rotated.
			GUIUtility.RotateAroundPivot(minRotation, centerClock);
			GUI.DrawTexture(new Rect(newX, newY, W, H), Resources.Load("Minigames/clock_hand") as Texture);
			GUI.matrix = Matrix4x4.identity;
		}
	}
}
