using UnityEngine;

using System.Runtime.InteropServices;

/// <summary>
/// Menu script.
/// </summary>
[System.Serializable]
public class menuScript : MonoBehaviour
{
  private Moga_Input Input;                                    // A reference to the Moga_Input class in the MogaControllerManager gameObject.
  private Moga_ControllerManager mogaControllerManager;        // A reference to the Moga_ControllerManager class.
  
  private int buttonIndex;          // An index which tracks which button on the current panel is selected when a controller is connected.  As the index is modified, the GUI focus will change to mark this button.
  /* Last-frame states for horizontal and vertical directions.  Necessary for sending one-frame up/down/left/right messages. */
  private int lastHDir;             
  private int lastVDir;
  private bool firstFrame = true;   // Return key gets pressed on first frame somehow. :P
  private bool displayControlsFromGUI;
  private bool displayControls;
  
  //Menu textures
  /* The titular logo for the game. */
  public Texture titleLogo;
  /* Control scheme explanation textures. */
  public Texture pocketControlScheme;
  public Texture proControlScheme;
  
  /* The names for all of the buttons on the various pages of the menu.  Used in GUI.SetNextControlName to determine which button should be focused. */
  string[] buttonNames = new string[]{"Play", "Customize Truck", "Credits", "EXIT", "Race\n(Full Version Only)", "Time Trial\n(Full Version Only)", "Free Ride", "Back to Menu", 
                                      "Easy", "Medium", "Hard", "Steering", "Throttle"};

  private bool joystickMode;           // DEPIRECATED!  Still used to figure out the beginning mode for joystickMode/digitalMode.
  private bool analogThrottle;         // Int PPref. -- 0 or 1, for a bool. -- Analog throttle is when the joystick throttle variable is left free, digital throttle is when it is accelerator-like. For keyboard, analog throttle is joystick mode, digital is not.
  private bool analogSteer;            // Int PPref. -- 0 or 1, for a bool. -- Same concept as with analogThrottle, but applied to the control axis.
  
  /*** New Menu Support Vars ***/
  //Miscellaneous Variables
  private Rect controlBox;          // The rect for the box where the control options will be placed.
  private Rect buttonBox;           // The rect for each button on the play/main screens.
  
  // Main Menu
  private MenuState menuState;      // An enum that determines which "page" of the menu the player will see.
  
  //Skill Variables
  private int aiSkill;              // An int tied to the three skill modes. (Default is 1.)
  private int skillButtonWidth;     // The width of the skill buttons.
  
  private GUIScale guiScale;        // A reference to the gui matrix on Splashscreen.  Modified to suit display.
  public GUISkin customSkin;        // The GUISkin to be used in the program.

  /// <summary>
  /// Registers the controller, finds the controller manager and reads the prefs.
  /// </summary>
  public virtual void Start()
  {

		// Forcing a collection here, as the menu loads, keeps that pause away from gameplay
		// frames.
		System.GC.Collect ();


    Input = gameObject.GetComponent(typeof(Moga_Input)) as Moga_Input;
    // The controller must be registered before Update starts polling Moga_Input axes and keys.
    Moga_Input.RegisterMogaController();

    GameObject tempOb = GameObject.Find("MogaControllerManager");
    if(tempOb == null)
      Debug.LogError("Unable to find MOGA Controller Manager!");
    else
    {
      mogaControllerManager = (Moga_ControllerManager) tempOb.GetComponent("Moga_ControllerManager");
      if(mogaControllerManager == null)
        Debug.LogError("Player script can't find MogaControllerManager, but can find the object it's on...");
    }

    /*** PPref Read-In ***/
    if(PlayerPrefs.HasKey("JoystickMode"))
      joystickMode = PlayerPrefs.GetInt("JoystickMode") == 1;
    // The key is written before it is read below, so aiSkill is always 0, 1 or 2 on a fresh
    // install. That matches the three labels used in OnGUI.
    if(!PlayerPrefs.HasKey("AISkill"))
      PlayerPrefs.SetInt("AISkill", 1);
    if(!PlayerPrefs.HasKey("AnalogThrottle"))
      PlayerPrefs.SetInt("AnalogThrottle", (!joystickMode? 0 : 1));
    if(!PlayerPrefs.HasKey("AnalogSteer"))
      PlayerPrefs.SetInt("AnalogSteer", (!joystickMode? 0 : 1));

    analogThrottle = PlayerPrefs.GetInt("AnalogThrottle") == 1;
    analogSteer = PlayerPrefs.GetInt("AnalogSteer") == 1;

    controlBox = new Rect(500, 500, 300, 100);
    // The three skill buttons share the box width minus the side and gap margins. For example,
    // (300 - 20 - 20) / 3 gives 86 pixels each.
    skillButtonWidth = (int)((controlBox.width - 20 - 20)/3.0f);
    
    aiSkill = PlayerPrefs.GetInt("AISkill");
    
    float width = 200;          // Button width, both main menu and play have the same general width.
    // This centers a 200 wide button on x = 120, so the left edge is 120 - 100 = 20.
    buttonBox = new Rect(120-width*0.5f, 50, width, 50);    // Set up the button box (initialized at main screen position) according to the width and the centering offset (120.)
    
    menuState = MenuState.Main;
    
    guiScale = (GUIScale) gameObject.GetComponentInChildren(typeof(GUIScale));
  }

  /// <summary>
  /// Update this instance.
  /// Checks for controller input.
  /// </summary>
  public virtual void Update()
  {
    // Skipping the whole first Update also leaves lastHDir and lastVDir at 0. A stick already held
    // at start then registers as a new press on the second frame.
    if(firstFrame)      // For some reason, the Return key is pressed on start in the menu (I think the controller sends a button prior to registration, which defaults it to zero.) so this prevents selection on the first frame.
    {
      firstFrame = false;
			return;
    }

    float h = 0;
    float v = 0;

    h = Moga_Input.GetAxis("P1 Horizontal");
    if(h != 0)
      h = Mathf.Sign(h);

    // Both branches reduce the vertical axis to -1, 0 or 1. The Mathf.Sign path needs the zero
    // check because Mathf.Sign(0) returns 1.
    if(mogaControllerManager.isControllerMogaPro())
    {
      v = Moga_Input.GetAxis("P1 Vertical");
      if(v != 0)
        v = Mathf.Sign(v);
    }
    else
      v = System.Math.Sign(Moga_Input.GetAxis("P1 Vertical"));

    // The stick counts as one press only on the frame its sign changes from neutral or the
    // opposite side, so holding it moves the focus by one button, not one per frame. This depends
    // on lastVDir being updated at the end of every Update.
    if(Moga_Input.GetKeyDown(KeyCode.Joystick1Button6) || (v < 0 && lastVDir >= 0) || UnityEngine.Input.GetKeyDown(KeyCode.UpArrow))
      OnControllerUp();
    if(Moga_Input.GetKeyDown(KeyCode.Joystick1Button7) || (v > 0 && lastVDir <= 0) || UnityEngine.Input.GetKeyDown(KeyCode.DownArrow))
      OnControllerDown();

    if(Moga_Input.GetKeyDown(KeyCode.Joystick1Button4) || (h < 0 && lastHDir >= 0) || UnityEngine.Input.GetKeyDown(KeyCode.LeftArrow))
      OnControllerLeft();
    if(Moga_Input.GetKeyDown(KeyCode.Joystick1Button5) || (h > 0 && lastHDir <= 0) || UnityEngine.Input.GetKeyDown(KeyCode.RightArrow))
      OnControllerRight();

    if(Moga_Input.GetKeyDown(KeyCode.Joystick1Button14))
      OnButtonSelected(buttonIndex);

    // Index 11 is the slot named "Steering" in buttonNames, which doubles as the focus name of the
    // "Hold for Controls" button while a controller is connected. Holding button 14 there shows
    // the layout only for as long as it is held, because this flag is recomputed every frame.
    if(buttonIndex == (int) buttons.ShowControls && mogaControllerManager.isControllerConnected() && Moga_Input.GetKey(KeyCode.Joystick1Button14))
      displayControls = true;
    else
      displayControls = false;

    // Button 13 backs out of the Play page only. Indices 4 to 7 are the four Play page buttons,
    // and subtracting 4 lands on the Main page button in the same row. For example, Free Ride (6)
    // becomes Credits (2).
    if(Moga_Input.GetKeyDown(KeyCode.Joystick1Button13) && menuState == MenuState.Play)
    {
      menuState = MenuState.Main;
      if(buttonIndex >= 4 && buttonIndex <= 7)            // Buttons in the Play menu.
        buttonIndex -= 4;
    }

    // Store the signed directions after all handlers have run, so the edge tests above compare
    // against the previous frame. Since h and v are already reduced to -1, 0 or 1, the casts lose
    // nothing.
    lastHDir = (int) h;
    lastVDir = (int) v;
  }
  
  /// <summary>
  /// Raises the GUI event.
  /// </summary>
  public virtual void OnGUI()
  {
    //Title
    GUI.DrawTexture(new Rect(0, 100, Screen.width, Screen.height-100), titleLogo);
    // The matrix is set after the logo is drawn, so the logo fills the real screen while
    // everything after it uses the scaled 800x600-style coordinates.
    GUI.matrix = guiScale.GetGUIMatrix();
    
    // Focus is forced from buttonIndex only while a controller is connected, so mouse, touch and
    // keyboard users keep Unity's own focus handling.
    if(mogaControllerManager.isControllerConnected())
      GUI.FocusControl(buttonNames[buttonIndex]);
    
    GUI.skin = customSkin;
    switch(menuState)
    {
    case MenuState.Main:
      MainGUI();
      break;
    case MenuState.Play:
      PlayGUI();
      break;
    default:
      break;
    }
    
    //Difficulty
    //And control schemes!
    Rect rc = controlBox;
    // The skill box reuses the control box's height and y but is pinned to the left edge, while
    // the control box keeps x = 500.
    rc.x = 0;
    GUI.Box(rc, string.Empty);
    string label = "Opponents' Skill Level: ";
    switch(aiSkill)
    {
    case 0:
      label += "Easy";
      break;
    case 1:
      label += "Medium";
      break;
    case 2:
      label += "Hard";
      break;

    default:
      break;
    }
    GUI.Label(new Rect(rc.x+10, rc.y+10, rc.width+20, 30), label);

    // Each SetNextControlName must come right before its button, because OnGUI focuses the control
    // by this name through buttonIndex. A name that differs from the buttonNames entry would make
    // controller focus skip that button.
    GUI.SetNextControlName(buttonNames[(int) buttons.Easy]);
    if(GUI.Button(new Rect(rc.x+10, rc.y+40, skillButtonWidth, 50), buttonNames[(int)buttons.Easy]))
      OnButtonSelected((int) buttons.Easy);
    GUI.SetNextControlName(buttonNames[(int) buttons.Medium]);
    if(GUI.Button(new Rect(rc.x+skillButtonWidth+20, rc.y+40, skillButtonWidth, 50), buttonNames[(int)buttons.Medium]))
      OnButtonSelected((int) buttons.Medium);
    GUI.SetNextControlName(buttonNames[(int) buttons.Hard]);
    if(GUI.Button(new Rect(rc.x+skillButtonWidth*2+30, rc.y+40, skillButtonWidth, 50), buttonNames[(int)buttons.Hard]))
      OnButtonSelected((int) buttons.Hard);
    GUI.Box(controlBox, string.Empty);
    label = "Current Control Scheme:";
    GUI.Label(new Rect(controlBox.x+10, controlBox.y+10, controlBox.width - 20, 30), label);

    if(mogaControllerManager.isControllerConnected())
    {
      /* I don't like the state of this button's functionality when we add more focusable buttons.  So we reset it back to its original value.  LOL. */
      if(buttonIndex == (int) buttons.ToggleThrottle)
        buttonIndex = (int) buttons.ShowControls;

      GUI.SetNextControlName(buttonNames[(int)buttons.ShowControls]);
      // RepeatButton reports true on every frame it is held, so the layout stays visible only
      // while the press continues.
      if(GUI.RepeatButton(new Rect(controlBox.x + 10, controlBox.y + 40, controlBox.width - 20, 50), "MOGA Controller\n(Hold for Controls)"))
        displayControlsFromGUI = true;
      else
        displayControlsFromGUI = false;
     }
    else
    {
      /* * Throttle * */
      label = (!analogThrottle? "Digital" : "Analog") + " Throttle";
      GUI.SetNextControlName(buttonNames[(int) buttons.ToggleThrottle]);
      if(GUI.Button(new Rect(controlBox.x+controlBox.width*0.5f + 15, controlBox.y + 40, controlBox.width*0.5f - 20, 50), label))
       OnButtonSelected((int) buttons.ToggleThrottle);

      /* * Steering * */
      label = (!analogSteer? "Digital" : "Analog") + " Steering";
      GUI.SetNextControlName(buttonNames[(int) buttons.ToggleSteering]);
      if(GUI.Button(new Rect(controlBox.x + 10, controlBox.y + 40, controlBox.width*0.5f - 15, 50), label))
        OnButtonSelected((int) buttons.ToggleSteering);
    }

    if(mogaControllerManager.isControllerConnected())   // Only display controls if the controller is connected!
    {
      // The layout image is drawn last so it covers the whole menu, and it appears whether it was
      // requested by the GUI button or by holding the controller button.
      if(displayControlsFromGUI || displayControls)
      {
        if(mogaControllerManager.isControllerMogaPro())
          GUI.Box(new Rect(0, 0, 800, 600), proControlScheme);
        else
          GUI.Box(new Rect(0, 0, 800, 600), pocketControlScheme);
      }
    }
  }

  /// <summary>
  /// Draws the buttons of the main page.
  /// </summary>
  public virtual void MainGUI()
  {
    Rect rc = buttonBox;

    GUI.SetNextControlName(buttonNames[(int) buttons.Play]);
    if(GUI.Button(rc, buttonNames[(int) buttons.Play]))
      OnButtonSelected((int) buttons.Play);

    rc.y += (buttonBox.height + 10);
    GUI.SetNextControlName(buttonNames[(int) buttons.Customize]);
    if(GUI.Button(rc, buttonNames[(int) buttons.Customize]))
      OnButtonSelected((int) buttons.Customize);

    rc.y += (buttonBox.height + 10);
    GUI.SetNextControlName(buttonNames[(int) buttons.Credits]);
    if(GUI.Button(rc, buttonNames[(int) buttons.Credits]))
      OnButtonSelected((int) buttons.Credits);

    rc.y += (buttonBox.height + 10);
    GUI.SetNextControlName(buttonNames[(int) buttons.Exit]);
    if(GUI.Button(rc, buttonNames[(int) buttons.Exit]))
      OnButtonSelected((int) buttons.Exit);
  }

  /// <summary>
  /// Draws the buttons of the play page.
  /// </summary>
  public virtual void PlayGUI()
  {
    Rect rc = buttonBox;

    GUI.SetNextControlName(buttonNames[(int) buttons.Race]);
    if(GUI.Button(rc, buttonNames[(int) buttons.Race]))
      OnButtonSelected((int) buttons.Race);

    rc.y += (buttonBox.height + 10);
    GUI.SetNextControlName(buttonNames[(int) buttons.ClockRace]);
    if(GUI.Button(rc, buttonNames[(int) buttons.ClockRace]))
      OnButtonSelected((int) buttons.ClockRace);

    rc.y += (buttonBox.height + 10);
    GUI.SetNextControlName(buttonNames[(int) buttons.FreeRide]);
    if(GUI.Button(rc, buttonNames[(int) buttons.FreeRide]))
      OnButtonSelected((int) buttons.FreeRide);

    rc.y += (buttonBox.height + 10);
    GUI.SetNextControlName(buttonNames[(int) buttons.BackToMenu]);
    if(GUI.Button(rc, buttonNames[(int) buttons.BackToMenu]))
      OnButtonSelected((int) buttons.BackToMenu);
  }
  /// <summary>
  /// Raises the button selected event, which determines menu operations.
  /// </summary>
  /// <param name="button"></param>
  public virtual void OnButtonSelected(int button)
  {
    switch(button)
    {
      case (int) buttons.Play:
        menuState = MenuState.Play;
        // Entering the Play page moves the focus onto its first button. Otherwise buttonIndex
        // would still point at a Main page button that is no longer drawn.
        buttonIndex = (int) buttons.Race;
        break;
      case (int) buttons.Customize:
        Application.LoadLevel("Customization");
        break;
      case (int) buttons.Credits:
        Application.LoadLevel("Credits");
        break;
      case (int) buttons.Exit:
        Application.Quit();
        break;
      case (int) buttons.Race:
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.daltadex.TRUCK01");
        break;
      case (int) buttons.ClockRace:
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.daltadex.TRUCK01");
        break;
      case (int) buttons.FreeRide:
        // RaceMode 0 is stored for the level select scene to read.
        PlayerPrefs.SetInt("RaceMode", 0);
        Application.LoadLevel("LevelSelect");
        break;
      case (int) buttons.BackToMenu:
        menuState = MenuState.Main;
        // Returning to the Main page puts the focus on Exit, which sits in the same row as Back to
        // Menu.
        buttonIndex = (int) buttons.Exit;
        break;
      case (int) buttons.Easy:
        aiSkill = 0;
        // Each skill choice is written at once, so it persists even if the next action loads
        // another scene.
        PlayerPrefs.SetInt("AISkill", aiSkill);
        break;
      case (int) buttons.Medium:
        aiSkill = 1;
        PlayerPrefs.SetInt("AISkill", aiSkill);
        break;
      case (int) buttons.Hard:
        aiSkill = 2;
        PlayerPrefs.SetInt("AISkill", aiSkill);
        break;
      case (int) buttons.ToggleSteering:
        // With a controller connected the steering button is not drawn, and this check also keeps
        // keyboard selection from changing the setting.
        if(!mogaControllerManager.isControllerConnected())  // You can't change this if you have a controller,
        {
          analogSteer = !analogSteer;
          PlayerPrefs.SetInt("AnalogSteer", (!analogSteer? 0 : 1));
        }
        break;
      case (int) buttons.ToggleThrottle:
        analogThrottle = !analogThrottle;
        PlayerPrefs.SetInt("AnalogThrottle", (!analogThrottle? 0 : 1));
        break;

      default:
        break;
    }
  }

  /// <summary>
  /// Essentially, this is a messy state machine.  The buttonIndex determines the state of the menus and will always adopt a valid value in these methods.
  /// </summary>
  public virtual void OnControllerUp()
  {
    switch(buttonIndex)
    {
      case (int) buttons.Play:
        break;
      case (int) buttons.Credits:
      case (int) buttons.Customize:
        buttonIndex--;
        break;
      case (int) buttons.Exit:
        buttonIndex--;
        break;
      case (int) buttons.Race:
        break;
      case (int) buttons.ClockRace:
      case (int) buttons.FreeRide:
        buttonIndex--;
        break;
      case (int) buttons.BackToMenu:
        buttonIndex--;
        break;
      /* These are the same, and could likely be contained in one.  However, because they are all indices of buttons and do have different containers, I am keeping them separate.*/
      case (int) buttons.Easy:
      case (int) buttons.Medium:
      case (int) buttons.Hard:
      case (int) buttons.ToggleSteering:
      case (int) buttons.ToggleThrottle:
        // Going up from the bottom row returns to the lowest button of whichever page is showing.
        buttonIndex = (menuState == MenuState.Main)? (int) buttons.Exit : (int) buttons.BackToMenu;
        break;
      default: 
        break;
    }
  }

  /// <summary>
  /// Moves the focus down one button, wrapping into the skill row from the bottom of a page.
  /// Indices not listed here are left unchanged.
  /// </summary>
  public virtual void OnControllerDown()
  {
    switch(buttonIndex)
    {
      case (int) buttons.Play:
      case (int) buttons.Credits:
      case (int) buttons.Customize:
        buttonIndex++;
        break;
      case (int) buttons.Exit:
        // Going down from the last page button moves into the skill row, starting with Easy.
        buttonIndex = (int) buttons.Easy;
        break;
      case (int) buttons.Race:
      case (int) buttons.ClockRace:
      case (int) buttons.FreeRide:
        buttonIndex++;
        break;
      case (int) buttons.BackToMenu:
        buttonIndex = (int) buttons.Easy;
        break;
      default:
        break;
    }
  }

  /// <summary>
  /// Moves the focus left inside the bottom row. Main and Play page buttons, and Easy at the row
  /// start, stay where they are.
  /// </summary>
  public virtual void OnControllerLeft()
  {
    switch(buttonIndex)
    {
      case (int) buttons.Play:
      case (int) buttons.Credits:
      case (int) buttons.Customize:
      case (int) buttons.Exit:
      case (int) buttons.Race:
      case (int) buttons.ClockRace:
      case (int) buttons.FreeRide:
      case (int) buttons.BackToMenu:
      case (int) buttons.Easy:
        break;
      case (int) buttons.Medium:
      case (int) buttons.Hard:
      case (int) buttons.ToggleSteering:
      case (int) buttons.ToggleThrottle:
        buttonIndex--;
        break;
      default:
        break;
    }
  }

  /// <summary>
  /// Moves the focus right inside the bottom row. Throttle, the last slot, stays where it is.
  /// </summary>
  public virtual void OnControllerRight()
  {
    switch(buttonIndex)
    {
      case (int) buttons.Play:
      case (int) buttons.Credits:
      case (int) buttons.Customize:
      case (int) buttons.Exit:
      case (int) buttons.Race:
      case (int) buttons.ClockRace:
      case (int) buttons.FreeRide:
      case (int) buttons.BackToMenu:
      case (int) buttons.ToggleThrottle:
        break;
      case (int) buttons.Easy:
      case (int) buttons.Medium:
      case (int) buttons.Hard:
      case (int) buttons.ToggleSteering:
        buttonIndex++;
        break;
      default:
        break;
    }
  }
}

public enum MenuState { Main, Play }

/// <summary>
/// Each member is its index in buttonNames. ShowControls shares the "Steering" slot, the focus name
/// of the "Hold for Controls" button while a controller is connected.
/// </summary>
public enum buttons { Play, Customize, Credits, Exit, Race, ClockRace, FreeRide, BackToMenu, Easy, Medium, Hard, ToggleSteering, ToggleThrottle, ShowControls = 11 }
