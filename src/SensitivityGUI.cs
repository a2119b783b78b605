/*
 * Draws a mouse-driven steering sensitivity box in the top-right of the 800x600 GUI space. Start
 * loads the value from the SteeringSensitivity PlayerPrefs key, the key Customizer also uses.
 * Restore to default resets only the working value; SaveToPlayerPrefs stores it.
 */
using UnityEngine;

public class SensitivityGUI : MonoBehaviour {
	
	public int width;
	public int height;
	private Rect guiRect;
	
	public GUISkin customSkin;

	//Define defaults and min/max values
	public float sensitivityDefault = 100;
	public float sensitivityMin = 50;
	public float sensitivityMax = 150;

	//Declare values
	private float sensitivity;
	
	//scaling factor
	private GUIScale guiScale;
	
	// Use this for initialization
	void Start () {
		guiRect = new Rect(800-width, 0, width, height);
		LoadFromPlayerPrefs();
		
		// GUIScale is searched for under the parent's GameObject, so this object needs a parent.
		guiScale = (GUIScale)transform.parent.gameObject.GetComponentInChildren(typeof(GUIScale));
	}
	
	public void OnGUI()
	{
        GUI.matrix = guiScale.GetGUIMatrix();
        GUI.skin = customSkin;

		// The slider sits 30 below the top of the box and the button 70 below it.
		Rect guiLabelRect = new Rect(guiRect.x+10, guiRect.y+10, guiRect.width-20, 20);
		
		GUI.Box(guiRect, "Steering Sensitivity");
		guiLabelRect.y += 20;
		sensitivity = GUI.HorizontalSlider(guiLabelRect, sensitivity, sensitivityMin, sensitivityMax);

        guiLabelRect.y += 40;
        if(GUI.Button(guiLabelRect, "Restore to default")) RestoreToDefaults();
	}
	
	public void LoadFromPlayerPrefs(){
		sensitivity = PlayerPrefs.GetFloat("SteeringSensitivity", sensitivityDefault);
	}
	
	public void SaveToPlayerPrefs(){
		PlayerPrefs.SetFloat("SteeringSensitivity", sensitivity);
	}
	
	public void RestoreToDefaults(){
		sensitivity = sensitivityDefault;
	}
}
