using UnityEngine;

/// <summary>
/// Drives the player's truck from the keyboard or the MOGA pad with the control settings the menus
/// save. RaceManager keeps it disabled during the countdown, and it resets the truck through
/// RaceManager.
/// </summary>
[System.Serializable]
public class Player_TRUCK_Script_01 : MonoBehaviour
{
	public WheelCollider frontLeftWheel;
	public WheelCollider frontRightWheel;
	public WheelCollider backLeftWheel;
	public WheelCollider backRightWheel;
	public float maxTorque = 50.0f;

	private bool analogSteer;
	private bool analogThrottle;
	// Degrees at full lock, as Customizer saves it.
	private float steeringSensitivity = 20.0f;
	private bool showControls = true;
	private RaceManager raceManager;

	public virtual void Start()
	{
		raceManager = (RaceManager)GameObject.Find("RaceManager").GetComponent(typeof(RaceManager));
	}

	/// <summary>
	/// Reads the menus' settings: menuScript saves the steering and throttle modes, and MainMenu's
	/// JoystickMode stands in for either when it is not saved.
	/// </summary>
	public virtual void SetJoystickMode()
	{
		int joystickMode = PlayerPrefs.GetInt("JoystickMode");
		analogSteer = PlayerPrefs.GetInt("AnalogSteer", joystickMode) == 1;
		analogThrottle = PlayerPrefs.GetInt("AnalogThrottle", joystickMode) == 1;
		steeringSensitivity = PlayerPrefs.GetFloat("SteeringSensitivity", 20.0f);
	}

	/// <summary>
	/// Shows or hides the on-screen Reset Truck button; with a pad, B resets instead.
	/// </summary>
	public virtual void SetControls(bool show)
	{
		showControls = show;
	}

	public virtual void Update()
	{
		float steer = Input.GetAxis("Horizontal");
		if (steer == 0) steer = Moga_Input.GetAxis("P1 Horizontal");
		// The pad's stick reads negative when pushed up.
		float throttle = Input.GetAxis("Vertical");
		if (throttle == 0) throttle = -Moga_Input.GetAxis("P1 Vertical");

		// Digital control is full or nothing; analog follows the input.
		if (!analogSteer && steer != 0) steer = Mathf.Sign(steer);
		if (!analogThrottle && throttle != 0) throttle = Mathf.Sign(throttle);

		frontLeftWheel.steerAngle = steer * steeringSensitivity;
		frontRightWheel.steerAngle = steer * steeringSensitivity;

		frontLeftWheel.motorTorque = throttle * maxTorque;
		frontRightWheel.motorTorque = throttle * maxTorque;
		backLeftWheel.motorTorque = throttle * maxTorque;
		backRightWheel.motorTorque = throttle * maxTorque;

		if (Moga_Input.GetKeyDown(KeyCode.Joystick1Button13)) raceManager.ResetPlayerTruck();
	}

	public virtual void OnGUI()
	{
		// Fixed pixels at the top left, left of In_Game_Instruction_Script's labels.
		if (showControls && GUI.Button(new Rect(5, 5, 120, 40), "Reset Truck")) raceManager.ResetPlayerTruck();
	}
}
