/*
 * Spins the menu camera about its own up axis at 3.5 degrees per second.
 */
using UnityEngine;

public class MenuCamera : MonoBehaviour {

void Update () 
{
 
		transform.Rotate (Vector3.up * 3.5f * Time.deltaTime);

}

}
