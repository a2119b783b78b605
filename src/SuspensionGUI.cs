/*
 * Draws one mouse-driven suspension box for a single WheelCollider, with distance, spring and
 * damper sliders and a reset button. Start places the box at the left or right edge, centred
 * vertically in the 800x600 GUI space. It then loads values from PlayerPrefs keys built from the
 * wheel's name, the same keys WheelSettings applies to the collider. Values are stored only
 * through SaveToPlayerPrefs.
 */
using UnityEngine;

public class SuspensionGUI : MonoBehaviour {
	
    public Placement position;
	public int width;
	public int height;
	private Rect guiRect;
	
	public GUISkin customSkin;
	
	//The wheel to configure
	public WheelCollider wheel;

	//Define defaults and min/max values
	public float distanceDefault = 100;
	public float distanceMin = 50;
	public float distanceMax = 150;

	public float springDefault = 100;
	public float springMin = 50;
	public float springMax = 150;

	public float dampeningDefault = 100;
	public float dampeningMin = 50;
	public float dampeningMax = 150;

	//Declare values
	private float distance;
	private float spring;
	private float dampening;
	
	//scaling factor
	private GUIScale guiScale;
	
	// Use this for initialization
	void Start () {
		switch (position) {
			case Placement.Left: 
				// Centred on y 300; for example, a height of 200 gives y 200.
				guiRect = new Rect(0, 300-(height*.5f), width, height);
				break;
			case Placement.Right: 
				guiRect = new Rect(800-width, 300-(height*.5f), width, height);
				break;
		}
		LoadFromPlayerPrefs();
		
		// GUIScale is searched for under the parent's GameObject, so this object needs a parent.
		guiScale = (GUIScale)transform.parent.gameObject.GetComponentInChildren(typeof(GUIScale));
	}
	
	public void OnGUI()
	{
        GUI.matrix = guiScale.GetGUIMatrix();
        GUI.skin = customSkin;

		// Rows step 20 down from 20 below the top of the box, with the button 50 below the last
		// slider, the same layout as Customizer's suspension boxes.
		Rect tempRect = new Rect(guiRect.x+10, guiRect.y+20, guiRect.width-20, 20);
        GUI.Box(guiRect, "Suspension");
        GUI.Label(tempRect, "Distance");
		tempRect.y += 20;
		distance = GUI.HorizontalSlider(tempRect, distance, distanceMin, distanceMax);
        tempRect.y += 20;
        GUI.Label(tempRect, "Spring");
		tempRect.y += 20;
		spring = GUI.HorizontalSlider(tempRect, spring, springMin, springMax);
        tempRect.y += 20;
        GUI.Label(tempRect, "Dampening");
		tempRect.y += 20;
		dampening = GUI.HorizontalSlider(tempRect, dampening, dampeningMin, dampeningMax);
        tempRect.y += 50;
        if(GUI.Button(tempRect, "Restore to defaults")) RestoreToDefaults();
	}
	
	public void LoadFromPlayerPrefs(){
		distance = PlayerPrefs.GetFloat(wheel.name + "Distance", distanceDefault);
		spring = PlayerPrefs.GetFloat(wheel.name + "Spring", springDefault);
		dampening = PlayerPrefs.GetFloat(wheel.name + "Damper", dampeningDefault);
	}
	
	public void SaveToPlayerPrefs(){
		PlayerPrefs.SetFloat(wheel.name + "Distance", distance);
		PlayerPrefs.SetFloat(wheel.name + "Spring", spring);
		PlayerPrefs.SetFloat(wheel.name + "Damper", dampening);
	}
	
	public void RestoreToDefaults(){
		distance = distanceDefault;
		spring = springDefault;
		dampening = dampeningDefault;
	}
}

public enum Placement { Left, Right }
