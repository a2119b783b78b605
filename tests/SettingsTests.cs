/*
 * Drives the Customization scene, the Panels scene and Level1 through scripted clicks, slides,
 * keys and pad buttons. It then checks the screen text, the saved prefs and the race truck's wheel
 * fields. One front or back slider is checked against both wheels of its axle. Level1 is loaded
 * again after a save to see the saved values applied to the wheels.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class SettingsTests : GameTest
{
    [Fact]
    public void CustomizerSavesUnderEveryWheelAndExits()
    {
        Start("Customization");
        string screen = Run("show");
        Assert.Contains("Slider [FrontSuspensionDistance] = 3", screen);
        Assert.Contains("Slider [BackSuspensionDampening] = 12000", screen);
        Assert.Contains("Slider [SteeringSensitivity] = 20", screen);
        // Exiting without saving returns to scene 0 and leaves the wheel pref empty.
        Assert.Contains("Loaded scene 0", Run("slide FrontSuspensionSpring 5000", "click Exit without Saving"));
        Assert.Equal("", Pref("FrontLeftWheelSpring"));

        Run("click Customize Truck", "slide FrontSuspensionDistance 2", "slide FrontSuspensionSpring 5000", "slide BackSuspensionDampening 500", "slide SteeringSensitivity 99");
        // A slide to 99 shows 45, so the value stops at the slider's top.
        Assert.Contains("Slider [SteeringSensitivity] = 45", Run("show"));
        // Restore to defaults resets only the front group: spring back to 200000 and distance back
        // to 3. Back damping 500 and steering 45 survive to the save.
        Assert.Contains("Slider [FrontSuspensionSpring] = 200000", Run("click Restore to defaults", "show"));
        Assert.Contains("Loaded scene 0", Run("click Save and Exit"));
        // The save writes each front slider to both front wheels and each back slider to both back
        // wheels.
        Assert.Equal("200000", Pref("FrontRightWheelSpring"));
        Assert.Equal("3", Pref("FrontLeftWheelDistance"));
        Assert.Equal("500", Pref("BackLeftWheelDamper"));
        Assert.Equal("500", Pref("BackRightWheelDamper"));
        Assert.Equal("45", Pref("SteeringSensitivity"));

        Run("click Customize Truck", "slide BackSuspensionDampening 600");
        // Restore to default resets steering alone, and Restore to defaults 2 resets the back
        // group. Exiting unsaved and reopening still shows the saved 500.
        Assert.Contains("Slider [SteeringSensitivity] = 20", Run("click Restore to default", "show"));
        Assert.Contains("Slider [BackSuspensionDampening] = 12000", Run("click Restore to defaults 2", "show"));
        Assert.Contains("Slider [BackSuspensionDampening] = 500", Run("click Exit without Saving", "click Customize Truck", "show"));
    }

    [Fact]
    public void CustomizerPadGrabsASliderAndStepsItWithinRange()
    {
        Start("Customization");
        // Button 14 grabs the focused slider; holding Right for one second steps distance from 3
        // to 3.5.
        Run("pad pocket", "key Joystick1Button14", "hold RightArrow 1");
        Assert.Contains("Slider [FrontSuspensionDistance] = 3.5 (focus)", Run("show"));
        // Two Downs move focus only one slider, the first coming while the slider is grabbed.
        Run("key DownArrow", "key Joystick1Button14", "key DownArrow");
        Assert.Equal("FrontSuspensionSpring", Focus());
        Run("key RightArrow");
        Assert.Equal("SteeringDefault", Focus());
        // Three seconds of Left take steering from 20 only down to 10.
        Run("key UpArrow", "key Joystick1Button14", "hold LeftArrow 3");
        Assert.Contains("Slider [SteeringSensitivity] = 10 (focus)", Run("show"));
        Run("key Joystick1Button14", "key DownArrow", "key DownArrow", "key LeftArrow", "key RightArrow", "key Joystick1Button14");
        // After moving focus and pressing the button again, the pref holds the stepped 10.
        Assert.Equal("10", Pref("SteeringSensitivity"));
    }

    [Fact]
    public void SuspensionAndSensitivityPanels()
    {
        Start("Panels");
        // All seven sliders start at 100; slide indexes count from 1, so 1 is front distance, 6
        // the back damper and 7 steering.
        Assert.Equal(new[] { "100", "100", "100", "100", "100", "100", "100" }, Regex.Matches(Run("show"), "Slider = (.*)").Select(m => m.Groups[1].Value));
        Run("slide 1 60", "slide 6 140", "slide 7 120");
        Part<SuspensionGUI>("FrontSuspension").SaveToPlayerPrefs();
        Part<SuspensionGUI>("BackSuspension").SaveToPlayerPrefs();
        Part<SensitivityGUI>("Sensitivity").SaveToPlayerPrefs();
        Assert.Equal("60", Pref("FrontLeftWheelDistance"));
        Assert.Equal("140", Pref("BackLeftWheelDamper"));
        Assert.Equal("120", Pref("SteeringSensitivity"));

        Assert.Contains("Slider = 100", Run("click Restore to defaults", "click Restore to default", "show").Split("Box \"Suspension\"")[1]);
        Part<SuspensionGUI>("FrontSuspension").LoadFromPlayerPrefs();
        Part<SensitivityGUI>("Sensitivity").LoadFromPlayerPrefs();
        // Loading back from prefs shows 60 and 120 again once the test has waited 0.02 s.
        string screen = Run("wait 0.02", "show");
        Assert.Contains("Slider = 60", screen);
        Assert.Contains("Box \"Steering Sensitivity\"\nSlider = 120", screen);
    }

    [Fact]
    public void RaceTruckWheelsTakeTheSavedSuspension()
    {
        Start("Level1");
        // Level1 itself gives front distance 2 and a back spring of 150000 with damper 10000.
        Assert.Equal("2", Field("FrontLeftWheel", "suspensionDistance"));
        Assert.Equal("spring 150000, damper 10000", Field("BackRightWheel", "suspensionSpring"));

        Start("Customization");
        Run("slide FrontSuspensionDistance 1.5", "slide BackSuspensionSpring 300000", "click Save and Exit", "click Play", "click Free Ride", "click Level1");
        Assert.Equal("1.5", Field("FrontRightWheel", "suspensionDistance"));
        // Saving also writes untouched sliders: front takes 200000 and 8000, and the back damper
        // 12000 replaces Level1's 10000.
        Assert.Equal("spring 200000, damper 8000", Field("FrontLeftWheel", "suspensionSpring"));
        Assert.Equal("spring 300000, damper 12000", Field("BackRightWheel", "suspensionSpring"));
    }
}
