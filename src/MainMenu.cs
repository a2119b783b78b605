/*
 * Draws the main menu with IMGUI. Three mode buttons save a RaceMode as an int under "RaceMode"
 * and load scene 7, and other buttons open customization or credits, or quit. A box in the
 * bottom-right corner shows the control mode and switches it, holding the mode both in memory and
 * in the "JoystickMode" preference.
 */
using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour
{
	private bool joystickMode;
	private Rect controlBox;

	public virtual void Start()
	{
		// On first run the key is missing, so it is set to 1 and analog joysticks are the default.
		if (!PlayerPrefs.HasKey("JoystickMode")) PlayerPrefs.SetInt("JoystickMode", 1);
		joystickMode = PlayerPrefs.GetInt("JoystickMode") == 1;

		// The box is placed once, in Start, against the screen size at that moment: 400 by 100,
		// flush with the bottom-right corner.
		controlBox = new Rect(Screen.width - 400, Screen.height - 100, 400, 100);
	}

	public virtual void OnGUI()
	{
		if (GUI.Button(new Rect(20, 40, 150, 150), "Free Ride"))
		{
			PlayerPrefs.SetInt("RaceMode", (int)RaceMode.FreeRide);
			Application.LoadLevel(7);
		}
		if (GUI.Button(new Rect(175, 40, 150, 150), "Time Trial"))
		{
			PlayerPrefs.SetInt("RaceMode", (int)RaceMode.TimeTrial);
			Application.LoadLevel(7);
		}
		if (GUI.Button(new Rect(330, 40, 150, 150), "Race"))
		{
			PlayerPrefs.SetInt("RaceMode", (int)RaceMode.Race);
			Application.LoadLevel(7);
		}
		if (GUI.Button(new Rect(485, 40, 150, 150), "Customize\nTruck")) Application.LoadLevel("Customization");
		if (GUI.Button(new Rect(640, 40, 150, 150), "EXIT")) Application.Quit();

		if (GUI.Button(new Rect(0, Screen.height - 30, 100, 30), "Credits")) Application.LoadLevel("Credits");

		GUI.Box(controlBox, string.Empty);

		string s = "Current Control Mode: " + ((!joystickMode) ? "Digital Buttons" : "Analog Joysticks");
		GUI.Label(new Rect(controlBox.x + 10, controlBox.y + 10, controlBox.width - 20, 30), s);

		s = "Press to change to " + ((!joystickMode) ? "Analog Joysticks" : "Digital Buttons");
		if (GUI.Button(new Rect(controlBox.x + 10, controlBox.y + 40, controlBox.width - 20, 50), s))
		{
			// The field flips so the next OnGUI pass shows the new mode, and the preference is
			// saved at once: 1 for joysticks, 0 for buttons.
			joystickMode = !joystickMode;
			PlayerPrefs.SetInt("JoystickMode", (!joystickMode) ? 0 : 1);
		}
	}

	// Required by UnityScript
	public virtual void Main()
	{
	}
}
