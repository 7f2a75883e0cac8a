using UnityEngine;
using UnityEngine.SceneManagement;

public class pauseinterface : MonoBehaviour {

	 public bool paused;
	// Use this for initialization
	void Start () {
		paused = false;
	}
	

/// <summary>
/// Fires only if this object has a collider; each tap flips between time scale 0 and 1.
/// </summary>
public void OnMouseDown(){
    paused = !paused;
	print(name);
	 	if (paused)
		{
			Time.timeScale = 0;
			
		}
		if (! paused)
		{
			Time.timeScale = 1;
	
		}
}
			
	// Update is called once per frame
	void Update () {
		
	}
}
