using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// The tap that starts the download stops at 3; the coroutine plays once the video is saved.
/// </summary>
public class MovieStep13 : MonoBehaviour {



	public Texture[] textures   ;

	public int currenttexture;
		public string filepath ;
	    	public Color backgroundColor = Color.black;
	public FullScreenMovieControlMode controlMode = FullScreenMovieControlMode.Minimal; 
		public FullScreenMovieScalingMode scalingMode = FullScreenMovieScalingMode.AspectFit;

	 

	void Start()
	{
		 

		GetComponent<Renderer>().material.mainTexture = textures[currenttexture];
	}

	 

	void OnMouseDown () {
		 
		currenttexture++;
		currenttexture %= textures.Length;
		GetComponent<Renderer>().material.mainTexture = textures[currenttexture];

		// Not else-if: one tap from 0 falls through 1 into 2.
		if (currenttexture == 1) {
			print ("waiting for press");
			currenttexture ++; 
		
		}


		if (currenttexture == 2) {
			
	
			print ("enter");
			// The else below keeps this tap from playing before the video is saved.
			StartCoroutine (download ());
			currenttexture++ ;
		}
		else if (currenttexture == 3) {
			
			GetComponent<Renderer>().material.mainTexture = textures[currenttexture];

			Screen.orientation = ScreenOrientation.LandscapeLeft;
			// Plays a movie scaled to full screen, taking care of the correct aspect ratio.
			 Handheld.PlayFullScreenMovie ("file://"+ filepath, backgroundColor, controlMode, scalingMode);
			print ("passwed");
		}
	}




	IEnumerator download() {

		print ("came");
		print (Application.persistentDataPath);  

		filepath = Application.persistentDataPath + "/" + "13.mp4";
		// Wait for download to complete
		WWW www = new WWW("http://videos.example/13.mp4");
		while (!www.isDone)
		
			yield return null;

		// A failed download keeps the saved video and plays nothing; the counter moves on as after a save.
		if (!string.IsNullOrEmpty (www.error)) {
			currenttexture++ ;
			www.Dispose ();
			yield break;
		}

		Debug.Log ("DONE!");
		System.IO.File.WriteAllBytes (filepath, www.bytes);
		www.Dispose ();

		// After the save, with no tap meanwhile, this turns 3 into 4, so with four textures the
		// next tap wraps to 1.
		currenttexture++ ;

		Screen.orientation = ScreenOrientation.LandscapeLeft;
		// Plays a movie scaled to full screen, taking care of the correct aspect ratio.
		Handheld.PlayFullScreenMovie ("file://"+ filepath, backgroundColor, controlMode, scalingMode);
		print ("passwed") ;

	}




}
