/*
 * Checks by scripted play the train's walls, the sky clock, passengers driven by behaviour trees,
 * pausing, the ending, sounds and props. Frames are stepped with Run, Engine.Frame or FrameUntil.
 * Several tests change GameTime.instance.timeSpeed to make the clock pass quickly or to stop it.
 */
using System;
using System.IO;
using System.Linq;
using BehaviorDesigner.Runtime;
using UnityEngine;
using UnityEngine.AzureSky;
using UnityEngine.Audio;
using Xunit;

public class JobTests2 : Play
{
    static void Near(Color expected, Color actual)
    {
        // Alpha is ignored; only red, green and blue go into the vector comparison.
        Near(new Vector3(expected.r, expected.g, expected.b), new Vector3(actual.r, actual.g, actual.b));
    }

    static object Var(string blob, string name)
    {
        // Reads a named variable from the blob's behaviour tree, and callers cast the result to
        // the type they expect.
        return Component<BehaviorTree>(blob).GetVariable(name).GetValue();
    }

    [Fact]
    public void WallsBetweenConductorAndCameraHideInsideAndBehindTheTrain()
    {
        MeshRenderer front = Component<MeshRenderer>("Wagon1FrontWall"), roof = Component<MeshRenderer>("Wagon1Roof"), back = Component<MeshRenderer>("Wagon1BackWall");
        Run("move Conductor 0 1 0", "wait 2");
        // Inside the wagon at z 0 the front wall and roof hide. At z 4 the back wall hides too,
        // and outside at z -6 all three show.
        Assert.Equal((false, false, true), (front.enabled, roof.enabled, back.enabled));
        Run("move Conductor 0 1 4", "wait 2");
        Assert.Equal((false, false, false), (front.enabled, roof.enabled, back.enabled));
        Run("move Conductor 0 1 -6", "wait 2");
        Assert.Equal((true, true, true), (front.enabled, roof.enabled, back.enabled));
    }

    [Fact]
    public void SkyClockSwitchesDayAndNightAndBlendsTheWater()
    {
        GameTime time = GameTime.instance;
        Material water = time.waterMaterial;
        Assert.Contains("night", Run("wait 10"));
        Assert.Contains("day", Run("wait 10"));
        Assert.Contains("day", Run("wait 295"));
        Color top = water.GetColor("_ColorTop");
        // Partway through the switch, the water's top blue lies strictly between the night and day
        // colours, so the water blends rather than jumps.
        Assert.True(top.b > time.nightWaterTopColor.b && top.b < time.dayWaterTopColor.b);
        Run("wait 310");
        Near(time.dayWaterBotColor, water.GetColor("_ColorBot"));
        time.timeSpeed = 6f;
        Assert.Contains("night", Run("wait 95"));
        // With the clock stopped, the water still finishes blending to the night colours over 601
        // frames.
        time.timeSpeed = 0f;
        Run("wait 601");
        Near(time.nightWaterTopColor, water.GetColor("_ColorTop"));
        Near(time.nightWaterBotColor, water.GetColor("_ColorBot"));
    }

    [Fact]
    public void PassengersPickAWagonAndHeadThroughTheDoorsTowardIt()
    {
        FrameUntil(() => Var("Blob1", "targetVagon") != null, 200);
        // Blob1 heads for Wagon2. Each frame its target transform moves on one waypoint, through
        // Wagon1EndB and the door pair, to (6, 1, 0).
        Assert.Same(Object("Wagon2").transform, Var("Blob1", "targetVagon"));
        Transform target = (Transform)Var("Blob1", "target");
        Engine.Frame();
        Assert.Equal("Wagon1EndB", target.parent.name);
        Engine.Frame();
        Assert.Equal("Wagon1DoorNext", target.parent.name);
        Engine.Frame();
        Assert.Equal("Wagon1DoorNextExit", target.parent.name);
        Near(new Vector3(6, 1, 0), target.position);
        // Placed at (11, 1, -1), Blob1 counts as arrived and sets lastWanderTime no more than 5
        // seconds ahead. It later picks Wagon1 and keeps it for 120 frames.
        Run("move Blob1 11 1 -1");
        Engine.Frame();
        Assert.True((bool)Var("Blob1", "targetVagonReached"));
        Engine.Frame();
        Assert.InRange((float)Var("Blob1", "lastWanderTime"), Time.time, Time.time + 5f);
        Transform wagon1 = Object("Wagon1").transform;
        FrameUntil(() => ReferenceEquals(Var("Blob1", "targetVagon"), wagon1), 200);
        for (int i = 0; i < 120; i++)
        {
            Engine.Frame();
            Assert.Same(wagon1, Var("Blob1", "targetVagon"));
        }

        FrameUntil(() => Var("Blob2", "targetVagon") != null, 400);
        // Blob2 picks the Restaurant and walks through Wagon2's back door to the inside point.
        Assert.Same(Object("Restaurant").transform, Var("Blob2", "targetVagon"));
        Transform target2 = (Transform)Var("Blob2", "target");
        Engine.Frame();
        Assert.Equal("Wagon2DoorBack", target2.parent.name);
        Engine.Frame();
        Assert.Equal("Wagon2DoorInside", target2.parent.name);
        Near(Object("Wagon2DoorInside").transform.position, target2.position);

        TrainComponent train = TrainComponent.instance;
        // Any boarding passenger stops the train from moving until that passenger is removed.
        train.AddBoardingPassenger(Object("Blob1"));
        Assert.False(train.canMove);
        train.RemoveBoardingPassenger(Object("Blob1"));
        Assert.True(train.canMove);
    }

    [Fact]
    public void SeatedPassengerTurnsSitsFreesItsSeatAndSleepsThroughTheNight()
    {
        Animator model = Component<Animator>("Blob2Model");
        SitSpot seat2 = Component<SitSpot>("Wagon2Seat2");
        SitSpotsArea seats = Component<SitSpotsArea>("Wagon2Seats");
        GameObject blob = Object("Blob2"), emoji = Object("Blob2SleepEmoji");
        Assert.True(model.GetBool("sit"));
        Assert.False(seat2.free);
        // Turned to 90° yaw, the seated blob faces +z again within 30 frames.
        blob.transform.eulerAngles = new Vector3(0, 90, 0);
        GameTime.instance.timeSpeed = 7f;
        Run("wait 30");
        Near(Vector3.forward, blob.transform.forward);
        Run("wait 90");
        GameTime.instance.timeSpeed = 0f;
        // Once the clock has run on, the seat frees while the sit flag is still set and no eat
        // emoji shows. GetFreeSitSpot then hands the same seat back.
        FrameUntil(() => seat2.free, 300);
        Engine.Frame();
        Assert.True(model.GetBool("sit"));
        Assert.False(Object("Blob2EatEmoji").activeSelf);
        Assert.Same(seat2, seats.GetFreeSitSpot(blob));
        Run("wait 60");
        // Sixty frames later the sleep emoji shows. At time speed 20 the emoji goes off and the
        // sit flag clears.
        Assert.True(emoji.activeSelf);
        GameTime.instance.timeSpeed = 20f;
        FrameUntil(() => !emoji.activeSelf, 60);
        Assert.False(model.GetBool("sit"));
    }

    [Fact]
    public void ASeatedPassengerWithoutAnEatEmojiGetsUpAndGoesOn()
    {
        // Without an eat emoji, the seated Blob2 leaves its seat and picks a wagon within 400
        // frames.
        Component<BehaviorTree>("Blob2").SetVariableValue("eatEmoji", null);
        FrameUntil(() => Var("Blob2", "targetVagon") != null, 400);
        Assert.True(Component<SitSpot>("Wagon2Seat2").free);
    }

    [Fact]
    public void ExitMarkerFadeAndDuplicatePassengersFollowTheNpc()
    {
        NPC npc = Component<NPC>("Blob1");
        Assert.True(Component<MeshRenderer>("Blob1ExitMark").enabled);
        Assert.False(Component<MeshRenderer>("Blob2ExitMark").enabled);
        // Setting needExitTrain hides the exit marker on the next frame.
        Component<BehaviorTree>("Blob1").SetVariableValue("needExitTrain", true);
        Run("wait 1");
        Assert.False(Component<MeshRenderer>("Blob1ExitMark").enabled);

        Material body = npc.meshRenderer.material, skin = npc.skinnedMesh.material;
        npc.StartFade();
        npc.Fade(0.25f);
        // Fading swaps in new material instances: the copies read _Fade 0.25 while the originals
        // keep 1.
        Assert.NotSame(body, npc.meshRenderer.material);
        Assert.NotSame(skin, npc.skinnedMesh.material);
        Assert.Equal((0.25f, 0.25f), (npc.meshRenderer.material.GetFloat("_Fade"), npc.skinnedMesh.material.GetFloat("_Fade")));
        Assert.Equal((1f, 1f), (body.GetFloat("_Fade"), skin.GetFloat("_Fade")));

        UnityEngine.Object.Destroy(npc.gameObject);
        GameObject target = Object("Blob1Target");
        Run("wait 1");
        // Destroying Blob1 removes Blob1Target within a frame. After AddOnTrain and load, Blob2 is
        // absent and Blob1 is present.
        Assert.False(target);
        Run("click Blob2 AddOnTrain", "load");
        Assert.Null(Object("Blob2"));
        Assert.NotNull(Object("Blob1"));
    }

    [Fact]
    public void EscapePausesAndUnpauseOrEscapeResumes()
    {
        AudioSource music = Component<AudioSource>("Music");
        AudioMixer mixer = Component<PauseLogic>("GameManager").muted.audioMixer;
        AzureTimeController sky = Component<AzureTimeController>("Sky");
        Run("press Escape");
        float clock = sky.timeline;
        // While paused, 30 frames of W move neither the sky timeline nor the conductor. The music
        // stops and the mixer uses the Muted snapshot, and Escape resumes with Normal.
        Assert.Contains("[PausedText] Paused", Run("hold W 30"));
        Assert.Equal(clock, sky.timeline);
        Near(new Vector3(0, 1, -6), Object("Conductor").transform.position);
        Assert.False(music.isPlaying);
        Assert.Equal("Muted", mixer.currentSnapshot.name);
        Assert.DoesNotContain("PAUSED", Run("press Escape"));
        Assert.True(music.isPlaying);
        Assert.Equal("Normal", mixer.currentSnapshot.name);
        // The Unpause button hides the menu and restores time scale 1. ExitGame sets Engine.quit.
        Run("press Escape", "click GameManager Unpause");
        Assert.False(Object("PauseMenu").activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("PAUSED", Run("press Escape"));
        Run("click GameManager ExitGame");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void FinalStopFreezesTheConductorAndShowsTheCredits()
    {
        Run(ToHarbourMachine);
        Run(ToTrainMenu);
        Run("click StationList/2 SetNextStation", "wait 2800", "hold D 45", "hold S 18", "press E");
        Assert.Equal(StationType.STATION_4, Stations.instance.currentStation);
        // Once the last stop is reached, the credits show and held W no longer moves the
        // conductor.
        Assert.True(Object("Credits").activeSelf);
        Vector3 at = Object("Conductor").transform.position;
        Run("hold W 30");
        Near(at, Object("Conductor").transform.position);
        TextWriter console = Console.Out;
        var output = new StringWriter();
        // Console output is captured to count the OpenURL lines, one per credits button, and is
        // restored before asserting.
        Console.SetOut(output);
        Run("click Credits OpenSite", "click Credits OpenYouTube", "click Credits OpenRalviMex");
        Console.SetOut(console);
        Assert.Equal(3, output.ToString().Split('\n').Count(l => l.StartsWith("OpenURL: https://")));
        string screen = Run("click CreditsWhite ShowContent");
        Assert.Contains("[CreditsText] Thank you for riding with us!", screen);
        Assert.Contains("(hidden)", screen);
        // After ShowContent the conductor sits 20 units lower on x than the train, and the wide
        // camera has priority 15.
        Near(Train.instance.transform.position - new Vector3(20, 0, 0), Object("Conductor").transform.position);
        Assert.Equal(15, Component<Cinemachine.CinemachineVirtualCamera>("WideCamera").Priority);
    }

    [Fact]
    public void SimpleSoundPlaysAClipInItsRangesAndCompositePicksByWeight()
    {
        AudioSource voice = Component<AudioSource>("Blob2");
        Run("move Conductor 12 1 -0.5", "wait 15", "press E");
        Assert.True(voice.isPlaying);
        Assert.Contains(voice.clip.name, new[] { "blob_a", "blob_b" });
        // The clip must be one of two blob sounds, with volume between 0.8 and 1 and pitch between
        // 0.9 and 1.1.
        Assert.InRange(voice.volume, 0.8f, 1f);
        Assert.InRange(voice.pitch, 0.9f, 1.1f);

        AudioSource chatter = Component<AudioSource>("Blob1");
        Run("move Conductor 0 1 -2.5", "wait 15", "press E");
        Assert.True(chatter.isPlaying);
        AudioEvent composite = Component<BlobInteraction>("Blob1").audioEvent;
        int hums = 0;
        for (int i = 0; i < 2000; i++)
        {
            // The clip is cleared each round, so a play that sets no clip is not counted. A range
            // of 1300 to 1700 hums out of 2000 brackets a 75% share.
            chatter.clip = null;
            composite.Play(chatter);
            if (chatter.clip != null && chatter.clip.name == "hum") hums++;
        }
        Assert.InRange(hums, 1300, 1700);
    }

    [Fact]
    public void PropsFaceTheCameraAndSpin()
    {
        Transform camera = Object("Camera").transform;
        float windmill = Object("Windmill").transform.eulerAngles.y, fan = Object("Fan").transform.eulerAngles.y;
        Run("wait 60");
        Transform sign = Object("Sign").transform, tree = Object("Tree").transform;
        // The sign faces the camera, and the tree faces away from it in the horizontal plane only.
        // The cloud copies the camera's forward direction.
        Near((camera.position - sign.position).normalized, sign.forward);
        Vector3 flat = tree.position - camera.position;
        flat.y = 0;
        Near(flat.normalized, tree.forward);
        Near(camera.forward, Object("Cloud").transform.forward);
        // In 60 frames the windmill turns 90° and the fan 20°, which is 1.5° and about 0.33° per
        // frame.
        Assert.Equal(windmill + 90f, Object("Windmill").transform.eulerAngles.y, 1);
        Assert.Equal(fan + 20f, Object("Fan").transform.eulerAngles.y, 1);
        Assert.Equal(DepthTextureMode.Depth, Component<Camera>("Camera").depthTextureMode);
    }

    [Fact]
    public void F12WritesScreenshotPng()
    {
        // Deleting the file first keeps a leftover file from passing the test.
        File.Delete("screenshot.png");
        Run("press F12");
        Assert.True(File.Exists("screenshot.png"));
        File.Delete("screenshot.png");
    }

    [Fact]
    public void PlainValuesBecomeSharedVariablesTheTreeReadsAndSetsByName()
    {
        SitSpot seat = Component<SitSpot>("Wagon1Seat1");
        // Implicit conversions wrap the seat and the float as shared variables, which the tree
        // stores and returns by name.
        SharedSitSpot shared = seat;
        SharedFloat number = 2.5f;
        BehaviorTree tree = Component<BehaviorTree>("Blob1");
        tree.SetVariable("sitSpot", shared);
        tree.SetVariable("lastTVChan", number);
        Assert.Same(seat, tree.GetVariable("sitSpot").GetValue());
        Assert.Equal(2.5f, tree.GetVariable("lastTVChan").GetValue());
        Run("move Conductor 0 1 -2.5", "wait 1", "press E");
        // Talking sets inDialog and points dialogTarget at the conductor, and walking away clears
        // inDialog.
        Assert.True((bool)Var("Blob1", "inDialog"));
        Assert.Same(Object("Conductor").transform, Var("Blob1", "dialogTarget"));
        Run("move Conductor 0 1 -6", "wait 2");
        Assert.False((bool)Var("Blob1", "inDialog"));
    }

    [Fact]
    public void GizmoPassTurnsTheObjectTowardItsTargetHalfADegreeAtATime()
    {
        Transform compass = Object("Compass").transform;
        Run("gizmos");
        Assert.Equal(0.5f, compass.eulerAngles.y, 3);
        for (int i = 0; i < 300; i++) Run("gizmos");
        // Each pass adds 0.5°, but after 301 passes the yaw is 89.5 rather than 150.5, so the
        // turning stops there.
        Assert.Equal(89.5f, compass.eulerAngles.y, 2);
    }
}
