using UnityEngine;
using System.Collections;

public class ToDelete : MonoBehaviour
{     
    private Texture2D tex;
	public string urlWeb = "http://images.earthcam.com/ec_metros/ourcams/fridays.jpg";

	
	// Use this for initialization
	IEnumerator Start ()
	{
        // Application.dataPath differs between the editor and builds.
        string url = "file://" + Application.dataPath + "/Resources/logos/logo1.png";
        print(url);
		WWW www = new WWW(url);
		yield return www;
				
		// Retrieve a reference to the current Renderer component
		Renderer renderer = GetComponent<Renderer>();
		
		// Apply the downloaded texture to the renderer's material
		renderer.material.mainTexture = www.texture;

        // OnGUI can run before loading finishes, so tex may still be null at that point.
        tex = www.texture;
        www.Dispose();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        GUI.Box(new Rect(0, 0, 100, 100), tex);

        GUI.Label(new Rect(0, 100, 1000, 100), "file://" + Application.dataPath + "/Resources/logos/logo1.png");
    }
}
