// Builds the game's play scene in code, in place of the Unity scene that is not here: blank
// placeholders for the objects that the scripts' fields and tags name, and no more.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every object is built through Make, and the stub GameObject constructor adds it to Host.objects,
/// which is the list that Find, the tag searches and the frame loop all read.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// A name's index is that machine's slot in share.machines and share.machineControls, and Build
    /// reaches machines by these numbers: truck 0, excavator 1, pipe claw 3, crane 4, drill 6.
    /// </summary>
    public static readonly string[] MachineNames = { "truck", "excavator", "bulldozer", "pipeclaw", "crane", "roller", "drill", "paver" };

    /// <summary>
    /// Returns the first object with that name in creation order, active or inactive, or null when
    /// none matches.
    /// </summary>
    public static GameObject Find(string name)
    {
        return Host.objects.Find(go => go.name == name);
    }

    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        // The parent is set after the object is created, and setting a parent keeps world
        // position, so a new child sits at the world origin wherever its parent is.
        go.transform.parent = parent == null ? null : parent.transform;
        return go;
    }

    // An object that others touch: it carries a collider.
    static GameObject Solid(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = Make(name, parent, tag);
        go.AddComponent<BoxCollider>();
        return go;
    }

    static GameObject Hidden(string name, GameObject parent = null)
    {
        GameObject go = Make(name, parent);
        // AddComponent does not wake the scripts of an inactive object; they get Awake when the
        // host first sends them a message after the object is shown.
        go.SetActive(false);
        return go;
    }

    // A part turned by its slider on the panel, on axis x unless told otherwise.
    static PartControl Part(GameObject go, GameObject panel, float min, float max, int axis = 0)
    {
        PartControl part = go.AddComponent<PartControl>();
        part.move = true;
        part.rotMove = true;
        part.axis = axis;
        // localEuler is the turn per step: 3 degrees about x for axis 0, and 3 degrees about y for
        // any other axis.
        part.localEuler = axis == 0 ? new Vector3(3f, 0, 0) : new Vector3(0, 3f, 0);
        part.minAngle = min;
        part.maxAngle = max;
        part.sliderUpMin = part.sliderUpMax = part.sliderDownMin = part.sliderDownMax = 360f;
        // The slider goes on the panel, not on the part, so every part made for one machine adds
        // its own slider to that machine's single hidden panel.
        part.control = panel.AddComponent<Slider>();
        part.control.value = 0.5f;
        return part;
    }

    // The dig window with the slider up, the dump window with the slider down, on raw 0..360 angles;
    // each takes in the step that a part may turn past its limit.
    static void Windows(PartControl part, float upMin, float upMax, float downMin, float downMax)
    {
        part.checkRot = true;
        part.sliderUpMin = upMin;
        part.sliderUpMax = upMax;
        part.sliderDownMin = downMin;
        part.sliderDownMax = downMax;
    }

    public static void Build(int level)
    {
        Host.Reset();
        // The object is active, so AddComponent runs Awake at once, and GameManager.Instance is
        // set before the level and the task count are filled in.
        GameManager gameManager = Make("gameManager").AddComponent<GameManager>();
        gameManager.CurrentLevel = level;
        // Two tasks to win: each TaskComplete takes one off, and reaching 0 calls LevelComplete.
        gameManager.Objectives = 2;

        // GameManager finds this controller by the GameController tag when it wins or fails the
        // level.
        GSF_GameController controller = Make("gameController", null, "GameController").AddComponent<GSF_GameController>();
        // With 2 seconds and a 0.1 s frame, the level-complete screen appears 20 frames after the
        // last task.
        controller.GameWinDelay = 2f;
        controller.LevelCompleteScreen = Hidden("levelComplete");
        controller.LevelFailedScreen = Hidden("levelFailed");

        singletonShare share = Make("gameplay").AddComponent<singletonShare>();
        share.gsfGameControl = controller.gameObject;
        share.indexesArray = new int[] { 0, 1 };
        share.levelItemsIndex = new int[] { 0 };
        share.rccCam = Make("rccCamera");
        share.rccCam.AddComponent<RCC_Camera>();
        share.orbitTouch = Make("orbitTouch");
        share.sitecamerPoint = Hidden("siteCamera");
        share.craneHookAct = Make("hookButton").AddComponent<Button>();
        share.handBrakeButton = Make("handbrakeButton").AddComponent<Button>();
        share.handBreak = Make("handbrake");
        share.handBreak.AddComponent<Image>().sprite = new Sprite { name = "handbrake" };
        share.pressedButton = new Sprite { name = "handbrakePressed" };
        share.dialog = Make("dialog");
        share.dialog.AddComponent<AudioSource>();
        // The text sits on a child of the dialog, where Program.Status reads it through
        // GetComponentInChildren.
        Make("dialogText", share.dialog).AddComponent<Text>();
        share.dumpObjects = new GameObject[] { Make("fill") };
        share.dumpObjectheight = new float[] { 0.3f };
        for (int i = 1; i <= 3; i++)
        {
            Make("fin" + i, null, "fin");
        }

        // Each of the eight machines gets the same kit: a collider, a Rigidbody, a car controller,
        // a MachineControl with an arm part (axis x, -40..40) and a swing part (axis y, -90..90),
        // and a dust effect.
        share.machines = new GameObject[8];
        share.machineControls = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            GameObject machine = Solid(MachineNames[i], null, "Vehicle");
            GameObject panel = Hidden(MachineNames[i] + "Controls");
            machine.AddComponent<Rigidbody>();
            machine.AddComponent<RCC_CarControllerV3>();
            MachineControl control = machine.AddComponent<MachineControl>();
            control.parts = new PartControl[] { Part(Make(MachineNames[i] + "Arm", machine), panel, -40f, 40f), Part(Make(MachineNames[i] + "Swing", machine), panel, -90f, 90f, 1) };
            control.otherObjects = new GameObject[0];
            control.mechParts = new ParticleSystem[] { Make(MachineNames[i] + "Dust", machine).AddComponent<ParticleSystem>() };
            // The machine is deactivated only after its components are added, so MachineControl's
            // Awake already ran inside AddComponent, before parts was assigned, while Start waits
            // until the machine is active during a frame.
            machine.SetActive(false);
            share.machines[i] = machine;
            share.machineControls[i] = panel;
        }

        // The truck: its trolley tips down (the dump window) and holds the load, the crushed rocks
        // and two pipes.
        MachineControl truck = share.machines[0].GetComponent<MachineControl>();
        GameObject trolley = truck.parts[0].gameObject;
        trolley.name = "trolley";
        trolley.tag = "truckDump";
        trolley.AddComponent<BoxCollider>();
        trolley.AddComponent<dumpMaterial>();
        // The tip range -60..0 wraps to 300..360 on the 0..360 angles, so the dump window 300..345
        // falls inside it.
        truck.parts[0].minAngle = -60f;
        truck.parts[0].maxAngle = 0f;
        Windows(truck.parts[0], 360f, 360f, 300f, 345f);
        GameObject pipes = Hidden("truckPipes", trolley);
        for (int i = 1; i <= 2; i++)
        {
            Make("truckPipe" + i, pipes).AddComponent<Rigidbody>().isKinematic = true;
        }
        // otherObjects[0] must be the load, because GSF_GameController.extracttriggerActivated
        // shows otherObjects[0] of the current machine when a dig point is taken.
        truck.otherObjects = new GameObject[] { Hidden("truckLoad", trolley), Hidden("truckRocks", trolley), pipes };

        // The excavator: its bucket digs with the slider up and dumps with it down.
        MachineControl excavator = share.machines[1].GetComponent<MachineControl>();
        excavator.parts[0].gameObject.name = "bucket";
        // The dump window 315..340 is -45..-20 wrapped to 0..360.
        Windows(excavator.parts[0], 20f, 45f, 315f, 340f);
        Solid("hand", excavator.parts[0].gameObject, "handCol");
        excavator.otherObjects = new GameObject[] { Hidden("bucketLoad", excavator.parts[0].gameObject) };

        // The pipe claw holds a pipe; the dig window lets it go at the claw point.
        MachineControl claw = share.machines[3].GetComponent<MachineControl>();
        Windows(claw.parts[0], 20f, 45f, 360f, 360f);
        GameObject clawHead = Solid("clawHead", claw.parts[0].gameObject, "claw");
        Make("clawPipe", clawHead).AddComponent<toolTrigger>().triggerType = toolTrigger.vehicleTrigger.Claw;

        // The crane: the hook with its joint, and a wrecking ball.
        share.hook = Solid("hook", share.machines[4]);
        share.hookLower = Make("hookLower", share.hook);
        // craneHookTrigger hangs a weight by setting connectedBody on this HingeJoint, so
        // hookLower needs one.
        share.hookLower.AddComponent<HingeJoint>();
        Solid("ball", share.machines[4], "craneBall");

        // The drill: its bit, part 3, cycles while drilling.
        MachineControl drill = share.machines[6].GetComponent<MachineControl>();
        PartControl bit = Solid("bit", share.machines[6], "drill").AddComponent<PartControl>();
        bit.maxTrans = 10f;
        // Four parts replace the two: arm and swing keep indexes 0 and 1, the boom adds a third
        // slider to the drill's panel, and the bit gets no slider, so its control stays null.
        drill.parts = new PartControl[] { drill.parts[0], drill.parts[1], Part(Make("drillBoom", share.machines[6]), share.machineControls[6], -40f, 40f), bit };

        Solid("digPoint").AddComponent<toolTrigger>().triggerType = toolTrigger.vehicleTrigger.Dig;
        TaskPointCheck fillPoint = Solid("fillPoint").AddComponent<TaskPointCheck>();
        fillPoint.truckdumpIncre = 1;
        GameObject tunnel = Make("tunnel");
        // Two weights, each with a child bubble whose craneHookTrigger hangs that same weight's
        // Rigidbody, and a task point whose pipePos is the shared tunnel.
        for (int i = 1; i <= 2; i++)
        {
            GameObject weight = Solid("weight" + i, null, "taskPointObj");
            Solid("bubble" + i, weight).AddComponent<craneHookTrigger>().weight = weight.AddComponent<Rigidbody>();
            Solid("taskPoint" + i).AddComponent<TaskPointCheck>().pipePos = tunnel.transform;
        }
        GameObject clawPoint = Solid("clawPoint");
        clawPoint.AddComponent<MeshRenderer>();
        clawPoint.AddComponent<AudioSource>();
        clawPoint.AddComponent<TaskPointCheck>().pipePos = Make("pipePos").transform;
        clawPoint.GetComponent<TaskPointCheck>().pipePos.position = new Vector3(0, -1f, 0);
        Solid("pipeDropPoint").AddComponent<taskPointSimple>();
        Solid("building").AddComponent<craneballTrigger>();
        Solid("ditch").AddComponent<ditchFall>();

        ObjectManager objects = Make("objectManager").AddComponent<ObjectManager>();
        objects.text = Hidden("objectText").AddComponent<Text>();
        objects.Levels = new baseObjects[17];
        GameObject prefabs = Hidden("prefabs");
        // Seventeen entries, with entry i holding levelObject(i+1); all of them sit under the
        // hidden prefabs object, so none is active in the scene.
        for (int i = 0; i < 17; i++)
        {
            objects.Levels[i] = new baseObjects { LevelObject = Make("levelObject" + (i + 1), prefabs) };
        }
        Make("spawn1", null, "InstantiableTransform").transform.position = new Vector3(10f, 0, 0);
        Make("spawn2", null, "InstantiableTransform").transform.position = new Vector3(20f, 0, 0);

        // The robot and the excavator that MyGameManager swaps, with the transition between them.
        MyGameManager swap = Make("myGameManager").AddComponent<MyGameManager>();
        swap.robotCamera = Hidden("robotCamera");
        // No target is set, so FollowCamera leaves this camera where it is.
        swap.robotCamera.AddComponent<FollowCamera>();
        swap.RccCamera = share.rccCam;
        swap.AnimObject = Hidden("transition");
        swap.RobotObject = Hidden("robot");
        swap.RobotObject.transform.position = new Vector3(-5f, 0, 0);
        swap.ExcavatorObject = Make("robotExcavator");
        swap.ExcavatorObject.transform.position = new Vector3(5f, 0, 0);
        swap.Canvas = new MyGameManager.CanvasData[2];
        swap.Canvas[0] = new MyGameManager.CanvasData { canvas = Make("robotCanvas").AddComponent<CanvasGroup>() };
        swap.Canvas[1] = new MyGameManager.CanvasData { canvas = Make("excavatorCanvas").AddComponent<CanvasGroup>() };
        Make("hud").AddComponent<bl_HudManager>();

        GameObject flyer = Solid("flyer");
        flyer.AddComponent<FlyingController>();
        flyer.AddComponent<PlayerInteraction>().WaterPanel = Make("waterPanel");
        Solid("ring", null, "Ring").AddComponent<bl_Hud>().marker = Make("ringMarker");
        Solid("water", null, "Water");
        Make("up", null, "UpBut").AddComponent<UIScript>();
        Make("down", null, "DownBut").AddComponent<UIScript>();
        Make("notifications").AddComponent<NotificationScript>().Notifications = new string[] { "The site is waiting for you!", "New machines are ready to drive." };
    }
}
