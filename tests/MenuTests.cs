/*
 * Plays the menu scenes as a user would, clicking buttons by label and pressing keys, pad buttons
 * and axes, then checks what is printed: scene loads, the screen that show lists, the focused
 * control and the saved preferences. Each command acts on the state the one before it left, so the
 * steps within a test run strictly in order, and Start reloads a scene to begin again from a known
 * screen. Every Run also fails the test if anything reaches Console.Error.
 */
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuPagesAndSceneChanges()
    {
        // Start with no scene name opens scene 0, menuScene.
        Assert.Contains("Loaded scene 0 \"menuScene\"", Start());
        // Play turns the menu's page without loading a scene, and Free Ride appears on the same
        // screen.
        Assert.Contains("Button \"Free Ride\"", Run("click Play", "show"));
        // The verbatim string keeps a backslash and n as typed, which is how a label with a line
        // break is named in a click command.
        Assert.Contains("Application.OpenURL", Run(@"click Race\n(Full Version Only)"));
        Assert.Contains("Application.OpenURL", Run(@"click Time Trial\n(Full Version Only)"));
        Assert.Contains("Button \"Customize Truck\"", Run("click Back to Menu", "show"));
        Assert.Contains("Loaded scene 1 \"LevelSelect\"", Run("click Play", "click Free Ride"));
        // Free Ride saves RaceMode 0. In the other main menu, Race saves 2.
        Assert.Equal("0", Pref("RaceMode"));
        Assert.Contains("Loaded scene 3 \"Credits\"", Run("click Main Menu", "click Credits"));
        Start();
        Assert.Contains("Loaded scene 2 \"Customization\"", Run("click Customize Truck"));
        Start();
        Assert.Contains("Application.Quit", Run("click EXIT"));
        Assert.True(Game.Quit);
    }

    [Fact]
    public void MainMenuSkillAndControlSettings()
    {
        Start();
        // A fresh start has AISkill 1, which the screen shows as Medium. Choosing Hard saves 2.
        Assert.Equal("1", Pref("AISkill"));
        Assert.Contains("Skill Level: Medium", Run("show"));
        Assert.Contains("Skill Level: Hard", Run("click Hard", "show"));
        Assert.Equal("2", Pref("AISkill"));
        // The control buttons name the current mode. Clicking Digital Steering saves AnalogSteer 1
        // and relabels the button Analog Steering, and the throttle button toggles the same way in
        // both directions.
        Assert.Contains("Button \"Analog Steering\"", Run("click Digital Steering", "show"));
        Assert.Equal("1", Pref("AnalogSteer"));
        Run("click Digital Throttle");
        Assert.Equal("1", Pref("AnalogThrottle"));
        Assert.Contains("Button \"Digital Throttle\"", Run("click Analog Throttle", "show"));
        Assert.Equal("0", Pref("AnalogThrottle"));
    }

    [Fact]
    public void FirstControlSettingsComeFromJoystickMode()
    {
        Start("MainMenu");
        // The non-verbatim "\\n" gives the same literal backslash and n. With JoystickMode at 1,
        // as a fresh MainMenu has it, leaving customization without saving still gives AnalogSteer
        // 1 and an Analog Throttle button.
        Run("click Customize\\nTruck", "click Exit without Saving");
        Assert.Equal("1", Pref("AnalogSteer"));
        Assert.Contains("Button \"Analog Throttle\"", Run("show"));
    }

    [Fact]
    public void PadShowsItsLayoutWhileHeldAndLocksSteering()
    {
        Start();
        // Show prints object names in brackets, so removing "[Steering]" checks that, with a pro
        // pad, no visible label says Steering.
        Assert.DoesNotContain("Steering", Run("pad pro", "show").Replace("[Steering]", ""));
        // The scheme box is shown while the pad button is held and is gone 0.1 seconds later.
        Assert.Contains("Box \"ProControlScheme\"", Run(@"click MOGA Controller\n(Hold for Controls)", "show"));
        Assert.DoesNotContain("ControlScheme", Run("wait 0.1", "show"));
        // With a pocket pad, four Downs and three Rights from the first focus reach the Steering
        // control.
        Run("pad pocket", "key DownArrow", "key DownArrow", "key DownArrow", "key DownArrow", "key RightArrow", "key RightArrow", "key RightArrow");
        Assert.Equal("Steering", Focus());
        Assert.Contains("Box \"PocketControlScheme\"", Run("hold Joystick1Button14 0.5", "show"));
        Assert.DoesNotContain("ControlScheme", Run("wait 0.1", "show"));
        // Holding the press on Steering did not switch steering to analog.
        Assert.Equal("0", Pref("AnalogSteer"));
    }

    [Fact]
    public void PadAndArrowsMoveTheFocusAndPressButtons()
    {
        Start();
        Run("pad pro");
        // Connecting a pad puts the focus on Play.
        Assert.Equal("Play", Focus());
        Run("key UpArrow", "key LeftArrow", "key DownArrow");
        Assert.Equal("Customize Truck", Focus());
        Run("key DownArrow", "key DownArrow", "key DownArrow");
        Assert.Equal("Easy", Focus());
        // From Easy, one flick of the horizontal axis and one press of Joystick1Button5 bring the
        // focus to Hard.
        Run("axis P1 Horizontal 1", "axis P1 Horizontal 0", "key Joystick1Button5");
        Assert.Equal("Hard", Focus());
        // Joystick1Button14 presses the focused button.
        Run("key Joystick1Button14");
        Assert.Equal("2", Pref("AISkill"));
        Run("key UpArrow");
        Assert.Equal("EXIT", Focus());
        // After these moves, the press opens the Play page, where the focus lands on the Race
        // button.
        Run("axis P1 Vertical -1", "axis P1 Vertical 0", "key UpArrow", "key UpArrow", "key Joystick1Button14");
        // Focus returns the bracketed name, in which a line break appears as a backslash and n.
        Assert.Equal("Race\n(Full Version Only)".Replace("\n", "\\n"), Focus());
        Run("key DownArrow", "key DownArrow", "key DownArrow");
        Assert.Equal("Back to Menu", Focus());
        Run("key DownArrow");
        Assert.Equal("Easy", Focus());
        Run("key UpArrow", "key UpArrow", "key Joystick1Button13");
        // Joystick1Button13 leaves the focus on Credits with the main page's Play button on
        // screen.
        Assert.Equal("Credits", Focus());
        Assert.Contains("Button \"Play\"", Run("show"));
    }

    [Fact]
    public void TheOtherMainMenu()
    {
        Start("MainMenu");
        // A fresh MainMenu has JoystickMode 1. The button names the mode a click switches to, and
        // the click saves 0.
        Assert.Equal("1", Pref("JoystickMode"));
        Assert.Contains("Current Control Mode: Digital Buttons", Run("click Press to change to Digital Buttons", "show"));
        Assert.Equal("0", Pref("JoystickMode"));
        // Race loads Level1 as scene 7 and saves RaceMode 2.
        Assert.Contains("Loaded scene 7 \"Level1\"", Run("click Race"));
        Assert.Equal("2", Pref("RaceMode"));
        Start("MainMenu");
        Run("click Free Ride");
        Assert.Equal("0", Pref("RaceMode"));
        Start("MainMenu");
        Assert.Contains("Loaded scene 3 \"Credits\"", Run("click Credits"));
        Start("MainMenu");
        Assert.Contains("Application.Quit", Run("click EXIT"));
    }

    [Fact]
    public void CourseSelect()
    {
        Start("LevelSelect");
        string screen = Run("show");
        // Split gives one more piece than there are matches, hence the minus one: eleven locked
        // levels each carry a disabled "Full version only" box.
        Assert.Contains("Button \"Level12Texture\" [Level14] (disabled)", screen);
        Assert.Equal(11, screen.Split("Box \"Full version only\" (disabled)").Length - 1);
        Assert.Contains("'Reset Truck' button", screen);
        // Clicking a locked level's button loads nothing.
        Assert.DoesNotContain("Loaded", Run("click Level2Texture"));
        // With a pocket pad, the hint speaks of the B button instead of the Reset Truck button.
        Assert.Contains("press the B button", Run("pad pocket", "show"));
        Run("key RightArrow", "key RightArrow", "key RightArrow", "key DownArrow");
        // Arrows can focus a disabled level, and the focused button switches to a texture whose
        // name ends in Focused.
        Assert.Contains("Button \"Level8TextureFocused\" [Level11] (disabled) (focus)", Run("show"));
        Run("key RightArrow", "key UpArrow", "key RightArrow", "key LeftArrow");
        Assert.Equal("Level11", Focus());
        Run("key LeftArrow", "key UpArrow", "key LeftArrow", "key LeftArrow", "key LeftArrow");
        Assert.Equal("Level1", Focus());
        // Button14 opens the focused level and Button13 returns to the menu, just as clicking
        // Level1Texture and Main Menu do below.
        Assert.Contains("Loaded scene 7 \"Level1\"", Run("key Joystick1Button14"));
        Start("LevelSelect");
        Assert.Contains("Loaded scene 0 \"menuScene\"", Run("key Joystick1Button13"));
        Start("LevelSelect");
        Assert.Contains("Loaded scene 7 \"Level1\"", Run("click Level1Texture"));
        Start("LevelSelect");
        Assert.Contains("Loaded scene 0 \"menuScene\"", Run("click Main Menu"));
    }
}
