/*
 * Drives the train game through scripted input and checks its state frame by frame. Each test
 * sends Run commands such as hold, press, move, wait and click. It then reads positions,
 * components, private fields and the screen text that Run returns. Conductor and Train look their
 * objects up by name on every read. Dialogue and Park, with the inherited FrameUntil, let tests
 * read state or wait for it without counting frames.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class JobTests1 : Play
{
    static Transform Conductor => Object("Conductor").transform;
    static Transform Train => Object("Train").transform;

    static string Dialogue()
    {
        // Null means the dialogue box is hidden, so a closed box can be told apart from any line
        // of text.
        return Object("Dialogue").activeSelf ? Component<TMP_Text>("DialogueText").text : null;
    }

    static void Park()
    {
        // Steps frames until the train is parked, for at most 3000 frames.
        FrameUntil(() => TrainComponent.instance.parked, 3000);
    }

    [Fact]
    public void WalkingTurnsAndMovesTheConductorAtItsSpeed()
    {
        // Twenty frames of D first turn the conductor to face +x. The next single frame must then
        // move it 4/60 ≈ 0.067 units, within 0.001.
        Run("hold D 20");
        Near(Vector3.right, Conductor.forward);
        Assert.True(Component<Animator>("ConductorModel").GetBool("move"));
        Vector3 p = Conductor.position;
        Run("hold D 1");
        Near(p + Vector3.right * 4f / 60, Conductor.position, 0.001f);
        Run("hold W+D 30");
        p = Conductor.position;
        Run("hold W+D 1");
        // Facing 45° between +z and +x, a diagonal frame still moves 4/60. It does not move the √2
        // · 4/60 ≈ 0.094 that adding both axes would give.
        Assert.InRange(Vector3.Angle(Vector3.forward + Vector3.right, Conductor.forward), 0f, 1f);
        Assert.Equal(4f / 60, Vector3.Distance(p, Conductor.position), 3);
        Run("wait 10");
        Assert.False(Component<Animator>("ConductorModel").GetBool("move"));
        // After 1200 idle frames the wide camera rises to priority 15, and one frame of input
        // drops it back to 5.
        Run("wait 1200");
        Assert.Equal(15, Component<Cinemachine.CinemachineVirtualCamera>("WideCamera").Priority);
        Run("hold A 1");
        Assert.Equal(5, Component<Cinemachine.CinemachineVirtualCamera>("WideCamera").Priority);
        Component<Movable>("Conductor").value = false;
        p = Conductor.position;
        Run("hold A 30");
        Assert.Equal(p, Conductor.position);
    }

    [Fact]
    public void WhatIsNearInFrontIsSelectedWithMarkerAndHighlight()
    {
        var body = Component<MeshRenderer>("Blob1Body");
        Material normal = body.sharedMaterial;
        Assert.Contains("selected -", Run("hold W 40"));
        Assert.Contains("selected Blob1", Run("hold W 5"));
        Near(new Vector3(0, 3, -1), Object("InteractionMarker").transform.position);
        Assert.Equal("Highlight", body.sharedMaterial.name);
        // Turning away with D drops the selection, although Blob1 is still 2 to 2.5 units off, at
        // 50° to 75° from the facing direction. The marker then parks at y -1000 and the same
        // material instance comes back.
        Assert.Contains("selected -", Run("hold D 2"));
        Vector3 toBlob = Object("Blob1").transform.position - Conductor.position;
        Assert.InRange(toBlob.magnitude, 2f, 2.5f);
        Assert.InRange(Vector3.Angle(Conductor.forward, toBlob), 50f, 75f);
        Assert.Equal(-1000, Object("InteractionMarker").transform.position.y);
        Assert.Same(normal, body.sharedMaterial);
        // Enabled again after its materials changed, it restores the new ones.
        GameObject blob = Object("Blob1");
        Component<NPC>("Blob1").StartFade();
        // This is captured after StartFade and before the toggle, so it is what the renderer held
        // when it was disabled.
        Material faded = body.sharedMaterial;
        blob.SetActive(false);
        blob.SetActive(true);
        Assert.Contains("selected Blob1", Run("hold W 2"));
        Run("hold D 2");
        Assert.Same(faded, body.sharedMaterial);
    }

    [Fact]
    public void TalkingShowsALineThatEOrWalkingAwayCloses()
    {
        Run("move Conductor 12 1 -1", "wait 1", "press E", "wait 12", "press E");
        // Stepping back to z -5 and returning before pressing E is how each new talk is begun in
        // these tests.
        Run("move Conductor 12 1 -5", "wait 1", "move Conductor 12 1 -1", "wait 1", "press E");
        string line = Dialogue();
        Assert.Contains(line, new[] { "Blub!", "What a ride." });
        // An E pressed five frames after the line appears leaves it showing. An E pressed twelve
        // frames later closes it.
        Run("wait 5", "press E");
        Assert.Equal(line, Dialogue());
        Run("wait 12", "press E");
        Assert.Null(Dialogue());
        Run("move Conductor 12 1 -5", "wait 1", "move Conductor 12 1 -1", "wait 1", "press E");
        Assert.NotNull(Dialogue());
        // The box survives a move to z -1.9 but not a move to -2.1, which brackets the walk-away
        // distance.
        Run("move Conductor 12 1 -1.9", "wait 1");
        Assert.NotNull(Dialogue());
        Run("move Conductor 12 1 -2.1", "wait 1");
        Assert.Null(Dialogue());
    }

    [Fact]
    public void PassengerAtItsHomeStationGivesItsTicketOnce()
    {
        // The first talk at the home station shows the ticket line, the ticket text and icon, and
        // the 1/2 counter.
        string screen = Run("hold W 45", "press E");
        Assert.Equal("This is my stop. Here is my ticket!", Dialogue());
        Assert.Contains("[ObjectText] You got a ticket!", screen);
        Assert.Contains("[ObjectIcon] image TicketIcon", screen);
        Assert.Contains("[TicketsText] 1/2", screen);
        var voice = Component<AudioSource>("Blob1");
        Assert.True(voice.isPlaying);
        Assert.NotNull(voice.clip);
        Assert.Contains("selected Blob1", Run("hold S 20", "hold W 20"));
        // A second talk repeats the line, but the counter stays at 1/2, so the ticket is given
        // only once.
        screen = Run("press E");
        Assert.Equal("This is my stop. Here is my ticket!", Dialogue());
        Assert.Contains("[TicketsText] 1/2", screen);
    }

    [Fact]
    public void PassengerItemOpensItsStationOnceQueuedBehindTheTicket()
    {
        Run("click StationList/0 SetNextStation", "wait 1");
        Park();
        // After the ride the train's x has changed, so the conductor is placed relative to the
        // train.
        Conductor.position = Train.position + new Vector3(12, 1, -1);
        string screen = Run("wait 1", "press E");
        // The item line shows while the object text still reports the ticket. The item is reported
        // only at the next E.
        Assert.Equal("I found this shell. Maybe it opens something?", Dialogue());
        Assert.Contains("[ObjectText] You got a ticket!", screen);
        screen = Run("wait 12", "press E");
        Assert.Contains("[ObjectText] You got an item!", screen);
        Assert.Contains("[ObjectIcon] image Item1Icon", screen);
        Conductor.position = Train.position + new Vector3(12, 1, -5);
        Run("wait 1");
        Conductor.position = Train.position + new Vector3(12, 1, -1);
        Run("wait 1", "press E");
        Assert.Equal("This is my stop. Here is my ticket!", Dialogue());
        // Lighthouse is now listed without a StationNeedItem line, so the item opened it.
        Conductor.position = Train.position + new Vector3(-3, 1, -3.5f);
        screen = Run("wait 1", "press E", "wait 1");
        Assert.Contains("[StationName] Lighthouse", screen);
        Assert.DoesNotContain("[StationNeedItem]", screen);
    }

    [Fact]
    public void GiverHandsItsObjectOnTheFirstTalkThenChats()
    {
        var gardener = Component<GiveObjectInteraction>("Gardener");
        Run("move Conductor 4 1 -6", "hold D 1", "press E");
        Assert.Equal("Here, take this flower.", Dialogue());
        Assert.True(Field<bool>(gardener, "m_objectGiven"));
        // After the flower, each later talk gives one of the two chat lines, and the gardener
        // stays interactable.
        for (int i = 0; i < 4; i++)
        {
            Run("move Conductor 0 1 -6", "wait 1", "move Conductor 4 1 -6", "wait 1", "press E");
            Assert.Contains(Dialogue(), new[] { "Lovely weather.", "Mind the gap." });
        }
        Assert.True(gardener.canInteract);
    }

    [Fact]
    public void TicketMachineOpensTheLastStopOnlyWithAllTickets()
    {
        // With tickets missing, the machine refuses. After ToHarbourMachine the counter reads 2/2,
        // and one frame later nothing is selected.
        Run("hold A 60", "press E");
        Assert.Equal("Not all tickets are collected yet.", Dialogue());
        Run("hold D 60");
        string screen = Run(ToHarbourMachine);
        Assert.Contains("[TicketsText] 2/2", screen);
        Assert.Equal("All tickets collected! The last stop is open.", Dialogue());
        Assert.Contains("[ObjectIcon] image AllTicketsIcon", screen);
        Assert.Contains("selected -", Run("wait 1"));
        Assert.Contains("[StationName] Last Stop", Run(ToTrainMenu));
    }

    [Fact]
    public void TrainMenuShowsReadyAndTheStationsOnlyWhileParkedAndNear()
    {
        // While the train is parked and the conductor is near, the menu shows Ready and both
        // stations, with Lighthouse needing Item1Icon and no Last Stop.
        string screen = Run("move Conductor -3 1 -3.5", "wait 1", "press E", "wait 1");
        Assert.Contains("[StatusText] Ready", screen);
        Assert.Contains("[StationName] Harbour", screen);
        Assert.Contains("[StationName] Lighthouse", screen);
        Assert.Contains("[StationNeedItem] image Item1Icon", screen);
        Assert.DoesNotContain("Last Stop", screen);
        // A boarding passenger replaces Ready with Boarding and hides the station list until the
        // passenger is removed.
        TrainComponent.instance.AddBoardingPassenger(Object("Blob1"));
        screen = Run("wait 1");
        Assert.Contains("[StatusText] Boarding ...", screen);
        Assert.DoesNotContain("[StationName]", screen);
        TrainComponent.instance.RemoveBoardingPassenger(Object("Blob1"));
        Assert.DoesNotContain("[StatusText]", Run("move Conductor -3 1 -6.6", "wait 1"));
        var button = Component<MeshRenderer>("MenuButton");
        // Clicking the button from (3, 1, -6) opens nothing. The (Instance) suffix is the name
        // Unity gives a per-renderer material copy.
        Assert.DoesNotContain("[StatusText]", Run("move Conductor 3 1 -6", "hover MenuButton", "wait 1", "press Mouse0", "wait 1"));
        Assert.Equal("ButtonMat (Instance)", button.sharedMaterial.name);
        // Near (-0.2, 1, -1.6) the button takes the shared ButtonSelectMat, and a click then opens
        // the menu.
        Run("move Conductor -0.2 1 -1.6", "wait 2");
        Assert.Equal("ButtonSelectMat", button.sharedMaterial.name);
        Assert.Contains("[StatusText] Ready", Run("press Mouse0", "wait 1"));
        // An empty hover clears the pointer. Thirty frames into a ride, E at the menu spot opens
        // nothing, because the train is not parked.
        Run("hover", "move Conductor -3 1 -6.6", "wait 1", "click StationList/0 SetNextStation", "wait 30");
        Conductor.position = Train.position + new Vector3(-3, 1, -3.5f);
        Assert.DoesNotContain("[StatusText]", Run("wait 1", "press E", "wait 1"));
    }

    [Fact]
    public void ChoosingAnOpenStationRidesTheTrainThereAndParks()
    {
        // Entry 1 sets STATION_1 as the next station without moving the train from x 0. Entry 0
        // starts the ride and spawns Station2(Clone) somewhere between x 300 and 440.
        Run("move Conductor -3 1 -3.5", "wait 1", "press E", "wait 1", "click StationList/1 SetNextStation", "wait 1");
        Assert.Equal(StationType.STATION_1, Stations.instance.nextStation);
        Assert.Equal(0, Train.position.x);
        GameObject first = Object("Station1");
        Run("click StationList/0 SetNextStation");
        Assert.False(Object("TrainStatus").activeSelf);
        Transform station = Object("Station2(Clone)").transform;
        Assert.InRange(station.position.x, 300, 440);
        Run("wait 300");
        Assert.Equal(10, Component<MoveData>("Train").currentSpeed);
        Assert.True(Component<TrainLoopSFX>("TrainLoopSFX").playing);
        Assert.False(Component<SeaLoopSFX>("SeaLoopSFX").playing);
        Assert.True(Component<AudioSource>("TrainStartSFX").isPlaying);
        Assert.True(Component<ParticleSystem>("Smoke").isPlaying);
        // One more frame must change Wheel1's local z angle.
        float turn = Object("Wheel1").transform.localEulerAngles.z;
        Run("wait 1");
        Assert.NotEqual(turn, Object("Wheel1").transform.localEulerAngles.z);
        // The road holds five tiles with the farthest at x 60, and RoadTile0 is destroyed.
        var tiles = Object("Road").GetComponentsInChildren<RoadTile>();
        Assert.Equal(5, tiles.Length);
        Assert.Equal(60, tiles.Max(t => t.transform.position.x));
        Assert.Null(Object("RoadTile0"));
        Park();
        Assert.True(TrainComponent.instance.parked);
        Assert.Equal(StationType.STATION_2, Stations.instance.currentStation);
        Assert.Equal(0, Component<MoveData>("Train").currentSpeed);
        // The train stops between 1 unit before and 3 units past the station. The destroyed
        // Station1 compares false as a Unity object.
        Assert.InRange(Train.position.x - station.position.x, -1f, 3f);
        Assert.False(Component<ParticleSystem>("Smoke").isPlaying);
        Assert.True(Component<SeaLoopSFX>("SeaLoopSFX").playing);
        Assert.False(first);
    }

    [Fact]
    public void PassingX300MovesTrainRoadAndCameraBack300Together()
    {
        Run("click StationList/0 SetNextStation");
        Transform station = Object("Station2(Clone)").transform;
        float stationX = station.position.x, last = -1;
        // Frames run while the train's x keeps growing. The loop stops on the first drop, which is
        // the frame the world shifts back, or after 3000 frames.
        for (int i = 0; i < 3000 && Train.position.x > last; i++)
        {
            last = Train.position.x;
            Engine.Frame();
        }
        Assert.InRange(Train.position.x, 0f, 1f);
        // The station moves back by exactly 300, for example from x 360 to 60. The camera sits at
        // -300, and every road tile stays between 81 units behind and 20 units ahead of the train.
        Assert.Equal(stationX - 300, station.position.x, 3);
        Assert.Equal(-300, Object("CharacterCamera").transform.position.x, 3);
        Assert.All(Object("Road").GetComponentsInChildren<RoadTile>(), t => Assert.InRange(t.transform.position.x - Train.position.x, -81f, 20f));
    }

    [Fact]
    public void DoorsOpenForNearCharactersAndTrainDoorsStayShutWhileMoving()
    {
        Run("move Conductor -10.5 5 -6", "wait 2");
        // From (-10.5, 5, -6) the station door opens within two frames, and at x -12 it closes.
        Assert.True(Field<bool>(Component<Door>("StationDoor"), "m_open"));
        Assert.Equal("open", Field<string>(Component<Animator>("StationDoor"), "m_lastTrigger"));
        Run("move Conductor -12 1 -6", "wait 2");
        Assert.False(Field<bool>(Component<Door>("StationDoor"), "m_open"));
        Assert.Equal("close", Field<string>(Component<Animator>("StationDoor"), "m_lastTrigger"));
        var door = Component<DoorDependsOnTrainMovement>("Wagon1Door");
        // The wagon door is open while parked, shuts on departure and stays shut through 600
        // frames of riding. It reopens one frame after parking.
        Assert.True(Field<bool>(door, "m_open"));
        Run("click StationList/0 SetNextStation", "wait 2");
        Assert.False(Field<bool>(door, "m_open"));
        Assert.Equal("close", Field<string>(Component<Animator>("Wagon1Door"), "m_lastTrigger"));
        Run("wait 600");
        Assert.False(Field<bool>(door, "m_open"));
        Park();
        Run("wait 1");
        Assert.True(Field<bool>(door, "m_open"));
    }

    [Fact]
    public void ConductorRidesAlongOnTheTrainAndAFallPutsItBackOnIt()
    {
        Run("move Conductor 3 1 1", "wait 1");
        // Standing at (3, 1, 1) parents the conductor to Wagon1, so it keeps that offset from the
        // moving train.
        Assert.Equal("Wagon1", Conductor.parent.name);
        Run("click StationList/0 SetNextStation", "wait 120");
        Assert.True(Train.position.x > 5);
        Near(Train.position + new Vector3(3, 1, 1), Conductor.position);
        // Leaving the wagon at z -6 unparents the conductor. Dropping it to y 0, z -20 counts as a
        // fall and returns it within 0.2 of SpawnPoint, and a frame later it is a child of Wagon1
        // again.
        Conductor.position = Train.position + new Vector3(3, 1, -6);
        Run("wait 1");
        Assert.Null(Conductor.parent);
        Conductor.position = new Vector3(Train.position.x, 0, -20);
        Run("wait 1");
        Near(Object("SpawnPoint").transform.position, Conductor.position, 0.2f);
        Run("wait 1");
        Assert.Equal("Wagon1", Conductor.parent.name);
    }
}
