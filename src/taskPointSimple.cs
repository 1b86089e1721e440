/*
 * Pipe drop zone: while the truck's dump collider stays inside it, the script checks flags on
 * singletonShare.share1, releases the pipes through dumpPipes, hides this point and reveals the
 * next finish point.
 */
using UnityEngine;

public class taskPointSimple : MonoBehaviour
{

    void Start()
    {

    }

    void OnTriggerStay(Collider col)
    {
        if (col.CompareTag("truckDump"))
        {
            if (singletonShare.share1.activateDumpTrigger && !singletonShare.share1.matDumped && singletonShare.share1.dumpedSand)
            {
                // matDumped is set and consumed in the same call, so one stay event does the whole
                // drop.
                singletonShare.share1.matDumped = true;
            }
            if (singletonShare.share1.matDumped)
            {
                Debug.Log("in simple task stay");
                singletonShare.share1.matDumped = false;
                singletonShare.share1.dumpedSand = false;
                singletonShare.share1.dumpPipes();
                this.gameObject.SetActive(false);
                singletonShare.share1.setFinishPoint();
            }
        }
    }
}
