/*
 * Lets a player tune front and rear suspension distance, spring and damper, plus steering
 * sensitivity, through Unity IMGUI sliders and buttons. Input can come from the mouse, from arrow
 * keys, or from Moga_Input sticks and buttons. Update turns stick and button input into focus
 * moves over twelve indexed controls or, while a slider is grabbed, into small value steps. OnGUI
 * draws the controls, focuses the one at buttonIndex and writes mouse drags back into the same
 * fields. Values load from PlayerPrefs in Start; Save and Exit writes them back before scene 0 is
 * loaded.
 */
using UnityEngine;
using System;

public class Customizer : MonoBehaviour
{
	/// <summary>
	/// Holds the Moga_Input component found in Start. Because this field is named Input, it hides
	/// UnityEngine.Input inside this class, so the keyboard checks in Update spell out
	/// UnityEngine.Input in full.
	/// </summary>
	private Moga_Input Input;
	
	private Moga_ControllerManager mogaControllerManager;
	
	//for navigating the gui
	private int buttonIndex;
	/// <summary>
	/// Holds the stick direction from the last frame as -1, 0 or 1. Update compares against it so
	/// that a held stick moves focus once per push rather than every frame.
	/// </summary>
	private int lastHDir;
	private int lastVDir;
	/// <summary>
	/// Makes Update ignore all input on the first frame it runs.
	/// </summary>
	private bool firstFrame = true;
	/// <summary>
	/// True while the focused slider is grabbed. In that state left and right change its value and
	/// up and down no longer move focus, so buttonIndex stays put until the slider is released.
	/// </summary>
	private bool movingSlider = false;
	
	/// <summary>
	/// Control names indexed by buttonIndex: 0-3 are the front column, 4-7 the rear column and 8-11
	/// the right column. OnGUI tags each control with the name at its index, and the navigation
	/// switches hard-code these positions, so reordering means changing all of them together.
	/// </summary>
	private string[] buttonNames = {"FrontSuspensionDistance", "FrontSuspensionSpring", "FrontSuspensionDampening", "FrontSuspensionDefault",
									"BackSuspensionDistance", "BackSuspensionSpring", "BackSuspensionDampening", "BackSuspensionDefault",
									"SteeringSensitivity", "SteeringDefault", "Save and Exit", "Exit without Saving"};
	
	
	//gui vars
	public GUISkin customSkin;
    public int buttonWidth = 250;
	public int buttonHeight = 100;
	//scaling factor
	private GUIScale guiScale;

    private Rect button1Rect;
    private Rect button2Rect;
	
	//gui vars
    public int suspensionWindowWidth = 250;
	public int suspensionWindowHeight = 200;

    private Rect frontSuspensionRect;
	private Rect backSuspensionRect;
	
	public int steeringWindowWidth = 250;
	public int steeringWindowHeight = 100;
	private Rect steeringWindowRect;
	
	//wheels to configure
	public WheelCollider frontWheel1;
	public WheelCollider frontWheel2;
	public WheelCollider backWheel1;
	public WheelCollider backWheel2;
	
	public float frontDistanceDefault = 3;
	public float backDistanceDefault = 3;
	public float distanceMin = 1;
	public float distanceMax = 3.5f;
	/// <summary>
	/// Working values edited by both the sliders and the controller steps; they reach PlayerPrefs
	/// only through SaveToPlayerPrefs.
	/// </summary>
	private float frontDistance;
	private float backDistance;
	
	public float frontSpringDefault = 200000;
	public float backSpringDefault = 100000;
	public float springMin = 0;
	public float springMax = 400000;
	private float frontSpring;
	private float backSpring;
	
	public float frontDampeningDefault = 8000;
	public float backDampeningDefault = 12000;
	public float dampeningMin = 0;
	public float dampeningMax = 20000;
	private float frontDampening;
	private float backDampening;
	
	public float sensitivityDefault = 20;
	public float sensitivityMin = 10;
	public float sensitivityMax = 45;
	private float sensitivity;
	
	/// <summary>
	/// activeThumbStyle is the thumb shown on the slider currently grabbed. thumbStyle is
	/// reassigned before each slider in OnGUI, either to that style or to the skin's normal thumb.
	/// </summary>
	private GUIStyle activeThumbStyle;
	private GUIStyle thumbStyle;
	
	
	
	void  Start ()
	{
		// Source of the scale matrix used by OnGUI; GetComponentInChildren also checks this
		// GameObject itself.
		guiScale = (GUIScale) gameObject.GetComponentInChildren(typeof(GUIScale));
		
		// Rects use the 800x600 space that GUIScale stretches to the screen. With the defaults,
		// the two exit buttons sit at x 550, y 400 and y 500, the rear box starts at y 400 and the
		// steering box at x 550, y 0.
		button1Rect = new Rect(800-buttonWidth, 600-(buttonHeight*2), buttonWidth, buttonHeight);
		button2Rect = new Rect(800-buttonWidth, 600-buttonHeight, buttonWidth, buttonHeight);
		
		frontSuspensionRect = new Rect(0, 0, suspensionWindowWidth, suspensionWindowHeight);
		backSuspensionRect = new Rect(0, 600-suspensionWindowHeight, suspensionWindowWidth, suspensionWindowHeight);
		
		steeringWindowRect = new Rect(800-steeringWindowWidth, 0, steeringWindowWidth, steeringWindowHeight);
		
		// frontWheel1 and backWheel1 must already be assigned, since their names form the
		// PlayerPrefs keys.
		LoadFromPlayerPrefs();
		
		// Copies the skin thumb and swaps in its active look for the focused state, so the grabbed
		// slider, which keeps focus, is drawn as pressed.
		activeThumbStyle = new GUIStyle(customSkin.horizontalSliderThumb);
		activeThumbStyle.focused = customSkin.horizontalSliderThumb.active;
		thumbStyle = customSkin.horizontalSliderThumb;	
		
		Input = (Moga_Input) gameObject.GetComponent(typeof(Moga_Input));
		Moga_Input.RegisterMogaController();
		
		
		// Update and OnGUI query the manager found here every frame.
		GameObject go = GameObject.Find("MogaControllerManager");
		if (!go)
			Debug.LogError("Unable to find MOGA Controller Manager!");
		else {
			mogaControllerManager = (Moga_ControllerManager)go.GetComponent("Moga_ControllerManager");
			if (!mogaControllerManager)
				Debug.LogError("Player script can't find MogaControllerManager, but can find the object it's on...");
		}
	}
	
	void  Update ()
	{
		if(firstFrame){
			firstFrame = false;
			return;
		}
		
		float horizAxis = 0;
		float vertAxis = 0;
		
		// Both axes are reduced to -1, 0 or 1 so they can be compared with lastHDir and lastVDir.
		// When isControllerMogaPro is false, the vertical axis goes through Math.Sign, which
		// returns an int.
		horizAxis = Moga_Input.GetAxis("P1 Horizontal");
		if(horizAxis != 0) horizAxis = Mathf.Sign(horizAxis);
		
		if(mogaControllerManager.isControllerMogaPro()){
			vertAxis = Moga_Input.GetAxis("P1 Vertical");
			if(vertAxis != 0) vertAxis = Mathf.Sign(vertAxis);
		}
		else
			vertAxis = Math.Sign(Moga_Input.GetAxis("P1 Vertical"));
		
		// Focus moves fire only on the frame a stick first tips in a direction, or when a listed
		// key goes down. Because && binds tighter than ||, each condition reads as key, or axis
		// edge, or arrow key. A negative vertical reading moves focus up.
		if(movingSlider == false) {
			if(Moga_Input.GetKeyDown(KeyCode.Joystick1Button6) || vertAxis < 0 && lastVDir >= 0 || UnityEngine.Input.GetKeyDown(KeyCode.UpArrow)) OnControllerUp();
			if(Moga_Input.GetKeyDown(KeyCode.Joystick1Button7) || vertAxis > 0 && lastVDir <= 0 || UnityEngine.Input.GetKeyDown(KeyCode.DownArrow)) OnControllerDown();		
			if(Moga_Input.GetKeyDown(KeyCode.Joystick1Button4) || horizAxis < 0 && lastHDir >= 0 || UnityEngine.Input.GetKeyDown(KeyCode.LeftArrow)) OnControllerLeft();
			if(Moga_Input.GetKeyDown(KeyCode.Joystick1Button5) || horizAxis > 0 && lastHDir <= 0 || UnityEngine.Input.GetKeyDown(KeyCode.RightArrow)) OnControllerRight();
		} else {
			// While a slider is grabbed, GetKey and the raw axis replace edge detection, so
			// holding a direction steps the value every frame.
			if(Moga_Input.GetKey(KeyCode.Joystick1Button4) || horizAxis < 0 || UnityEngine.Input.GetKey(KeyCode.LeftArrow)) SliderLeft();
			if(Moga_Input.GetKey(KeyCode.Joystick1Button5) || horizAxis > 0 || UnityEngine.Input.GetKey(KeyCode.RightArrow)) SliderRight();
		}
		
		// Checked in both modes: on a slider this grabs or releases it, and on a button it
		// activates it.
		if(Moga_Input.GetKeyDown(KeyCode.Joystick1Button14)) OnAPressed();	
		
		// Stored after handling, even in slider mode. Say a slider is released while the stick is
		// still held: the next frame sees no new edge, so focus does not jump.
		lastHDir = (int)horizAxis;
		lastVDir = (int)vertAxis;
	}
	
	void OnGUI()
	{
        // Controls are laid out in 800x600 coordinates and the GUIScale matrix stretches them to
        // the screen.
        GUI.matrix = guiScale.GetGUIMatrix();
		
		// While a controller is connected, focus is forced each pass onto the control named at
		// buttonIndex, matching the names set with SetNextControlName below.
		if(mogaControllerManager.isControllerConnected()){
			GUI.FocusControl(buttonNames[buttonIndex]);
		}
        GUI.skin = customSkin;

		// Rows step down 20 units from the top of the box: Distance label at y 20, slider at 40,
		// Spring label at 60, slider at 80, Dampening label at 100, slider at 120, then the button
		// 50 lower at 170, inside the 200-high box. Row width is the box width minus 20, the same
		// divisor SliderLeft and SliderRight use.
		Rect tempRect = new Rect(frontSuspensionRect.x+10, frontSuspensionRect.y+20, frontSuspensionRect.width-20, 20);
        GUI.Box(frontSuspensionRect, "Front Suspension");
        GUI.Label(tempRect, "Distance");
		tempRect.y += 20;
		GUI.SetNextControlName(buttonNames[0]);
		// The grabbed slider gets activeThumbStyle; the same check repeats for each slider with
		// its own index.
		if((movingSlider && buttonIndex == 0)){
			thumbStyle = activeThumbStyle;
		}else{
			thumbStyle = customSkin.horizontalSliderThumb;
		}
		// Mouse drags come back through the return value, so mouse and controller both edit the
		// same field.
		frontDistance = GUI.HorizontalSlider(tempRect, frontDistance, distanceMin, distanceMax, customSkin.horizontalSlider, thumbStyle);
        tempRect.y += 20;
        GUI.Label(tempRect, "Spring");
		tempRect.y += 20;
		GUI.SetNextControlName(buttonNames[1]);
		if((movingSlider && buttonIndex == 1)){
			thumbStyle = activeThumbStyle;
		}else{
			thumbStyle = customSkin.horizontalSliderThumb;
		}
		frontSpring = GUI.HorizontalSlider(tempRect, frontSpring, springMin, springMax, customSkin.horizontalSlider, thumbStyle);
        tempRect.y += 20;
        GUI.Label(tempRect, "Dampening");
		tempRect.y += 20;
		GUI.SetNextControlName(buttonNames[2]);
		if((movingSlider && buttonIndex == 2)){
			thumbStyle = activeThumbStyle;
		}else{
			thumbStyle = customSkin.horizontalSliderThumb;
		}
		frontDampening = GUI.HorizontalSlider(tempRect, frontDampening, dampeningMin, dampeningMax, customSkin.horizontalSlider, thumbStyle);
        tempRect.y += 50;
		GUI.SetNextControlName(buttonNames[3]);
        // A mouse click here and the controller path through OnAPressed both end in
        // OnButtonSelected with the same index.
        if(GUI.Button(tempRect, "Restore to defaults")) OnButtonSelected(3);

		tempRect = new Rect(backSuspensionRect.x+10, backSuspensionRect.y+20, backSuspensionRect.width-20, 20);
        GUI.Box(backSuspensionRect, "Rear Suspension");
        GUI.Label(tempRect, "Distance");
		tempRect.y += 20;
		GUI.SetNextControlName(buttonNames[4]);
		if((movingSlider && buttonIndex == 4)){
			thumbStyle = activeThumbStyle;
		}else{
			thumbStyle = customSkin.horizontalSliderThumb;
		}
		backDistance = GUI.HorizontalSlider(tempRect, backDistance, distanceMin, distanceMax, customSkin.horizontalSlider, thumbStyle);
        tempRect.y += 20;
        GUI.Label(tempRect, "Spring");
		tempRect.y += 20;
		GUI.SetNextControlName(buttonNames[5]);
		if((movingSlider && buttonIndex == 5)){
			thumbStyle = activeThumbStyle;
		}else{
			thumbStyle = customSkin.horizontalSliderThumb;
		}
		backSpring = GUI.HorizontalSlider(tempRect, backSpring, springMin, springMax, customSkin.horizontalSlider, thumbStyle);
        tempRect.y += 20;
        GUI.Label(tempRect, "Dampening");
		tempRect.y += 20;
		GUI.SetNextControlName(buttonNames[6]);
		if((movingSlider && buttonIndex == 6)){
			thumbStyle = activeThumbStyle;
		}else{
			thumbStyle = customSkin.horizontalSliderThumb;
		}
		backDampening = GUI.HorizontalSlider(tempRect, backDampening, dampeningMin, dampeningMax, customSkin.horizontalSlider, thumbStyle);
        tempRect.y += 50;
		GUI.SetNextControlName(buttonNames[7]);
        if(GUI.Button(tempRect, "Restore to defaults")) OnButtonSelected(7);
		
		// The steering box is only 100 high, so its rows start 10 down: the slider sits at y 30
		// and the button at y 70.
		tempRect = new Rect(steeringWindowRect.x+10, steeringWindowRect.y+10, steeringWindowRect.width-20, 20);
		GUI.Box(steeringWindowRect, "Steering Sensitivity");
		tempRect.y += 20;
		GUI.SetNextControlName(buttonNames[8]);
		if((movingSlider && buttonIndex == 8)){
			thumbStyle = activeThumbStyle;
		}else{
			thumbStyle = customSkin.horizontalSliderThumb;
		}
		sensitivity = GUI.HorizontalSlider(tempRect, sensitivity, sensitivityMin, sensitivityMax, customSkin.horizontalSlider, thumbStyle);
        tempRect.y += 40;
		GUI.SetNextControlName(buttonNames[9]);
        if(GUI.Button(tempRect, "Restore to default")) OnButtonSelected(9);
	
		GUI.SetNextControlName(buttonNames[10]);
        if(GUI.Button(button1Rect, "Save and Exit")) OnButtonSelected(10);
		GUI.SetNextControlName(buttonNames[11]);
        if (GUI.Button(button2Rect, "Exit without Saving")) OnButtonSelected(11);
	}
	
	/// <summary>
	/// Reads only the first wheel of each axle, since SaveToPlayerPrefs writes the same values
	/// under both wheel names. Missing keys fall back to the serialized defaults. These are the
	/// keys WheelSettings reads, and SteeringSensitivity is shared with SensitivityGUI.
	/// </summary>
	public void LoadFromPlayerPrefs(){
		frontDistance 	= PlayerPrefs.GetFloat(frontWheel1.name + "Distance", frontDistanceDefault);
		frontSpring 	= PlayerPrefs.GetFloat(frontWheel1.name + "Spring", frontSpringDefault);
		frontDampening 	= PlayerPrefs.GetFloat(frontWheel1.name + "Damper", frontDampeningDefault);
		
		backDistance 	= PlayerPrefs.GetFloat(backWheel1.name + "Distance", backDistanceDefault);
		backSpring 		= PlayerPrefs.GetFloat(backWheel1.name + "Spring", backSpringDefault);
		backDampening 	= PlayerPrefs.GetFloat(backWheel1.name + "Damper", backDampeningDefault);
		
		sensitivity 	= PlayerPrefs.GetFloat("SteeringSensitivity", sensitivityDefault);
	}
	
	/// <summary>
	/// Changes only the working values; nothing is stored until Save and Exit.
	/// </summary>
	public void RestoreFrontToDefaults(){
		frontDistance = frontDistanceDefault;
		frontSpring = frontSpringDefault;
		frontDampening = frontDampeningDefault;
	}
	
	public void RestoreBackToDefaults(){
		backDistance = backDistanceDefault;
		backSpring = backSpringDefault;
		backDampening = backDampeningDefault;
	}
	
	public void RestoreSteeringToDefaults(){
		sensitivity = sensitivityDefault;
	}
	
	/// <summary>
	/// Writes each axle's values under both of its wheel names, so WheelSettings on either wheel
	/// picks them up.
	/// </summary>
	public void SaveToPlayerPrefs(){
		PlayerPrefs.SetFloat(frontWheel1.name + "Distance", frontDistance);
		PlayerPrefs.SetFloat(frontWheel1.name + "Spring", frontSpring);
		PlayerPrefs.SetFloat(frontWheel1.name + "Damper", frontDampening);
		
		PlayerPrefs.SetFloat(frontWheel2.name + "Distance", frontDistance);
		PlayerPrefs.SetFloat(frontWheel2.name + "Spring", frontSpring);
		PlayerPrefs.SetFloat(frontWheel2.name + "Damper", frontDampening);
		
		PlayerPrefs.SetFloat(backWheel1.name + "Distance", backDistance);
		PlayerPrefs.SetFloat(backWheel1.name + "Spring", backSpring);
		PlayerPrefs.SetFloat(backWheel1.name + "Damper", backDampening);
		
		PlayerPrefs.SetFloat(backWheel2.name + "Distance", backDistance);
		PlayerPrefs.SetFloat(backWheel2.name + "Spring", backSpring);
		PlayerPrefs.SetFloat(backWheel2.name + "Damper", backDampening);
		
		PlayerPrefs.SetFloat("SteeringSensitivity", sensitivity);
	}
	
	/// <summary>
	/// Indices match buttonNames, and any other value is ignored. Case 10 saves and then loads
	/// scene 0; case 11 loads scene 0 and leaves the stored values as they were.
	/// </summary>
	public void OnButtonSelected(int button){
        switch (button)
		{
            case 3:
				RestoreFrontToDefaults();
			break;
            case 7:
				RestoreBackToDefaults();
			break;
			case 9:
				RestoreSteeringToDefaults();
			break;
            case 10:
                SaveToPlayerPrefs();
                Application.LoadLevel(0);
			break;
			case 11:
				Application.LoadLevel(0);
			break;
        }
	}
	
	/// <summary>
	/// Slider indices (0-2, 4-6 and 8) toggle grab mode, and button indices pass straight to
	/// OnButtonSelected.
	/// </summary>
	public void OnAPressed(){
		switch(buttonIndex){
			case 0:
			case 1:
			case 2:
			case 4:
			case 5:
			case 6:
				movingSlider = !movingSlider;
			break;
			case 3:
				OnButtonSelected(3);
			break;
			case 7:
				OnButtonSelected(7);
			break;
			case 8:
				movingSlider = !movingSlider;
			break;
			case 9:
				OnButtonSelected(9);
			break;
			case 10:
				OnButtonSelected(10);
			break;
			case 11:
				OnButtonSelected(11);
			break;
		}
	}
	
	/// <summary>
	/// Moves up within a column, with 0 and 8 as the tops. Going up from 4 lands on 3, so the front
	/// and rear boxes form one continuous column from 0 to 7.
	/// </summary>
	public void OnControllerUp(){
		switch(buttonIndex){
			case 0:
			break;
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
				buttonIndex -= 1;
			break;
			case 8:
			break;
			case 9:
			case 10:
			case 11:
				buttonIndex -= 1;
			break;
		}
	}
	
	/// <summary>
	/// 7 and 11 are the column bottoms; every other index moves one down, so going down from 3
	/// crosses into the rear box at 4.
	/// </summary>
	public void OnControllerDown(){
		switch(buttonIndex){
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
				buttonIndex += 1;
			break;
			case 7:
			break;
			case 8:
			case 9:
			case 10:
				buttonIndex += 1;
			break;
			case 11:
			break;
		}
	}
	
	/// <summary>
	/// The left column has nothing further left. Right-column items jump to a left-column row at a
	/// similar height: 8 to 0, 9 to 1, 10 to 4 and 11 to 7.
	/// </summary>
	public void OnControllerLeft(){
		switch(buttonIndex){
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			break;
			case 8:
				buttonIndex = 0;
			break;
			case 9:
				buttonIndex = 1;
			break;
			case 10:
				buttonIndex = 4;
			break;
			case 11:
				buttonIndex = 7;
			break;
		}
	}
	
	/// <summary>
	/// Each left-column item jumps to the right-column item at a similar height. For example, 4 or
	/// 5 go to Save and Exit (10), and 6 or 7 go to Exit without Saving (11).
	/// </summary>
	public void OnControllerRight(){
		switch(buttonIndex){
			case 0:
				buttonIndex = 8;
			break;
			case 1:
			case 2:
			case 3:
				buttonIndex = 9;
			break;
			case 4:
			case 5:
				buttonIndex = 10;
			break;
			case 6:
			case 7:
				buttonIndex = 11;
			break;
			case 8:
			case 9:
			case 10:
			case 11:
			break;
		}
	}
	
	/// <summary>
	/// Each held frame moves the value by its range divided by the slider's track width, which is
	/// the window width minus 20. With the defaults that is 400000/230 ≈ 1739 per frame for spring,
	/// 2.5/230 ≈ 0.011 for distance and 35/230 ≈ 0.152 for sensitivity. Clamp keeps results between
	/// min and max, and button indices do nothing.
	/// </summary>
	public void SliderLeft(){
		switch(buttonIndex){
			case 0:			//front distance
				frontDistance = Mathf.Clamp(frontDistance - (distanceMax-distanceMin)/(suspensionWindowWidth-20), distanceMin, distanceMax);
				break;
			case 1:			//front spring
				frontSpring = Mathf.Clamp(frontSpring - (springMax-springMin)/(suspensionWindowWidth-20), springMin, springMax);
				break;
			case 2:			//front damper
				frontDampening = Mathf.Clamp(frontDampening - (dampeningMax-dampeningMin)/(suspensionWindowWidth-20), dampeningMin, dampeningMax);
				break;
			case 3:			//front restore defaults			
				break;
			case 4:			//rear distance
				backDistance = Mathf.Clamp(backDistance - (distanceMax-distanceMin)/(suspensionWindowWidth-20), distanceMin, distanceMax);
				break;
			case 5:			//rear spring
				backSpring = Mathf.Clamp(backSpring - (springMax-springMin)/(suspensionWindowWidth-20), springMin, springMax);
				break;
			case 6:			//rear damper
				backDampening = Mathf.Clamp(backDampening - (dampeningMax-dampeningMin)/(suspensionWindowWidth-20), dampeningMin, dampeningMax);
				break;
			case 7:			//rear restore defaults			
				break;
			case 8:
				sensitivity = Mathf.Clamp(sensitivity - (sensitivityMax-sensitivityMin)/(steeringWindowWidth-20), sensitivityMin, sensitivityMax);
				break;
			case 9:			//steering restore defaults
			case 10:		//save and exit
			case 11:		//exit without saving
				break;
		}
	}
	
	/// <summary>
	/// Mirror of SliderLeft that adds the step instead of subtracting it, with the same step sizes
	/// and clamping.
	/// </summary>
	public void SliderRight(){
		switch(buttonIndex){
			case 0:			//front distance
				frontDistance = Mathf.Clamp(frontDistance + (distanceMax-distanceMin)/(suspensionWindowWidth-20), distanceMin, distanceMax);
				break;
			case 1:			//front spring
				frontSpring = Mathf.Clamp(frontSpring + (springMax-springMin)/(suspensionWindowWidth-20), springMin, springMax);
				break;
			case 2:			//front damper
				frontDampening = Mathf.Clamp(frontDampening + (dampeningMax-dampeningMin)/(suspensionWindowWidth-20), dampeningMin, dampeningMax);
				break;
			case 3:			//front restore defaults			
				break;
			case 4:			//rear distance
				backDistance = Mathf.Clamp(backDistance + (distanceMax-distanceMin)/(suspensionWindowWidth-20), distanceMin, distanceMax);
				break;
			case 5:			//rear spring
				backSpring = Mathf.Clamp(backSpring + (springMax-springMin)/(suspensionWindowWidth-20), springMin, springMax);
				break;
			case 6:			//rear damper
				backDampening = Mathf.Clamp(backDampening + (dampeningMax-dampeningMin)/(suspensionWindowWidth-20), dampeningMin, dampeningMax);
				break;
			case 7:			//rear restore defaults			
				break;
			case 8:
				sensitivity = Mathf.Clamp(sensitivity + (sensitivityMax-sensitivityMin)/(steeringWindowWidth-20), sensitivityMin, sensitivityMax);
				break;
			case 9:			//steering restore defaults
			case 10:		//save and exit
			case 11:		//exit without saving
				break;
		}
	}
}
