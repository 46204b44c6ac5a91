// Stand-in for Control Freak's CFInput (a Unity asset that no registry serves): its on-screen
// buttons hand on to the stand-in's Input, which the host program fills.
using UnityEngine;

public static class CFInput {
	public static bool GetButtonDown(string buttonName) { return Input.GetButtonDown(buttonName); }
}
