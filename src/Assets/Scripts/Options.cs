using UnityEngine;

/// <summary>
/// Both callbacks are empty, so this adds nothing to VisualElement.
/// </summary>
public class Options : VisualElement {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
