// Stand-in for the MOGA game pad SDK, a device that is not here: the pad's axes and buttons come
// through the engine stand-in's Input, and the host says whether a pad is connected and which.
using UnityEngine;

public class Moga_Input : MonoBehaviour
{
    public static void RegisterMogaController() { }
    public static float GetAxis(string axis) { return Input.GetAxis(axis); }
    public static bool GetKey(KeyCode key) { return Input.GetKey(key); }
    public static bool GetKeyDown(KeyCode key) { return Input.GetKeyDown(key); }
}

public class Moga_ControllerManager : MonoBehaviour
{
    internal static bool connected, pro;

    public bool isControllerConnected() { return connected; }
    public bool isControllerMogaPro() { return connected && pro; }
}
