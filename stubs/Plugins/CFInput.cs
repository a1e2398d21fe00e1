// Replacement for the touch-input plug-in's CFInput: it reads the engine's Input, where the host's
// device input lands.
using UnityEngine;

public static class CFInput
{
	public static float GetAxis(string axisName) { return Input.GetAxis(axisName); }
	public static bool GetButtonDown(string buttonName) { return Input.GetButtonDown(buttonName); }
	public static bool GetButtonUp(string buttonName) { return Input.GetButtonUp(buttonName); }
}
