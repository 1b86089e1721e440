/*
 * Trigger volume that lets a hand collider take one load, only for the Dig type: it sets the
 * shared handFul flag so no second pickup happens until it is cleared, reports this object to the
 * game controller and shows a pick message.
 */
using UnityEngine;
using UnityEngine.UI;

public class toolTrigger : MonoBehaviour {
    /// <summary>
    /// digDone becomes true on a pickup here and this class never clears it.
    /// </summary>
    public bool ballHook,digDone;
    public GameObject craneObject;
    public bool triggerNo;

    public vehicleTrigger triggerType;
    
    public enum vehicleTrigger
    {
        Bulldozer,
        HookCrane,
        WreckCrane,
        Claw,
        Dig,
        Drill,
        RMaker,
        RoadRoller
    }

    private void OnTriggerStay(Collider col)
    {
        // Only the Dig trigger type reacts; the flags are read from singletonShare.
        if (col.CompareTag("handCol") && triggerType == vehicleTrigger.Dig && singletonShare.share1.activateDigTrigger && !singletonShare.share1.handFul)
        {
            singletonShare.share1.handFul = true;
            digDone = true;
            GameObject.FindGameObjectWithTag("GameController").GetComponent<GSF_GameController>().extracttriggerActivated(this.gameObject);
            FindObjectOfType<ObjectManager>().DisplayText("pick");

        }
    }

 
}
