/*
 * Runs a course-selection screen: a four-by-three grid of level buttons plus a Main Menu button,
 * drawn with immediate-mode GUI and moved through with arrow keys or a MOGA controller. Start
 * finds the GUI scaler and the controller manager and puts the cursor on the first level. Update
 * turns axis edges and buttons into moves of buttonIndex, and OnGUI reads that index to focus and
 * highlight the matching button. Only the first level and the Main Menu button load a scene, and
 * the other eleven are drawn disabled under a notice.
 */
using System;
using UnityEngine;

#pragma warning disable 1591

[System.Serializable]
public class levelSelctScript : MonoBehaviour
{
    /// <summary>
    /// This field has the same name as the UnityEngine.Input class and hides it inside this class,
    /// which is why the keyboard checks below spell out UnityEngine.Input.
    /// </summary>
    Moga_Input Input;
    Moga_ControllerManager mogaControllerManager;
    /// <summary>
    /// Holds the sign of the previous frame's horizontal axis, -1, 0 or 1. A move fires only when
    /// the axis newly points a way, so holding a stick steps once.
    /// </summary>
    int lastHDir;
    /// <summary>
    /// Holds the same sign for the vertical axis.
    /// </summary>
    int lastVDir;
    /// <summary>
    /// Holds the cell the cursor left on its last move, so that Left from the Main Menu button (12)
    /// can swap back to it.
    /// </summary>
    int previousIndex;
    /// <summary>
    /// The constructor sets this, so the first Update after creation reads no input.
    /// </summary>
    bool firstFrame;
    /// <summary>
    /// Holds the cursor position: 0 to 11 are the level grid read row by row, four per row, and 12
    /// is the Main Menu button.
    /// </summary>
    int buttonIndex;
    /// <summary>
    /// Holds scene names by button index. OnButtonSelected passes buttonNames[index] to LoadLevel,
    /// and OnGUI uses the same strings as control names for focus.
    /// </summary>
    string[] buttonNames;
    public GUISkin customSkin;
    GUIScale guiScale;
    public Texture2D Level1Texture;
    public Texture2D Level1TextureFocused;
    public Texture2D Level2Texture;
    public Texture2D Level2TextureFocused;
    public Texture2D Level3Texture;
    public Texture2D Level3TextureFocused;
    public Texture2D Level4Texture;
    public Texture2D Level4TextureFocused;
    public Texture2D Level5Texture;
    public Texture2D Level5TextureFocused;
    public Texture2D Level6Texture;
    public Texture2D Level6TextureFocused;
    public Texture2D Level7Texture;
    public Texture2D Level7TextureFocused;
    public Texture2D Level8Texture;
    public Texture2D Level8TextureFocused;
    public Texture2D Level9Texture;
    public Texture2D Level9TextureFocused;
    public Texture2D Level10Texture;
    public Texture2D Level10TextureFocused;
    public Texture2D Level11Texture;
    public Texture2D Level11TextureFocused;
    public Texture2D Level12Texture;
    public Texture2D Level12TextureFocused;
    public void Start()
    {
        GC.Collect();
        guiScale = this.gameObject.GetComponentInChildren(typeof(GUIScale)) as GUIScale;
        Input = this.gameObject.GetComponent(typeof(Moga_Input)) as Moga_Input;
        // Registers the MOGA controller before Update first reads any Moga_Input axis or key.
        Moga_Input.RegisterMogaController();
        // OnGUI and Update both call into mogaControllerManager, so the scene needs an object
        // named MogaControllerManager that carries that component.
        GameObject mogaManager = GameObject.Find("MogaControllerManager");
        if (mogaManager == null)
        {
            Debug.LogError("Unable to find MOGA Controller Manager!");
        }
        else
        {
            mogaControllerManager = mogaManager.GetComponent("Moga_ControllerManager") as Moga_ControllerManager;
            if (mogaControllerManager == null)
            {
                Debug.LogError("Player script can't find MogaControllerManager, but can find the object it's on...");
            }
        }
        // Puts the cursor on the first level in place of the constructor's -1.
        buttonIndex = 0;
    }
    public void OnGUI()
    {
        // Draws all the fixed rectangles below through GUIScale's matrix.
        GUI.matrix = guiScale.GetGUIMatrix();
        // When a controller is attached, keyboard focus follows buttonIndex by name, using the
        // names assigned with SetNextControlName below.
        if (mogaControllerManager.isControllerConnected())
        {
            GUI.FocusControl(buttonNames[buttonIndex]);
        }
        GUI.skin = customSkin;
        Texture image = null;
        GUI.Box(new Rect(10, 10, 670, 25), "Select Course");
        // A button shows its Focused texture only while a controller is connected and buttonIndex
        // is that button. For example, index 0 with a controller shows Level1TextureFocused.
        image = (!mogaControllerManager.isControllerConnected()) ? Level1Texture : ((buttonIndex != 0) ? Level1Texture : Level1TextureFocused);
        GUI.SetNextControlName(buttonNames[0]);
        if (GUI.Button(new Rect(20, 40, 155, 90), image))
        {
            OnButtonSelected(0);
        }
        // Every control drawn until GUI.enabled is set back is disabled, so buttons 1 to 11 never
        // return true and their OnButtonSelected calls don't run from a click.
        GUI.enabled = false;
        image = (!mogaControllerManager.isControllerConnected()) ? Level2Texture : ((buttonIndex != 1) ? Level2Texture : Level2TextureFocused);
        GUI.SetNextControlName(buttonNames[1]);
        if (GUI.Button(new Rect(180, 40, 155, 90), image))
        {
            OnButtonSelected(1);
        }
        // This notice uses the same rectangle as the button above it and is drawn over that
        // button.
        GUI.Box(new Rect(180, 40, 155, 90), "Full version only");
        image = (!mogaControllerManager.isControllerConnected()) ? Level3Texture : ((buttonIndex != 2) ? Level3Texture : Level3TextureFocused);
        GUI.SetNextControlName(buttonNames[2]);
        if (GUI.Button(new Rect(340, 40, 155, 90), image))
        {
            OnButtonSelected(2);
        }
        GUI.Box(new Rect(340, 40, 155, 90), "Full version only");
        image = (!mogaControllerManager.isControllerConnected()) ? Level4Texture : ((buttonIndex != 3) ? Level4Texture : Level4TextureFocused);
        GUI.SetNextControlName(buttonNames[3]);
        if (GUI.Button(new Rect(500, 40, 155, 90), image))
        {
            OnButtonSelected(3);
        }
        GUI.Box(new Rect(500, 40, 155, 90), "Full version only");
        image = (!mogaControllerManager.isControllerConnected()) ? Level5Texture : ((buttonIndex != 4) ? Level5Texture : Level5TextureFocused);
        GUI.SetNextControlName(buttonNames[4]);
        // The second row starts at y 190 and the third at 340, 150 below each other, with columns
        // at x 20, 180, 340 and 500.
        if (GUI.Button(new Rect(20, 190, 155, 90), image))
        {
            OnButtonSelected(4);
        }
        GUI.Box(new Rect(20, 190, 155, 90), "Full version only");
        image = (!mogaControllerManager.isControllerConnected()) ? Level6Texture : ((buttonIndex != 5) ? Level6Texture : Level6TextureFocused);
        GUI.SetNextControlName(buttonNames[5]);
        if (GUI.Button(new Rect(180, 190, 155, 90), image))
        {
            OnButtonSelected(5);
        }
        GUI.Box(new Rect(180, 190, 155, 90), "Full version only");
        image = (!mogaControllerManager.isControllerConnected()) ? Level7Texture : ((buttonIndex != 6) ? Level7Texture : Level7TextureFocused);
        GUI.SetNextControlName(buttonNames[6]);
        if (GUI.Button(new Rect(340, 190, 155, 90), image))
        {
            OnButtonSelected(6);
        }
        GUI.Box(new Rect(340, 190, 155, 90), "Full version only");
        image = (!mogaControllerManager.isControllerConnected()) ? Level8Texture : ((buttonIndex != 7) ? Level8Texture : Level8TextureFocused);
        GUI.SetNextControlName(buttonNames[7]);
        if (GUI.Button(new Rect(500, 190, 155, 90), image))
        {
            OnButtonSelected(7);
        }
        GUI.Box(new Rect(500, 190, 155, 90), "Full version only");
        image = (!mogaControllerManager.isControllerConnected()) ? Level9Texture : ((buttonIndex != 8) ? Level9Texture : Level9TextureFocused);
        GUI.SetNextControlName(buttonNames[8]);
        if (GUI.Button(new Rect(20, 340, 155, 90), image))
        {
            OnButtonSelected(8);
        }
        GUI.Box(new Rect(20, 340, 155, 90), "Full version only");
        image = (!mogaControllerManager.isControllerConnected()) ? Level10Texture : ((buttonIndex != 9) ? Level10Texture : Level10TextureFocused);
        GUI.SetNextControlName(buttonNames[9]);
        if (GUI.Button(new Rect(180, 340, 155, 90), image))
        {
            OnButtonSelected(9);
        }
        GUI.Box(new Rect(180, 340, 155, 90), "Full version only");
        image = (!mogaControllerManager.isControllerConnected()) ? Level11Texture : ((buttonIndex != 10) ? Level11Texture : Level11TextureFocused);
        GUI.SetNextControlName(buttonNames[10]);
        if (GUI.Button(new Rect(340, 340, 155, 90), image))
        {
            OnButtonSelected(10);
        }
        GUI.Box(new Rect(340, 340, 155, 90), "Full version only");
        image = (!mogaControllerManager.isControllerConnected()) ? Level12Texture : ((buttonIndex != 11) ? Level12Texture : Level12TextureFocused);
        GUI.SetNextControlName(buttonNames[11]);
        if (GUI.Button(new Rect(500, 340, 155, 90), image))
        {
            OnButtonSelected(11);
        }
        GUI.Box(new Rect(500, 340, 155, 90), "Full version only");
        // Turns the GUI back on so that the tips and the Main Menu button respond.
        GUI.enabled = true;
        GUI.Box(new Rect(10, 500, 670, 25), "Tips:");
        // The y 550 tip is shared, so with a controller the rows are 525 and 550, and without one
        // they are 525, 550 and 575.
        if (!mogaControllerManager.isControllerConnected())
        {
            GUI.Box(new Rect(10, 525, 670, 25), "If you get stuck, hit the 'Reset Truck' button at top of the screen.");
            GUI.Box(new Rect(10, 575, 670, 25), "You can choose between analog and digital controls right from the main menu.");
        }
        else
        {
            GUI.Box(new Rect(10, 525, 670, 25), "If you get stuck, press the B button on your controller to reset your truck.");
        }
        GUI.Box(new Rect(10, 550, 670, 25), "You can adjust your suspension and steering sensitivity from the 'Customize Truck' menu.");
        // Index 12 is the tall Main Menu button right of the grid. It is reached by Right from
        // column 3 and is also chosen directly by joystick button 13 in Update.
        GUI.SetNextControlName(buttonNames[12]);
        if (GUI.Button(new Rect(690, 40, 95, 420), "Main Menu"))
        {
            OnButtonSelected(12);
        }
    }
    public void Update()
    {
        if (firstFrame)
        {
            firstFrame = false;
        }
        else
        {
            float h = 0;
            float v = 0;
            // Each axis is reduced to its sign, so only direction matters. For example, 0.3
            // becomes 1 and -0.7 becomes -1.
            h = Moga_Input.GetAxis("P1 Horizontal");
            if (h != 0)
            {
                h = Mathf.Sign(h);
            }
            // Mathf.Sign returns 1 for zero, hence the != 0 guard. System.Math.Sign in the other
            // branch returns 0 for zero, so both branches give -1, 0 or 1.
            if (mogaControllerManager.isControllerMogaPro())
            {
                v = Moga_Input.GetAxis("P1 Vertical");
                if (v != 0)
                {
                    v = Mathf.Sign(v);
                }
            }
            else
            {
                v = System.Math.Sign(Moga_Input.GetAxis("P1 Vertical"));
            }
            // A negative vertical value moves the cursor up. Each direction fires on its joystick
            // button, on the axis newly reaching that sign (for example last 0, now -1), or on an
            // arrow key, and more than one direction can fire in the same frame.
            if (Moga_Input.GetKeyDown(KeyCode.Joystick1Button6) || (v < 0 && lastVDir >= 0) || UnityEngine.Input.GetKeyDown(KeyCode.UpArrow))
            {
                OnControllerUp();
            }
            if (Moga_Input.GetKeyDown(KeyCode.Joystick1Button7) || (v > 0 && lastVDir <= 0) || UnityEngine.Input.GetKeyDown(KeyCode.DownArrow))
            {
                OnControllerDown();
            }
            if (Moga_Input.GetKeyDown(KeyCode.Joystick1Button4) || (h < 0 && lastHDir >= 0) || UnityEngine.Input.GetKeyDown(KeyCode.LeftArrow))
            {
                OnControllerLeft();
            }
            if (Moga_Input.GetKeyDown(KeyCode.Joystick1Button5) || (h > 0 && lastHDir <= 0) || UnityEngine.Input.GetKeyDown(KeyCode.RightArrow))
            {
                OnControllerRight();
            }
            // Button 14 activates the cursor's button. Button 13 loads the Main Menu scene
            // directly without moving the cursor.
            if (Moga_Input.GetKeyDown(KeyCode.Joystick1Button14))
            {
                OnButtonSelected(buttonIndex);
            }
            if (Moga_Input.GetKeyDown(KeyCode.Joystick1Button13))
            {
                OnButtonSelected(12);
            }
            // These are stored after all the checks, so the next frame compares against this
            // frame's direction.
            lastHDir = (int)h;
            lastVDir = (int)v;
        }
    }
    /// <summary>
    /// Only indexes 0 and 12 load anything. Indexes 1 to 11 fall through, so choosing them with
    /// controller button 14 does nothing.
    /// </summary>
    public void OnButtonSelected(int button)
    {
        if (button == 0 || button == 12)
        {
            Application.LoadLevel(buttonNames[button]);
        }
    }
    public void OnControllerUp()
    {
        // Rows 1 and 2 move up a row by subtracting 4, so 6 becomes 2. The top row and 12 stay
        // put.
        switch (buttonIndex)
        {
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
                previousIndex = buttonIndex;
                buttonIndex -= 4;
                break;
        }
    }
    public void OnControllerDown()
    {
        // Rows 0 and 1 move down a row by adding 4, so 2 becomes 6. The bottom row and 12 stay
        // put.
        switch (buttonIndex)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
                previousIndex = buttonIndex;
                buttonIndex += 4;
                break;
        }
    }
    public void OnControllerLeft()
    {
        // Columns 1 to 3 step left by one. Column 0 (cells 0, 4 and 8) stays put.
        switch (buttonIndex)
        {
            case 1:
            case 2:
            case 3:
            case 5:
            case 6:
            case 7:
            case 9:
            case 10:
            case 11:
                previousIndex = buttonIndex;
                buttonIndex -= 1;
                break;
            // Swaps rather than copies, so previousIndex holds 12 afterwards. For example, Right
            // from 7 gives 12 with previousIndex 7, and Left then returns to 7.
            case 12:
                int tmp = previousIndex;
                previousIndex = buttonIndex;
                buttonIndex = tmp;
                break;
        }
    }
    /// <summary>
    /// From the right column, 3 and 7 jump to the menu button (12), and 11 reaches it by adding 1.
    /// Right from 12 does nothing, and keeps previousIndex for Left.
    /// </summary>
    public void OnControllerRight()
    {
        if (buttonIndex != previousIndex && buttonIndex != 12)
        {
            previousIndex = buttonIndex;
        }
        switch (buttonIndex)
        {
            case 0:
            case 1:
            case 2:
            case 4:
            case 5:
            case 6:
            case 8:
            case 9:
            case 10:
            case 11:
                previousIndex = buttonIndex;
                buttonIndex += 1;
                break;
            case 3:
            case 7:
                previousIndex = buttonIndex;
                buttonIndex = 12;
                break;
        }
    }
    public levelSelctScript()
    {
        firstFrame = true;
        buttonIndex = -1;
        // Holds twelve level scene names in grid order, then menuScene at index 12 as the Main
        // Menu target.
        buttonNames = new string[] { "Level1", "Level2", "Level3", "Level4_FT", "Level10_FT", "Level9_OpnWrld", "Level8", "Level11", "Level7_endrx", "Level12", "Level13", "Level14", "menuScene" };
    }
}
