/*
 * Holds scene-wide game state and UI references in one component, which Start publishes through
 * the static share1 field so trigger scripts such as taskPointSimple and toolTrigger can read and
 * set its flags. Start runs LevelSettings for GameManager.Instance.CurrentLevel, which picks the
 * playable machines, queues the level's task text and, on some levels, hides the finish points;
 * Start then hands input and the camera to machines[vehicleIncrement]. enterVehicle moves control
 * through indexesArray, freezing the old machine's Rigidbody and unfreezing the new one.
 * setCoroutine shows a message after one second and hides it six seconds later. The other public
 * methods react to dig, dump, hook, drill and handbrake events by switching shared flags and
 * machine parts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class singletonShare : MonoBehaviour
{

    // The singleton instance.
    public static singletonShare share1;
    /// <summary>
    /// machines and machineControls are indexed by the same machine number; a machineControls entry
    /// may be null, and every use checks for that first.
    /// </summary>
    public GameObject[] machines, machineControls;
    public int[] levelItemsIndex;
    public GameObject tempcraneBall;

    /// <summary>
    /// Machine numbers playable in the current level, set by LevelSettings; entry 0 is the starting
    /// machine and enterVehicle walks the list in order.
    /// </summary>
    public int[] indexesArray;
    public GameObject currentMachine;
    public GameObject carControls;
    public GameObject switchButton;
    public GameObject orbitTouch;
    public GameObject rccCam;
    public GameObject minimapObj;
    public GameObject sitecamerPoint;

    public GameObject gsfGameControl;

    public Button craneHookAct, handBrakeButton;
    public GameObject hook, craneChain, player;
    /// <summary>
    /// fullbreaked is true while the handbrake holds the current machine kinematic.
    /// </summary>
    public bool inVehicle, craneDestroyed, craneHooked, fullbreaked;
    /// <summary>
    /// counterIndex is the position in indexesArray of the driven machine; dumpIncre picks the
    /// otherObjects entry and fillIncre the dumpObjects/dumpObjectheight pair that fillDumped works
    /// on.
    /// </summary>
    public int counterIndex, dumpIncre, fillIncre;

    public bool activateDigTrigger, activateDumpTrigger, activateDrillTrigger, truckTrolleyCloseCheck,
         matDumped, handFul, dumpedSand, isMainDialogOn, taskPointDump, inTaskPoint;

    public GameObject tempHooked, hookLower;
    public int truckTrolleyCloseCount, vehicleIncrement;
    /// <summary>
    /// tempSprite keeps the unpressed handbrake sprite, restored on release and when changing
    /// vehicle.
    /// </summary>
    public Sprite pressedButton, tempSprite;
    public GameObject handBreak;
    public int dumpObjectCounter;
    public bool camSwitch;

    public GameObject[] dumpObjects;
    /// <summary>
    /// Target y for each dumpObjects entry at the same index.
    /// </summary>
    public float[] dumpObjectheight;

    public GameObject dialog;
    /// <summary>
    /// The dialog timer now running, either timedDialog or timedDialogOut, kept so setCoroutine can
    /// stop it.
    /// </summary>
    private IEnumerator coroutine;
    /// <summary>
    /// The level's task text, shown again on demand by displayMainTask.
    /// </summary>
    public string mainDialog;

    public GameObject[] finishPoints;
    /// <summary>
    /// finPointCount is the index of the finish point setFinishPoint reveals.
    /// </summary>
    public int finPointCount, rmakerCounter, roadrollerCounter1, roadrollerCounter2;
    public GameObject finCamera;
    public Material finSkybox;
    public GameObject lights;

    private singletonShare()
    { }

	void Start()
    {
        // The hook button starts disabled; craneHook disables it again after each release.
        craneHookAct.interactable = false;
        camSwitch = true;
        // share1 is only assigned here, so other scripts can use it only after this Start has run.
        share1 = this;

        // Reset to 0, then overwritten by LevelSettings with indexesArray[0]; for level 3 ({0, 3,
        // 6}) the start is machine 0, for level 8 ({7}) machine 7.
        vehicleIncrement = 0;
        orbitTouch.SetActive(false);

        // Must run before the lines below, because it chooses vehicleIncrement and activates that
        // machine.
        LevelSettings(GameManager.Instance.CurrentLevel);

        // Cached before any handbrake press, so it holds the unpressed sprite.
        tempSprite = handBreak.GetComponent<Image>().sprite;

        // The starting machine gets input, the camera and currentMachine together, as enterVehicle
        // does for later machines.
        currentMachine = machines[vehicleIncrement];
        machines[vehicleIncrement].GetComponent<MachineControl>().isControllable = true;
        rccCam.GetComponent<RCC_Camera>().SetPlayerCar(machines[vehicleIncrement]);
        machines[vehicleIncrement].GetComponent<RCC_CarControllerV3>().canControl = true;

        // The message queued by LevelSettings still appears, because its coroutine turns the
        // dialog back on after its one-second wait.
        dialog.SetActive(false);
    }

    /// <summary>
    /// For levelNo 1 to 17 sets indexesArray, levelItemsIndex and mainDialog and shows the text;
    /// some cases also show extra objects on machines[0], hide finish points or set dumpedSand. Any
    /// other number leaves the arrays as they were.
    /// </summary>
    public void LevelSettings(int levelNo)
    {
        switch (levelNo)
        {
            case 1:
                indexesArray = new int[1] { 4 };
                levelItemsIndex = new int[4] { 0, 1, 2, 5 };
                mainDialog = "Level 1:   Drive the crane towards the weights on the right side. The <color=#ffa500ff>hook</color> of the crane should be in the bubble above the weights, then press the hook button.";
                setCoroutine(mainDialog);
                // Only level 1 changes the game controller's win delay here, to 6 seconds.
                gsfGameControl.GetComponent<GSF_GameController>().GameWinDelay = 6f;
                getFinishPoints();
                break;
            case 2:
                indexesArray = new int[1] { 4 };
                levelItemsIndex = new int[5] { 0, 1, 2, 5, 8 };
                mainDialog = "Level 2:   Drive the crane and attach the wrecking ball with the hook. Then destroy the buildings indicated on the green icons.";
                setCoroutine(mainDialog);
                getFinishPoints();
                break;

            case 3:
                indexesArray = new int[3] { 0, 3, 6 };
                levelItemsIndex = new int[3] { 0, 2, 8 };
                mainDialog = "Level 3:   Your next task is to break the rocks on the runway site and load them onto the truck. So drive the vehicles to the site with the green indicator and use the drilling machine to break all the rocks.";
                setCoroutine(mainDialog);
                break;
            case 4:
                indexesArray = new int[1] { 2 };
                levelItemsIndex = new int[2] { 0, 8 };
                mainDialog = "Level 4:   Take the bulldozer to the runway site and clear way the debris and the rocks from the previous tasks.";
                setCoroutine(mainDialog);
                break;

            case 5:
                indexesArray = new int[2] { 0, 1 };
                levelItemsIndex = new int[2] { 0, 8 };
                mainDialog = "Level 5:   Now you have to dig and clear away the sand on the site. Drive the vehicles to the runway site.Note! While turning the excavator hand to dump, make sure it is over the truck trolley.";
                setCoroutine(mainDialog);
                break;

            case 6:
                indexesArray = new int[2] { 0, 3 };
                levelItemsIndex = new int[] { 8 };
                mainDialog = "Level 6:   The digging is done! Time to place the pipes to fix the water supply.Take the pipes to the site and install them into the pipeline areas indicated ";
                setCoroutine(mainDialog);
                // Shows machine 0's third extra object, the one dumpPipes unloads; dumpedSand
                // starts true so taskPointSimple's check can pass on the first drop.
                machines[0].GetComponent<MachineControl>().otherObjects[2].SetActive(true);
                getFinishPoints();
                dumpedSand = true;
                break;

            case 7:
                indexesArray = new int[1] { 0 };
                // Shows machine 0's second extra object for this level.
                machines[0].GetComponent<MachineControl>().otherObjects[1].SetActive(true);
                levelItemsIndex = new int[1] { 8 };
                mainDialog = "Level 7:   Your next task is too drive the truck to the site and fill the crushed rocks into the dug up areas.";
                setCoroutine(mainDialog);
                break;

            case 8:
                indexesArray = new int[1] { 7 };
                levelItemsIndex = new int[3] { 3, 4, 8 };
                mainDialog = "Level 8:   Take the tar paver and drive on the road layed with stone.";
                setCoroutine(mainDialog);
                break;

            case 9:
                indexesArray = new int[1] { 5 };
                levelItemsIndex = new int[3] { 3, 4, 8 };
                mainDialog = "Level 9:   Finally! Its time to paint the runway and complete it! Drive the road roller onto the carpeted road.";
                setCoroutine(mainDialog);
                break;

            case 10:
                indexesArray = new int[2] { 0, 1 };
                levelItemsIndex = new int[3] { 6, 7, 11 };
                mainDialog = "Level 10:   Greetings! Time to start working on the airport taxi area. First we will start off withsome digging at the site.";
                setCoroutine(mainDialog);
                break;

            case 11:
                indexesArray = new int[2] { 0, 3 };
                levelItemsIndex = new int[2] { 6, 11 };
                mainDialog = "Level 11:   Now you need to place the missing pipes. Follow the green marker on the minimap";
                setCoroutine(mainDialog);
                machines[0].GetComponent<MachineControl>().otherObjects[2].SetActive(true);
                getFinishPoints();
                dumpedSand = true;
                break;
            case 12:
                indexesArray = new int[1] { 0 };
                levelItemsIndex = new int[2] { 6, 11 };
                machines[0].GetComponent<MachineControl>().otherObjects[1].SetActive(true);
                mainDialog = "Level 12:   Take the truck and fill the dug up areas with the crushed stones.";
                setCoroutine(mainDialog);
                break;
            case 13:
                indexesArray = new int[1] { 6 };
                levelItemsIndex = new int[3] { 6, 9, 11 };
                mainDialog = "Level 13:   The hangar area requires new road and the old one needs to be replaced. Take the drill and destroy the road in the highlighted area.";
                setCoroutine(mainDialog);
                break;

            case 14:
                indexesArray = new int[1] { 2 };
                levelItemsIndex = new int[2] { 6, 9 };
                mainDialog = "Level 14:   Clear away the debris of the roads from the previous task.";
                setCoroutine(mainDialog);
                break;

            case 15:
                indexesArray = new int[2] { 7, 5 };
                levelItemsIndex = new int[2] { 6, 9 };
                mainDialog = "Level 15:   Take the <color=#00ff00ff>paver</color> to the taxi area and layer the <color=#00ff00ff>green highlighted area</color> with concrete. Switch machine and take the <color=#ff0000ff>road roller</color> to the <color=#ff0000ff>red highlighted area</color> to complete the hangar roads.";
                setCoroutine(mainDialog);
                break;

            case 16:
                indexesArray = new int[1] { 4 };
                levelItemsIndex = new int[2] { 6, 10 };
                // Every object tagged "fin" is hidden; level 17 then reveals the one at
                // finPointCount via setFinishPoint.
                getFinishPoints();
                mainDialog = "Level 16:   Follow on the minimap to locate the tunnel and set it in the green highlighted area.";
                setCoroutine(mainDialog);
                break;

            case 17:
                indexesArray = new int[1] { 0 };
                levelItemsIndex = new int[2] { 6, 10 };
                mainDialog = "Level 17:   Finally! Its time to place the lights on the runway and complete the runway!Drive the truck on the green areas and place the lights.";
                setCoroutine(mainDialog);
                getFinishPoints();
                setFinishPoint();
                break;

        }

        // Each listed machine is activated, but only the first becomes vehicleIncrement and gets
        // its control panel; for level 15 ({7, 5}) machines 7 and 5 appear and play starts on 7.
        for (int i = 0; i < indexesArray.Length; i++)
        {
            machines[indexesArray[i]].SetActive(true);
            if (i == 0)
            {
                vehicleIncrement = indexesArray[i];
                if (machineControls[indexesArray[i]] != null)
                {
                    machineControls[indexesArray[i]].SetActive(true);
                }
            }
        }

        for (int i = 0; i < levelItemsIndex.Length; i++)
        {
        }

    }

    void setSittingPrefab()
    {

    }

    void setVehiclePrefab()
    {

    }

    //To get into the next vehicle when the button is clicked
    public void enterVehicle()
    {
        // The machine being left loses input and becomes kinematic with interpolation off, so it
        // stays where it was parked.
        machines[vehicleIncrement].GetComponent<RCC_CarControllerV3>().canControl = false;
        machines[vehicleIncrement].GetComponent<MachineControl>().isControllable = false;
        machines[vehicleIncrement].GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.None;
        machines[vehicleIncrement].GetComponent<Rigidbody>().isKinematic = true;

        if (machineControls[vehicleIncrement] != null)
        {
            machineControls[vehicleIncrement].SetActive(false);
        }

        // Wraps around the list: with {0, 3, 6}, counterIndex goes 2 to 0, so machine 6 passes
        // control back to machine 0; a one-entry list re-enters the same machine.
        counterIndex++;
        if (counterIndex >= indexesArray.Length)
        {
            counterIndex = 0;
        }
        vehicleIncrement = indexesArray[counterIndex];

        if (machineControls[vehicleIncrement] != null)
        {
            machineControls[vehicleIncrement].SetActive(true);
        }

        // Machine number 6 is the only one without the handbrake button.
        if (vehicleIncrement == 6)
        {
            handBrakeButton.gameObject.SetActive(false);
        }
        else
        {
            handBrakeButton.gameObject.SetActive(true);
        }

        rccCam.GetComponent<RCC_Camera>().SetPlayerCar(machines[vehicleIncrement]);
        // Entering a vehicle always goes back to the TPS camera, so the next toggle turns to orbit.
        rccCam.GetComponent<RCC_Camera>().cameraMode = RCC_Camera.CameraMode.TPS;
        camSwitch = true;
        orbitTouch.SetActive(false);
        // A new vehicle starts with the unpressed handbrake sprite and the brake released.
        handBreak.GetComponent<Image>().sprite = tempSprite;
        fullbreaked = false;

        // The new machine is unfrozen in the reverse order of the freeze above, then given input.
        machines[vehicleIncrement].GetComponent<Rigidbody>().isKinematic = false;
        machines[vehicleIncrement].GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
        machines[vehicleIncrement].GetComponent<RCC_CarControllerV3>().canControl = true;
        machines[vehicleIncrement].GetComponent<MachineControl>().isControllable = true;

        currentMachine = machines[vehicleIncrement];

        // Dig and dump triggers are cleared so the new machine does not inherit the previous
        // machine's state.
        activateDumpTrigger = false;
        activateDigTrigger = false;

        if (!inVehicle)
        {
            inVehicle = true;
        }
        else { }

    }

    //To switch to orbit cam
    public void camSitch()
    {
        // camSwitch true means the TPS camera is active; each call flips to the other mode and
        // shows the orbit touch area only in ORBIT.
        if (camSwitch)
        {

            camSwitch = false;
            rccCam.GetComponent<RCC_Camera>().cameraMode = RCC_Camera.CameraMode.ORBIT;
            orbitTouch.SetActive(true);
        }

        else if (!camSwitch)
        {

            camSwitch = true;
            rccCam.GetComponent<RCC_Camera>().cameraMode = RCC_Camera.CameraMode.TPS;
            orbitTouch.SetActive(false);
        }
    }

    public void dumptriggerActivated()
    {
        // Acts once per dumpedSand: hides the current machine's first extra object, plays its
        // first mech part, shows machine 0's first extra object raised a step, then reports the
        // task and prints a final message when no objectives remain.
        if (dumpedSand)
        {
            dumpedSand = false;
            machines[vehicleIncrement].GetComponent<MachineControl>().otherObjects[0].SetActive(false);
            machines[vehicleIncrement].GetComponent<MachineControl>().mechParts[0].Play();
            // Each dump lifts the load 0.15 units, so three dumps stack it 0.45 above where it
            // began.
            machines[0].GetComponent<MachineControl>().otherObjects[0].transform.position += new Vector3(0, 0.15f, 0);
            machines[0].GetComponent<MachineControl>().otherObjects[0].SetActive(true);
            handFul = false;
            GameManager.Instance.TaskComplete();
            if (GameManager.Instance.Objectives == 0)
                setCoroutine("Great Work!");
        }
    }

    public void drillDestroy(bool drill)
    {
        // The same value sets the shared flag and the transCycle of part 3 on the current machine.
        activateDrillTrigger = drill;
        machines[vehicleIncrement].GetComponent<MachineControl>().parts[3].transCycle = drill;
    }

    public void craneDestroy()
    {
        if (craneDestroyed)
        {
            craneDestroyed = false;
        }
    }

    /// <summary>
    /// Toggles the hook; the release branch frees the body on the lower hook's HingeJoint, while
    /// the hooking branch only sets flags.
    /// </summary>
    public void craneHook()
    {
        if (craneHooked)
        {
            craneHooked = false;
            // The body's settings are changed while the joint still refers to it; once
            // connectedBody is set to null below it is no longer reachable here.
            hookLower.GetComponent<HingeJoint>().connectedBody.interpolation = RigidbodyInterpolation.None;
            // Non-kinematic so the released body falls under physics.
            hookLower.GetComponent<HingeJoint>().connectedBody.isKinematic = false;
            // The released body is set upright.
            hookLower.GetComponent<HingeJoint>().connectedBody.transform.rotation = Quaternion.identity;
            hookLower.GetComponent<HingeJoint>().connectedBody = null;
            handFul = false;
            craneHookAct.interactable = false;
            // taskPointDump and tempHooked mark that a released load is waiting at the task point,
            // which taskPointTrigger clears.
            taskPointDump = true;
            tempHooked.SetActive(true);

        }
        else if (!craneHooked)
        {
            craneHooked = true;
            taskPointDump = false;
        }
    }


    public void truckDumping()
    {
        if(matDumped)
        {
        }
    }

    public void dumpPipes()
    {
        Debug.Log("in dumppipes");
        // GetChild(0) is read again after each unparenting, so the first pair of lines drops the
        // first child and the second pair drops the child that moved into its place.
        machines[0].GetComponent<MachineControl>().otherObjects[2].transform.GetChild(0).GetComponent<Rigidbody>().isKinematic = false;
        machines[0].GetComponent<MachineControl>().otherObjects[2].transform.GetChild(0).transform.parent = null;
        machines[0].GetComponent<MachineControl>().otherObjects[2].transform.GetChild(0).GetComponent<Rigidbody>().isKinematic = false;
        machines[0].GetComponent<MachineControl>().otherObjects[2].transform.GetChild(0).transform.parent = null;
        matDumped = false;
    }

    public void fillDumped()
    {

        // Each call shrinks the current machine's extra object by 0.00004 per axis; from a scale
        // of 0.04 it takes 400 calls to pass 0.024, after which it is hidden.
        if (machines[vehicleIncrement].GetComponent<MachineControl>().otherObjects[dumpIncre].transform.localScale.x > 0.024f)
        {
            machines[vehicleIncrement].GetComponent<MachineControl>().otherObjects[dumpIncre].transform.localScale -= new Vector3(
                                    0.00004f, 0.00004f, 0.00004f);
        }
        else if (machines[vehicleIncrement].GetComponent<MachineControl>().otherObjects[dumpIncre].transform.localScale.x < 0.024f)
        {

            machines[vehicleIncrement].GetComponent<MachineControl>().otherObjects[dumpIncre].SetActive(false);
        }

        // Each call raises the fill object 0.03 units; from y 0 to a target of 0.9 that is 30
        // calls.
        if (dumpObjects[fillIncre].transform.position.y < dumpObjectheight[fillIncre])
        {
            dumpObjects[fillIncre].transform.position += new Vector3(0, 0.03f, 0);

        }
        else if (dumpObjects[fillIncre].transform.position.y >= dumpObjectheight[fillIncre])
        {
            // Once the fill object reaches its height, the hooked marker is hidden, the task is
            // reported and the machine's driving and the rotation of parts 0 and 1 are given back.
            tempHooked.SetActive(false);
            matDumped = false;
            GameManager.Instance.TaskComplete();
            currentMachine.GetComponent<RCC_CarControllerV3>().canControl = true;
            currentMachine.GetComponent<MachineControl>().parts[0].rotMove = true;
            currentMachine.GetComponent<MachineControl>().parts[1].rotMove = true;
        }
    }

    public void taskPointTrigger()
    {
        // Clears the task-point flags and destroys the object that craneHook left visible.
        taskPointDump = false;
        Destroy(tempHooked);
        inTaskPoint = false;
    }

    //BrakingStuff
    public void fullBreaking()
    {
        // Pressing saves the current sprite and freezes the machine; pressing again restores the
        // sprite and unfreezes it.
        if (!fullbreaked)
        {
            tempSprite = handBreak.GetComponent<Image>().sprite;
            fullbreaked = true;
            handBreak.GetComponent<Image>().sprite = pressedButton;
            machines[vehicleIncrement].GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.None;
            machines[vehicleIncrement].GetComponent<Rigidbody>().isKinematic = true;
        }
        else if (fullbreaked)
        {
            handBreak.GetComponent<Image>().sprite = tempSprite;
            fullbreaked = false;
            machines[vehicleIncrement].GetComponent<Rigidbody>().isKinematic = false;
            machines[vehicleIncrement].GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
        }
    }

    /// <summary>
    /// Public so UI events or other scripts can destroy an object through this component.
    /// </summary>
    public void destroyObject(GameObject obj)
    {
        Destroy(obj);
    }

    //Dialog msgs

    public void setCoroutine(string dialogString)
    {
        // The dialog is hidden first, so the new text stays out of view until timedDialog shows
        // it.
        if (dialog.activeInHierarchy)
        {
            dialog.SetActive(false);
        }
        dialog.GetComponentInChildren<Text>().text = dialogString;
        // The earlier message's timer is stopped, so it cannot hide this message early.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        coroutine = timedDialog();
        StartCoroutine(coroutine);
    }

    public IEnumerator timedDialog()
    {
        // After one second the dialog appears with its sound; coroutine is then replaced with the
        // hide timer, so a later setCoroutine stops whichever stage is running.
        yield return new WaitForSeconds(1);
        dialog.SetActive(true);
        dialog.GetComponent<AudioSource>().Play();
        coroutine = timedDialogOut();
        StartCoroutine(coroutine);
    }

    public IEnumerator timedDialogOut()
    {
        // Six seconds after showing, the dialog is hidden and isMainDialogOn cleared, which also
        // closes a task text opened by displayMainTask in the meantime.
        yield return new WaitForSeconds(6);
        dialog.SetActive(false);
        isMainDialogOn = false;
    }


    public void displayMainTask()
    {
        // The task text opens only when no dialog is visible; if a timed message is showing and
        // the task text is not, the call does nothing.
        if (!isMainDialogOn && !dialog.activeInHierarchy)
        {
            dialog.GetComponentInChildren<Text>().text = mainDialog;
            isMainDialogOn = true;
            dialog.SetActive(true);
        }
        else if (isMainDialogOn)
        {
            isMainDialogOn = false;
            dialog.SetActive(false);
        }
    }


    public void getFinishPoints()
    {
        // Unity's tag search finds only active objects, so the points must still be active here;
        // once hidden, a later call no longer finds them.
        finishPoints = GameObject.FindGameObjectsWithTag("fin");
        for (int i = 0; i < finishPoints.Length; i++)
        {
            finishPoints[i].SetActive(false);
        }
    }

    public void setFinishPoint()
    {
        Debug.Log("finish point: " + finPointCount);
        // Past the last finish point nothing is shown.
        if (finPointCount < finishPoints.Length)
            finishPoints[finPointCount].SetActive(true);
    }
}
