/*
 * Loads the scene named "index" or "index 1" by name.
 */
using UnityEngine;

public class NavigationButtons : MonoBehaviour {

	  public  void LoadIndexScene(){Application.LoadLevel("index");}
      public  void LoadIndexOneScene(){Application.LoadLevel("index 1");}
}
