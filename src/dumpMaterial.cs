/*
 * While a handCol-tagged collider stays in this trigger and MachineControl has raised
 * activateDumpTrigger, calls dumptriggerActivated on every physics step.
 */
using UnityEngine;

public class dumpMaterial : MonoBehaviour {

    void OnTriggerStay(Collider col)
    {
        if(col.CompareTag("handCol")) 
        {
            if (singletonShare.share1.activateDumpTrigger)
            {
                singletonShare.share1.dumptriggerActivated();
            }

        }

    }
}
