/*
 * Handles collision-enter callbacks on this object with an empty handler, so it has no effect on
 * play.
 */
using UnityEngine;

public class handTrigger : MonoBehaviour {

    void OnCollisionEnter(Collision col)
    {
       
    }
	
	
}
