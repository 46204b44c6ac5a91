// Stand-in for NGUI's widgets (a Unity asset that no registry serves): only the members that the
// scripts set or read. Nothing is drawn; the host program and the tests read the fields.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
	public Color color;
	public int fontSize;
}

public class UISlider : MonoBehaviour {
	public float value;
}
