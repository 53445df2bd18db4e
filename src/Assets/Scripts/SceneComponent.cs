using UnityEngine;

/// <summary>
/// Base for scene components; _sCtype is left for subclasses to set.
/// </summary>
public abstract class SceneComponent : MonoBehaviour {

	protected string _sCtype; //for the type of Scen Component
	protected SceneComponent () {}
	public string GetSCType(){
		return _sCtype;
	}

}
