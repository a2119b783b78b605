using UnityEngine;

/// <summary>
/// Maps the 800x600 virtual GUI space to the screen, set once in Start, so a later resolution
/// change is not picked up.
/// </summary>
public class GUIScale : MonoBehaviour {

  private float nativeWidth = 800f;
  private float nativeHeight = 600f;
  
  private Matrix4x4 guiMatrix;

	// Use this for initialization
	void Start () {		
		// Moves the GUI down 100 pixels; with the height scaled over Screen.height-100, 600 units
		// fill from y 100 to the bottom, e.g. at 1280x800: scale 1.6 by 1.167.
		Vector3 guiTranslation = new Vector3(0, 100, 0);
		//subtract 100 from height to bleed off black borders on sides
		Vector3 guiScale = new Vector3(Screen.width/nativeWidth, (Screen.height-100)/nativeHeight, 1);
		
		guiMatrix = Matrix4x4.TRS (guiTranslation, Quaternion.identity, guiScale);
	}
	
	public Matrix4x4 GetGUIMatrix(){
		return guiMatrix;
	}
}
