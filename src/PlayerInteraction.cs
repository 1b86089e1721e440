/*
 * Reacts to the player's trigger contacts: a Ring is collected, with its HUD marker hidden, the
 * object destroyed and a task reported complete. WaterPanel is shown while the player is inside a
 * Water volume.
 */
using UnityEngine;

public class PlayerInteraction : MonoBehaviour {

    public GameObject WaterPanel;
    
	// Use this for initialization
	void Start ()
    {
        if(WaterPanel != null)
        WaterPanel.SetActive(false);	
	}
	
    void OnTriggerEnter(Collider Other)
    {
        if (Other.CompareTag("Ring"))
        {
            DestroyElement(Other.gameObject);
            GameManager.Instance.TaskComplete();
        }
        if(Other.CompareTag("Water"))
        {
            WaterPanel.SetActive(true);
        }
    }

    void OnTriggerExit(Collider Other)
    {
        if (Other.CompareTag("Water"))
        {
            WaterPanel.SetActive(false);
        }
    }

    void DestroyElement(GameObject Other)
    {
        // The ring is expected to carry a bl_Hud, and its marker is hidden before the object is
        // destroyed.
        Other.GetComponent<bl_Hud>().Hide();
        Destroy(Other);
    }
}
