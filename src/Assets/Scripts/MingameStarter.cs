/*
 * Shows the minigame start banner for two seconds of displayed time after Activate loads it;
 * without Activate the countdown stays at 0 and nothing is drawn.
 */
using UnityEngine;

public class MingameStarter : VisualElement {

	protected float displayStartMessageCurrent;
    protected Texture StartMessage;
	protected float displayStart = 2.0f;

    public MingameStarter () {
	}

	public void Activate() {
		StartMessage = Resources.Load("Minigames/minigame") as Texture;
		displayStartMessageCurrent = displayStart;
	}

    void Update() {
        if (displayStartMessageCurrent > 0 && IsDisplayed()) {
            displayStartMessageCurrent -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Drawing depends only on the countdown, not on visibility; the banner sits at design position
    /// 150,169 with size 425 by 67, scaled.
    /// </summary>
    void OnGUI() {
        if (displayStartMessageCurrent > 0) {
            GUI.DrawTexture(
                new Rect(
                    Mathf.FloorToInt(Config.OFFSET_WIDTH+Config.RESOLUTION_RATIO*150),
                    Mathf.FloorToInt(Config.OFFSET_HEIGHT+Config.RESOLUTION_RATIO*169),
                    Mathf.FloorToInt(425*Config.RESOLUTION_RATIO),
                    Mathf.FloorToInt(67*Config.RESOLUTION_RATIO)),
                StartMessage);
        }
    }
}
