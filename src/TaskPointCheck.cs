/*
 * A task-point trigger that, while something stays inside it on each physics step, completes one
 * of three kinds of task through singletonShare.share1. A taskPointObj contact completes the point
 * once taskPointDump is set. A truckDump contact latches a dump once MachineControl raises
 * activateDumpTrigger, then calls fillDumped on every step. A claw contact with activateDigTrigger
 * set moves the claw's children to pipePos, hides this point and reports completion.
 */
using UnityEngine;

public class TaskPointCheck : MonoBehaviour
{

    public int truckfillIncre;
    public int truckdumpIncre;

    public Transform pipePos;


    
    // Use this for initialization
    void Start()
    {
    }
    
    void OnTriggerStay(Collider col)
    {

        
    if (col.CompareTag("taskPointObj"))
    {
        // inTaskPoint is set on every step of contact, whether or not the point completes, and
        // OnTriggerExit clears it.
        singletonShare.share1.inTaskPoint = true;
        if(singletonShare.share1.taskPointDump)
        {
                singletonShare.share1.taskPointTrigger();
                // Deactivating this object does not cut the method short: the counter, flags and
                // messages below still run in this call.
                this.gameObject.SetActive(false);
                singletonShare.share1.finPointCount++;

                // Clearing taskPointDump means this branch completes nothing more until the flag
                // is set again.
                singletonShare.share1.taskPointDump = false;
                singletonShare.share1.craneHookAct.interactable = false;
                GameManager.Instance.TaskComplete();
                if (GameManager.Instance.CurrentLevel == 16)
                {
                    singletonShare.share1.setCoroutine("Great! The tunnel is set!");
                    pipePos.gameObject.SetActive(false);

                }
                // These level 1 checks run after TaskComplete, so they see whatever Objectives
                // value it leaves.
                if (GameManager.Instance.Objectives > 0 && GameManager.Instance.CurrentLevel == 1)
                {

                    singletonShare.share1.setCoroutine("Great! Complete it for the remaining weights so the soil can be tested.");
                    
                }

                if(GameManager.Instance.Objectives == 0 && GameManager.Instance.CurrentLevel == 1)
                {

                    singletonShare.share1.currentMachine.GetComponent<Rigidbody>().isKinematic=true;
                    singletonShare.share1.machineControls[singletonShare.share1.vehicleIncrement].SetActive(false);
                    singletonShare.share1.setCoroutine("The site that you see has been finalized for the runway!");
                    singletonShare.share1.rccCam.SetActive(false);
                    singletonShare.share1.sitecamerPoint.SetActive(true);
                   

                }


            }

        
    }

    else if (col.CompareTag("truckDump"))
    {

            if (singletonShare.share1.activateDumpTrigger)
            {
                // matDumped acts as a latch: the increments are copied and the machine frozen only
                // on the first qualifying step.
                if(singletonShare.share1.matDumped == false)
                {
                    
                    singletonShare.share1.matDumped = true;
                    singletonShare.share1.fillIncre = truckfillIncre;
                    singletonShare.share1.dumpIncre = truckdumpIncre;

                
                    singletonShare.share1.currentMachine.GetComponent<RCC_CarControllerV3>().canControl=false;

                    // Parts 0 and 1 of the current machine stop rotating under MachineControl, so
                    // that machine needs at least two parts.
                    singletonShare.share1.currentMachine.GetComponent<MachineControl>().parts[0].rotMove = false;
                    singletonShare.share1.currentMachine.GetComponent<MachineControl>().parts[1].rotMove = false;
                }
            }

            //set tempHooked here
            if (singletonShare.share1.matDumped)
            {
                // This runs on every stay step while matDumped holds, even after
                // activateDumpTrigger drops, so fillDumped is called again and again during the
                // contact.
                singletonShare.share1.tempHooked = this.gameObject;
                singletonShare.share1.fillDumped();

            }

        }
    else if (col.CompareTag("claw"))
    {
        // Both the dig flag from MachineControl and a loaded claw are needed; a claw with no
        // children does nothing.
        if (singletonShare.share1.activateDigTrigger && col.gameObject.transform.childCount > 0)
        {
                            // Each child is reparented inside the loop, which shrinks childCount,
                            // so the loop runs from the last child down and every child is moved.
                            for (int i = col.gameObject.transform.childCount - 1; i >= 0; i--)
                            {
                                col.gameObject.transform.GetChild(i).transform.position = pipePos.position;
                                col.gameObject.transform.GetChild(i).transform.rotation = pipePos.rotation;
                                // Each carried object has its toolTrigger turned off before it is
                                // reparented under this point.
                                col.gameObject.transform.GetChild(i).gameObject.GetComponent<toolTrigger>().enabled = false;
                                col.gameObject.transform.GetChild(i).parent = this.gameObject.transform;
                            }

                                this.gameObject.GetComponent<AudioSource>().Play();
                                singletonShare.share1.handFul = false;
                                // With its collider disabled, the point gets no further trigger
                                // callbacks, so this completion happens once.
                                this.GetComponent<BoxCollider>().enabled = false;
                                this.GetComponent<MeshRenderer>().enabled = false;

                                //task complete
                                GameManager.Instance.TaskComplete();
                                singletonShare.share1.finPointCount++;
                                // A new finish point is set only while objectives remain.
                                if (GameManager.Instance.Objectives > 0)
                                {
                                    singletonShare.share1.setFinishPoint();
                                    
                                }
                        }
        }
    }

    void OnTriggerExit(Collider col)
    {

            if (col.CompareTag("taskPointObj"))
            {
                singletonShare.share1.inTaskPoint = false;
            }

    }
}
