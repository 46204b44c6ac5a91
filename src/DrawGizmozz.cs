/*
 * Marks the object's position with a red sphere of radius one in the editor.
 */
using UnityEngine;

public class DrawGizmozz : MonoBehaviour 
{

void OnDrawGizmos()
	{
	Gizmos.color = Color.red;
	Gizmos.DrawSphere(transform.position,1);
}

}
