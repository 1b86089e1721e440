/*
 * Drives the game scene through the Host clock and GameScene lookups. Each test builds a level
 * with Play, acts on the shared singletonShare and other components, fakes collider contact with
 * Touch and Leave, and advances time with Host.Run. It then asserts on active flags, transforms
 * and dialog text, and timed behaviour is checked by asserting just before and just after a
 * moment. Tests share static state such as singletonShare.share1, GameManager.Instance and
 * LocalNotification.scheduled, and the assembly attribute turns off parallel runs so they never
 * overlap. The last two tests write raw deflate output with CopyEncoder and read it back through
 * DeflateStream.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using Unity.IO.Compression;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the game does, played on the scene of example/, then the rules they rest on.
public class JobTests
{
    /// <summary>
    /// Builds the level, then advances one frame time so assertions see the scene after a first
    /// frame rather than straight after building. The returned share is the static share1, so
    /// calling Play again in the same test yields the share of the new build.
    /// </summary>
    static singletonShare Play(int level)
    {
        GameScene.Build(level);
        Host.Run(Host.FrameTime);
        return singletonShare.share1;
    }

    static GameObject Find(string name)
    {
        return GameScene.Find(name);
    }

    /// <summary>
    /// Both names must resolve to objects carrying a Collider, or the GetComponent call on a null
    /// Find result throws.
    /// </summary>
    static void Touch(string a, string b)
    {
        Host.Touch(Find(a).GetComponent<Collider>(), Find(b).GetComponent<Collider>());
    }

    static void Leave(string a, string b)
    {
        Host.Leave(Find(a).GetComponent<Collider>(), Find(b).GetComponent<Collider>());
    }

    /// <summary>
    /// The control value is left set after return, so later Host.Run calls keep running with it
    /// until another Slide changes it; the part is returned so the caller can read its transform.
    /// </summary>
    static PartControl Slide(string machine, int part, float value, float seconds)
    {
        PartControl p = Find(machine).GetComponent<MachineControl>().parts[part];
        p.control.value = value;
        Host.Run(seconds);
        return p;
    }

    static string DialogText(singletonShare share)
    {
        return share.dialog.GetComponentInChildren<Text>().text;
    }

    [Fact]
    public void LevelStartDrivesTheFirstMachineAndTimesItsDialog()
    {
        // Timing trace: after Play the clock is one frame in, then 0.8 s has the dialog still
        // hidden, 1.1 s has it shown with its audio, 6.9 s still shown and 7.2 s hidden.
        singletonShare share = Play(15);
        GameObject paver = Find("paver");
        Assert.True(paver.activeSelf && Find("roller").activeSelf && !Find("truck").activeSelf);
        Assert.Same(paver, share.currentMachine);
        Assert.True(Find("paverControls").activeSelf && !Find("rollerControls").activeSelf);
        Assert.Same(paver.transform, Find("rccCamera").GetComponent<RCC_Camera>().playerCar);
        Assert.True(paver.GetComponent<RCC_CarControllerV3>().canControl && paver.GetComponent<MachineControl>().isControllable);
        Host.Run(0.8f);
        Assert.False(share.dialog.activeSelf);
        Host.Run(0.3f);
        Assert.True(share.dialog.activeSelf && share.dialog.GetComponent<AudioSource>().isPlaying);
        Assert.StartsWith("Level 15:", DialogText(share));
        Host.Run(5.8f);
        Assert.True(share.dialog.activeSelf);
        Host.Run(0.3f);
        Assert.False(share.dialog.activeSelf);
    }

    [Fact]
    public void LevelSettingsLoadTheTruckAndHideTheFinishPoints()
    {
        // Each Play rebuilds the scene, so the three level checks below do not see each other's
        // objects.
        Play(6);
        Assert.True(Find("truckPipes").activeSelf && !Find("truckRocks").activeSelf);
        Assert.False(Find("fin1").activeSelf || Find("fin2").activeSelf);
        Play(12);
        Assert.True(Find("truckRocks").activeSelf && !Find("truckPipes").activeSelf);
        Assert.True(Find("fin1").activeSelf);
        Play(17);
        Assert.True(Find("fin1").activeSelf && !Find("fin2").activeSelf && !Find("fin3").activeSelf);
        singletonShare share = Play(18);
        Assert.Equal(new int[] { 0, 1 }, share.indexesArray);
        Assert.True(Find("truck").activeSelf && Find("excavator").activeSelf);
    }

    [Fact]
    public void SwitchMachineWrapsRoundAndHidesTheHandbrakeForTheDrillOnly()
    {
        // The dig and dump flags, the orbit camera and the pressed handbrake are set first, so the
        // switch that follows can be seen resetting all of them on the new machine.
        singletonShare share = Play(3);
        share.activateDigTrigger = share.activateDumpTrigger = true;
        share.camSitch();
        share.fullBreaking();
        share.enterVehicle();
        Assert.Same(Find("pipeclaw"), share.currentMachine);
        // The truck left behind is expected frozen and without control, while the next machine in
        // level 3, the pipe claw, takes over controls, camera mode and handbrake sprite.
        Assert.True(Find("truck").GetComponent<Rigidbody>().isKinematic);
        Assert.False(Find("truck").GetComponent<RCC_CarControllerV3>().canControl || Find("truck").GetComponent<MachineControl>().isControllable);
        Assert.True(Find("pipeclaw").GetComponent<RCC_CarControllerV3>().canControl && !Find("truckControls").activeSelf && Find("pipeclawControls").activeSelf);
        Assert.Equal(RCC_Camera.CameraMode.TPS, Find("rccCamera").GetComponent<RCC_Camera>().cameraMode);
        Assert.Equal("handbrake", Find("handbrake").GetComponent<Image>().sprite.name);
        Assert.False(share.activateDigTrigger || share.activateDumpTrigger);
        Assert.True(share.handBrakeButton.gameObject.activeSelf);
        // Level 3 cycles truck, pipe claw, drill and back to truck; only the drill hides the
        // handbrake button.
        share.enterVehicle();
        Assert.Same(Find("drill"), share.currentMachine);
        Assert.False(share.handBrakeButton.gameObject.activeSelf);
        share.enterVehicle();
        Assert.Same(Find("truck"), share.currentMachine);
        Assert.True(share.handBrakeButton.gameObject.activeSelf);
    }

    [Fact]
    public void CameraTurnsBetweenTpsAndOrbit()
    {
        singletonShare share = Play(4);
        share.camSitch();
        Assert.Equal(RCC_Camera.CameraMode.ORBIT, Find("rccCamera").GetComponent<RCC_Camera>().cameraMode);
        Assert.True(share.orbitTouch.activeSelf);
        share.camSitch();
        Assert.Equal(RCC_Camera.CameraMode.TPS, Find("rccCamera").GetComponent<RCC_Camera>().cameraMode);
        Assert.False(share.orbitTouch.activeSelf);
    }

    [Fact]
    public void HandbrakeStopsTheMachineAndTheNextPressRestoresTheSprite()
    {
        singletonShare share = Play(4);
        share.fullBreaking();
        Assert.Equal("handbrakePressed", Find("handbrake").GetComponent<Image>().sprite.name);
        Assert.True(Find("bulldozer").GetComponent<Rigidbody>().isKinematic);
        share.fullBreaking();
        Assert.Equal("handbrake", Find("handbrake").GetComponent<Image>().sprite.name);
        Assert.False(Find("bulldozer").GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void MainTaskOpensAndClosesButNotOverATimedMessage()
    {
        singletonShare share = Play(9);
        // The first press shows mainDialog and the second hides it again.
        share.displayMainTask();
        Assert.True(share.dialog.activeSelf);
        Assert.Equal(share.mainDialog, DialogText(share));
        share.displayMainTask();
        Assert.False(share.dialog.activeSelf);
        // With a timed message showing, pressing for the main task is expected to leave that
        // message and isMainDialogOn untouched.
        share.setCoroutine("Great Work!");
        Host.Run(1.1f);
        share.displayMainTask();
        Assert.False(share.isMainDialogOn);
        Assert.Equal("Great Work!", DialogText(share));
    }

    [Fact]
    public void MachineArmsMoveWithinTheirLimitsAndOpenTheDigAndDumpWindows()
    {
        // enterVehicle moves control to the excavator in level 5, and part 0 of its MachineControl
        // is the bucket driven below.
        singletonShare share = Play(5);
        share.enterVehicle();
        PartControl bucket = Slide("excavator", 0, 0.5f, 0.5f);
        // A control value of 0.5 is expected to leave the bucket still at 0 degrees.
        Assert.Equal(0f, bucket.transform.localEulerAngles.x);
        Slide("excavator", 0, 1f, 0.5f);
        Assert.False(share.activateDigTrigger);
        // After 0.5 s at full value the dig window is still shut; 2 more seconds bring the bucket
        // to 42 degrees and open it.
        Slide("excavator", 0, 1f, 2f);
        Assert.Equal(42f, bucket.transform.localEulerAngles.x, 3);
        Assert.True(share.activateDigTrigger);
        Slide("excavator", 0, 0f, 3f);
        // 318 degrees is -42 as Unity reports local Euler angles in the 0 to 360 range, so the
        // bucket stops at the same limit on both sides.
        Assert.Equal(318f, bucket.transform.localEulerAngles.x, 3);
        Assert.True(share.activateDumpTrigger);
        // A 0.1 s nudge off the lower limit closes nothing and 0.1 s back reopens dump, but after
        // a full second up, 0.1 s down no longer reaches the dump window.
        Slide("excavator", 0, 1f, 0.1f);
        Assert.False(share.activateDigTrigger);
        Slide("excavator", 0, 0f, 0.1f);
        Assert.True(share.activateDumpTrigger);
        Slide("excavator", 0, 1f, 1f);
        Slide("excavator", 0, 0f, 0.1f);
        Assert.False(share.activateDumpTrigger);
    }

    [Fact]
    public void DrillCyclesItsBitUntilStopped()
    {
        // The bit is sampled 0.1 s apart after starting, so a changed y shows it moving, and after
        // stopping 0.2 s passes with y unchanged.
        singletonShare share = Play(13);
        Transform bit = Find("bit").transform;
        share.drillDestroy(true);
        Host.Run(0.1f);
        float y = bit.localPosition.y;
        Host.Run(0.1f);
        Assert.True(share.activateDrillTrigger);
        Assert.NotEqual(y, bit.localPosition.y);
        share.drillDestroy(false);
        y = bit.localPosition.y;
        Host.Run(0.2f);
        Assert.Equal(y, bit.localPosition.y);
    }

    /// <summary>
    /// Touching the dig point alone must not load the bucket; only raising the bucket for 1 s
    /// afterwards does, which the callers assert.
    /// </summary>
    static singletonShare DigOneLoad()
    {
        singletonShare share = Play(5);
        share.enterVehicle();
        Touch("hand", "digPoint");
        Host.Run(0.2f);
        Assert.False(share.handFul);
        Slide("excavator", 0, 1f, 1f);
        return share;
    }

    [Fact]
    public void DigTakesOneLoadWithTheDigWindowOpen()
    {
        singletonShare share = DigOneLoad();
        Assert.True(share.handFul && share.dumpedSand);
        Assert.True(Find("bucketLoad").activeSelf);
        Assert.True(Find("objectText").activeSelf);
        Assert.Equal("Ice Picked", Find("objectText").GetComponent<Text>().text);
        // The "Ice Picked" label is expected gone after 3 more seconds.
        Host.Run(3f);
        Assert.False(Find("objectText").activeSelf);
    }

    [Fact]
    public void DumpIntoTheTruckRaisesItsLoadAndCompletesATask()
    {
        singletonShare share = DigOneLoad();
        Leave("hand", "digPoint");
        Slide("excavator", 0, 0f, 3f);
        // Objectives is forced to 1 so the dump completes the last task and the count reaches 0.
        GameManager.Instance.Objectives = 1;
        Touch("hand", "trolley");
        Host.Run(0.2f);
        Assert.False(Find("bucketLoad").activeSelf || share.handFul);
        Assert.True(Find("excavatorDust").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(Find("truckLoad").activeSelf);
        // The truck load is expected to appear already raised to a world height of 0.15.
        Assert.Equal(0.15f, Find("truckLoad").transform.position.y, 3);
        Assert.Equal(0, GameManager.Instance.Objectives);
        Assert.Equal("Great Work!", DialogText(share));
    }

    [Fact]
    public void TruckFillHoldsTheTruckUntilTheFillReachesItsHeight()
    {
        // Part 0 of the truck is driven to 0 for 1 s before the trolley touches the fill point.
        singletonShare share = Play(7);
        GameObject truck = Find("truck");
        Slide("truck", 0, 0f, 1f);
        Touch("trolley", "fillPoint");
        Host.Run(0.3f);
        // During the fill the truck loses control and part 0 stops rotating, while the rocks
        // shrink below full scale.
        Assert.False(truck.GetComponent<RCC_CarControllerV3>().canControl || truck.GetComponent<MachineControl>().parts[0].rotMove);
        Assert.True(Find("truckRocks").transform.localScale.x < 1f);
        Host.Run(2f);
        // After 2 more seconds the fill is expected between 0.3 and 0.33 high, with the fill point
        // hidden and control and part 1 rotation back.
        Assert.InRange(Find("fill").transform.position.y, 0.3f, 0.33f);
        Assert.Equal(1, GameManager.Instance.Objectives);
        Assert.False(Find("fillPoint").activeSelf);
        Assert.True(truck.GetComponent<RCC_CarControllerV3>().canControl && truck.GetComponent<MachineControl>().parts[1].rotMove);
    }

    /// <summary>
    /// Runs one full hook cycle for weight n: hook enters bubble n, which enables the button, first
    /// press picks up, the weight touches task point n, second press releases.
    /// </summary>
    static void CarryWeight(singletonShare share, int n)
    {
        Touch("hook", "bubble" + n);
        Host.Run(0.1f);
        Assert.True(share.craneHookAct.interactable);
        share.craneHook();
        Host.Run(0.1f);
        Touch("weight" + n, "taskPoint" + n);
        share.craneHook();
        Host.Run(0.1f);
    }

    [Fact]
    public void CraneHooksAWeightAndDeliversItToTheTaskPoint()
    {
        singletonShare share = Play(1);
        Touch("hook", "bubble1");
        Host.Run(0.1f);
        share.craneHook();
        Host.Run(0.1f);
        Rigidbody weight = Find("weight1").GetComponent<Rigidbody>();
        Assert.Same(weight, share.hookLower.GetComponent<HingeJoint>().connectedBody);
        Assert.True(weight.isKinematic && share.handFul && !Find("bubble1").activeSelf);
        // The second press releases the weight, clears the hinge link and removes bubble1, with
        // one objective left and a partial-progress message.
        Touch("weight1", "taskPoint1");
        share.craneHook();
        Host.Run(0.1f);
        Assert.False(weight.isKinematic);
        Assert.Null(share.hookLower.GetComponent<HingeJoint>().connectedBody);
        Assert.Null(Find("bubble1"));
        Assert.False(Find("taskPoint1").activeSelf || share.craneHookAct.interactable);
        Assert.Equal(1, GameManager.Instance.Objectives);
        Assert.StartsWith("Great! Complete it", DialogText(share));
        CarryWeight(share, 2);
        Assert.Equal(0, GameManager.Instance.Objectives);
        // After the last delivery the crane is frozen and the site camera replaces the RCC camera.
        Assert.True(Find("crane").GetComponent<Rigidbody>().isKinematic && Find("siteCamera").activeSelf && !share.rccCam.activeSelf);
        // The helper ended 0.1 s after the last press, so the level-complete screen is hidden at
        // 5.6 s and shown by 6.2 s.
        Host.Run(5.5f);
        Assert.False(Find("levelComplete").activeSelf);
        Host.Run(0.6f);
        Assert.True(Find("levelComplete").activeSelf);
    }

    [Fact]
    public void HookButtonFollowsTheHookInTheBubbleAndLevel16SetsTheTunnel()
    {
        singletonShare share = Play(16);
        Touch("hook", "bubble1");
        Host.Run(0.1f);
        // Leaving the bubble must disable the hook button again.
        Leave("hook", "bubble1");
        Assert.False(share.craneHookAct.interactable);
        CarryWeight(share, 1);
        Assert.Equal("Great! The tunnel is set!", DialogText(share));
        Assert.False(Find("tunnel").activeSelf);
    }

    [Fact]
    public void ClawSetsItsPipeAtThePointAndShowsTheNextFinishPoint()
    {
        // In level 6 enterVehicle selects the pipe claw, and touching the claw point sets the
        // objective count to 2.
        singletonShare share = Play(6);
        share.enterVehicle();
        Touch("clawHead", "clawPoint");
        Host.Run(0.1f);
        Assert.Equal(2, GameManager.Instance.Objectives);
        // Two extra toolTrigger objects are parented to the claw head so the assertions can show
        // that every one there is set, not just clawPipe.
        foreach (string name in new string[] { "clawPipe2", "clawPipe3" })
        {
            new GameObject(name).AddComponent<toolTrigger>().transform.parent = Find("clawHead").transform;
        }
        // Each pipe is expected reparented to the claw point at a world height of -1 with its
        // toolTrigger disabled, one objective used and fin2 shown in place of fin1.
        Slide("pipeclaw", 0, 1f, 1f);
        foreach (string name in new string[] { "clawPipe", "clawPipe2", "clawPipe3" })
        {
            Transform pipe = Find(name).transform;
            Assert.Same(Find("clawPoint").transform, pipe.parent);
            Assert.Equal(-1f, pipe.position.y, 3);
            Assert.False(pipe.GetComponent<toolTrigger>().enabled);
        }
        Assert.True(Find("clawPoint").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, GameManager.Instance.Objectives);
        Assert.True(Find("fin2").activeSelf && !Find("fin1").activeSelf);
    }

    [Fact]
    public void PipeDropLetsTwoPipesFallAtTheSimplePoint()
    {
        // Here the trolley touches the drop point before the truck part moves to 0, the reverse of
        // the fill test.
        Play(11);
        Touch("trolley", "pipeDropPoint");
        // Both pipes are expected detached from any parent and handed to physics.
        Slide("truck", 0, 0f, 1f);
        foreach (string name in new string[] { "truckPipe1", "truckPipe2" })
        {
            Assert.Null(Find(name).transform.parent);
            Assert.False(Find(name).GetComponent<Rigidbody>().isKinematic);
        }
        Assert.False(Find("pipeDropPoint").activeSelf);
        Assert.True(Find("fin1").activeSelf);
    }

    [Fact]
    public void BallTouchIsRememberedUntilLeftAndDestroyObjectRemovesIt()
    {
        // The touched building is remembered in tempcraneBall until the ball leaves it, and
        // destroyObject removes it so Find returns null.
        singletonShare share = Play(2);
        Touch("ball", "building");
        Assert.Same(Find("building"), share.tempcraneBall);
        Leave("ball", "building");
        Assert.Null(share.tempcraneBall);
        share.destroyObject(Find("building"));
        Assert.Null(Find("building"));
    }

    [Fact]
    public void DitchLosesTheLevel()
    {
        Play(4);
        Touch("bulldozer", "ditch");
        Assert.True(Find("levelFailed").activeSelf);
        Assert.False(Find("levelComplete").activeSelf);
    }

    [Fact]
    public void LastTaskShowsTheLevelCompleteScreenAfterTheDelay()
    {
        Play(4);
        // One call of two leaves the screen hidden for 3 s; after the second it stays hidden at
        // 1.8 s and is shown by 2.1 s.
        GameManager.Instance.TaskComplete();
        Host.Run(3f);
        Assert.False(Find("levelComplete").activeSelf);
        GameManager.Instance.TaskComplete();
        Host.Run(1.8f);
        Assert.False(Find("levelComplete").activeSelf);
        Host.Run(0.3f);
        Assert.True(Find("levelComplete").activeSelf);
    }

    [Fact]
    public void RobotAndExcavatorSwapThroughTheTransition()
    {
        // Level 5 has both the robot and the robot excavator used in the swap.
        Play(5);
        MyGameManager swap = Find("myGameManager").GetComponent<MyGameManager>();
        swap.SwitchControls("toRobot");
        Assert.Equal(1f, Find("robotCanvas").GetComponent<CanvasGroup>().alpha);
        Assert.False(Find("excavatorCanvas").GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.True(Find("robotCamera").activeSelf && !Find("rccCamera").activeSelf && !Find("robotExcavator").activeSelf);
        Assert.Same(Find("robotCamera").transform, Find("hud").GetComponent<bl_HudManager>().LocalPlayer);
        // The transition is expected at x 5 straight away; it is still active at 1.3 s and gone at
        // 1.6 s, when the robot and its camera stand at x 5 too.
        Assert.Equal(5f, Find("transition").transform.position.x);
        Host.Run(1.3f);
        Assert.True(Find("transition").activeSelf);
        Host.Run(0.3f);
        Assert.False(Find("transition").activeSelf);
        Assert.True(Find("robot").activeSelf);
        Assert.Equal(5f, Find("robot").transform.position.x);
        Assert.Equal(5f, Find("robotCamera").transform.position.x);
        // Moving the robot to -3 before swapping back shows the excavator reappearing where the
        // robot stood, as the RCC camera's target.
        Find("robot").transform.position = new Vector3(-3f, 0, 0);
        swap.SwitchControls("toExcavator");
        Assert.Equal(1f, Find("excavatorCanvas").GetComponent<CanvasGroup>().alpha);
        Assert.True(Find("rccCamera").activeSelf && !Find("robotCamera").activeSelf && !Find("robot").activeSelf);
        Host.Run(1.6f);
        Assert.Equal(-3f, Find("robotExcavator").transform.position.x);
        Assert.Same(Find("robotExcavator").transform, Find("rccCamera").GetComponent<RCC_Camera>().playerCar);
    }

    [Fact]
    public void LevelObjectsSpawnAndDropsCompleteAtTheLevelsCount()
    {
        // The first child of spawn2 is expected named for level 3 and placed at x 20.
        Play(3);
        Transform spawn = Find("spawn2").transform;
        Assert.Equal("levelObject3", spawn.GetChild(0).gameObject.name);
        Assert.Equal(20f, spawn.GetChild(0).position.x);
        ObjectManager objects = Find("objectManager").GetComponent<ObjectManager>();
        // CurrentLevel is set directly rather than rebuilding the scene; each of the three counter
        // and level settings is expected to leave Objectives at 1.
        objects.dropCounter = 5;
        objects.digDoneCounter = 4;
        objects.ObjectDropped();
        Assert.Equal(1, GameManager.Instance.Objectives);
        GameManager.Instance.CurrentLevel = 4;
        objects.dropCounter = 3;
        objects.ObjectDropped();
        Assert.Equal(1, GameManager.Instance.Objectives);
        GameManager.Instance.CurrentLevel = 7;
        objects.dropCounter = 9;
        objects.ObjectDropped();
        Assert.Equal(1, GameManager.Instance.Objectives);
        // The "drop" label is expected to read "Ice Dropped", still shown at 2.9 s and hidden by
        // 3.1 s.
        objects.DisplayText("drop");
        Assert.Equal("Ice Dropped", objects.text.text);
        Host.Run(2.9f);
        Assert.True(objects.text.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.False(objects.text.gameObject.activeSelf);
    }

    [Fact]
    public void RingsAreTakenAndWaterShowsItsPanelWhileInside()
    {
        // Touching the ring removes it, hides its marker and sets Objectives to 1; the water panel
        // shows only between Touch and Leave.
        Play(2);
        Touch("flyer", "ring");
        Assert.Null(Find("ring"));
        Assert.False(Find("ringMarker").activeSelf);
        Assert.Equal(1, GameManager.Instance.Objectives);
        Touch("flyer", "water");
        Assert.True(Find("waterPanel").activeSelf);
        Leave("flyer", "water");
        Assert.False(Find("waterPanel").activeSelf);
    }

    [Fact]
    public void FlyerMovesEveryFrameWhileAButtonIsHeld()
    {
        // Pointer handlers are called with null event data, as the buttons are pressed directly.
        Play(2);
        Transform flyer = Find("flyer").transform;
        // Trace: 1 s up gives y 1, 0.3 s down gives 0.7, and 0.3 s with no button held leaves 0.7,
        // so the flyer moves one unit per second either way.
        Find("up").GetComponent<UIScript>().OnPointerDown(null);
        Host.Run(1f);
        Assert.Equal(1f, flyer.position.y, 3);
        Find("up").GetComponent<UIScript>().OnPointerUp(null);
        Find("down").GetComponent<UIScript>().OnPointerDown(null);
        Host.Run(0.3f);
        Assert.Equal(0.7f, flyer.position.y, 3);
        Find("down").GetComponent<UIScript>().OnPointerUp(null);
        Host.Run(0.3f);
        Assert.Equal(0.7f, flyer.position.y, 3);
    }

    [Fact]
    public void DailyReminderIsCancelledAndScheduledAgain()
    {
        // An old reminder with the same id is added first, so a single entry after Play shows it
        // was cancelled rather than duplicated.
        LocalNotification.scheduled.Add(new LocalNotification.Reminder { id = 1, message = "old" });
        Play(1);
        // The remaining reminder keeps id 1, has delay 3600 and repeat 86400, and takes its
        // message from the NotificationScript list.
        LocalNotification.Reminder reminder = Assert.Single(LocalNotification.scheduled);
        Assert.Equal(1, reminder.id);
        Assert.Equal(3600, reminder.delay);
        Assert.Equal(86400, reminder.repeat);
        Assert.Contains(reminder.message, Find("notifications").GetComponent<NotificationScript>().Notifications);
    }

    /// <summary>
    /// Only the first length bytes are handed to DeflateStream, so the unused zero tail of the
    /// buffer is never read.
    /// </summary>
    static byte[] Inflate(byte[] data, int length)
    {
        MemoryStream read = new MemoryStream();
        new DeflateStream(new MemoryStream(data, 0, length), CompressionMode.Decompress).CopyTo(read);
        return read.ToArray();
    }

    [Fact]
    public void StoredBlocksReadBackThroughDeflateStream()
    {
        byte[] text = Encoding.ASCII.GetBytes("stored block");
        byte[] buffer = new byte[64];
        OutputBuffer output = new OutputBuffer();
        output.UpdateBuffer(buffer);
        CopyEncoder encoder = new CopyEncoder();
        // The first call writes the text as a stored block that is not final; the call with null
        // input then closes the stream with a final block.
        encoder.GetBlock(new DeflateInput { Buffer = text, Count = text.Length }, output, false);
        encoder.GetBlock(null, output, true);
        Assert.Equal(text, Inflate(buffer, output.BytesWritten));
        // The closing block is five bytes: a header byte of 1, meaning final and stored, then a
        // zero length and its ones' complement 0xffff.
        Assert.Equal(new byte[] { 1, 0, 0, 0xff, 0xff }, buffer[(output.BytesWritten - 5)..output.BytesWritten]);
    }

    [Fact]
    public void StoredBlockNeverExceeds65531Bytes()
    {
        // The 70000 input bytes are more than one block may hold.
        byte[] data = new byte[70000];
        // The nonzero byte sits at index 65530, the last one expected in the block, so the inflate
        // comparison shows the cut falls right after it.
        data[65530] = 7;
        byte[] buffer = new byte[80000];
        OutputBuffer output = new OutputBuffer();
        output.UpdateBuffer(buffer);
        DeflateInput input = new DeflateInput { Buffer = data, Count = data.Length };
        new CopyEncoder().GetBlock(input, output, true);
        // One call writes a single block of 65531 data bytes plus its 5-byte header, and it
        // advances the input, leaving 70000 - 65531 = 4469 bytes counted.
        Assert.Equal(65531 + 5, output.BytesWritten);
        Assert.Equal(70000 - 65531, input.Count);
        Assert.Equal(data[..65531], Inflate(buffer, output.BytesWritten));
    }
}
