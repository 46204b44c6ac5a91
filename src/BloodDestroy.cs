using UnityEngine;

public class BloodDestroy : MonoBehaviour {
 

void Start ()
{

	}

// Update is called once per frame
void  Update (){

	
    // Removes the blood effect about half a second after its first frame.
    Destroy(gameObject, 0.51f);
}

}
