/*
 * Ends the game through GameLoose(1) as soon as a Vehicle-tagged collider enters this trigger.
 */
using UnityEngine;

public class ditchFall : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }
    private void OnTriggerEnter(Collider col)
    {
        if(col.CompareTag("Vehicle"))
        {
            GameManager.Instance.GameLoose(1);
        }
    }

}
