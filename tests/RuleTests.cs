/*
 * Checks the game's rules against a running scene. Each test finds scene objects by name through
 * the Play base helpers. It then calls gameplay methods directly, or drives input and time with
 * Run command strings, and asserts on the returned objects, on component state or on the screen
 * text that Run returns. All tests use the same named scene objects, such as Blob1, Conductor,
 * Wagon1 and StationList, so the positions, names and counts in the assertions depend on how that
 * scene is laid out. ListedStations and Succeeds turn the station menu and a single behaviour-tree
 * task into plain values the assertions can compare.
 */
using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using TMPro;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    // A roll equal to an entry's weight plays it; a repeat inside minDelay is dropped without restarting the delay; no clips, no sound.
    [Fact]
    public void SoundEventsPickOnTheWeightBoundaryThrottleRepeatsAndSkipEmptyClipLists()
    {
        // voice and hum are the two entries of Blob1's composite event; the test reuses them so
        // that the clip names seen later can tell which entry played.
        var chatter = (CompositeAudioEvent)Component<BlobInteraction>("Blob1").audioEvent;
        var voice = (SimpleAudioEvent)chatter.Entries[0].Event;
        var hum = (SimpleAudioEvent)chatter.Entries[1].Event;
        var source = new GameObject("Speaker").AddComponent<AudioSource>();
        var tie = ScriptableObject.CreateInstance<CompositeAudioEvent>();
        tie.Entries = new[]
        {
            new CompositeAudioEvent.CompositeEntry { Event = hum, Weight = 0f },
            new CompositeAudioEvent.CompositeEntry { Event = voice, Weight = 0f },
        };
        // Both weights are 0, so the only possible roll is 0. That roll already equals the first
        // entry's weight, so hum wins and voice is never reached.
        tie.Play(source);
        Assert.Equal("hum", source.clip.name);

        // The wait lets any earlier throttle on voice run out, so the next call starts a fresh
        // minDelay window.
        Run("wait 15");
        // The clip is cleared before each Play so that a null clip afterwards can only mean the
        // call was dropped.
        source.clip = null;
        voice.Play(source);
        Assert.StartsWith("blob_", source.clip.name);
        source.clip = null;
        // Six steps after the accepted play is still inside minDelay, so this call must leave the
        // clip null.
        Run("wait 6");
        voice.Play(source);
        Assert.Null(source.clip);
        // Seven more steps makes thirteen since the accepted play, and the call goes through. This
        // shows the drop at six steps did not restart the window.
        Run("wait 7");
        voice.Play(source);
        Assert.StartsWith("blob_", source.clip.name);

        var silent = ScriptableObject.CreateInstance<SimpleAudioEvent>();
        silent.clips = new AudioClip[0];
        // Stopping and clearing first lets isPlaying and the clip both show that an empty clip
        // array starts nothing.
        source.Stop();
        source.clip = null;
        silent.Play(source);
        Assert.False(source.isPlaying);
        Assert.Null(source.clip);
    }

    // The popup keeps one queued request (the last), shows it after 10 s and then hides.
    [Fact]
    public void ObjectPopupKeepsOnlyTheLastQueuedRequestAndHidesAfterTenSeconds()
    {
        var popup = Component<ObjectGUI>("ObjectPopup");
        // The first request shows at once; ITEM_1 then waits in the queue until ALL_TICKETS
        // overwrites it.
        popup.Show(ItemType.TICKET);
        popup.Show(ItemType.ITEM_1);
        popup.Show(ItemType.ALL_TICKETS);
        // After 590 steps the ticket popup is still up, so its timeout has not yet passed.
        string screen = Run("wait 590");
        Assert.Contains("[ObjectText] You got a ticket!", screen);
        Assert.Contains("[ObjectIcon] image TicketIcon", screen);
        // Twenty steps later the queued request has replaced it. Its icon is AllTicketsIcon, so
        // ITEM_1 was dropped from the queue.
        screen = Run("wait 20");
        Assert.Contains("[ObjectText] You got an item!", screen);
        Assert.Contains("[ObjectIcon] image AllTicketsIcon", screen);
        // After another 600 steps nothing is shown, and Item1Icon never appeared at any point.
        screen = Run("wait 600");
        Assert.DoesNotContain("[ObjectText]", screen);
        Assert.DoesNotContain("Item1Icon", screen);
    }

    [Fact]
    public void TicketsCountDistinctTypesAndAreAllCollectedAtExactlyMax()
    {
        var tickets = Component<Tickets>("Conductor");
        // The second ticket from NPC_1 is a duplicate and does not count, so the total stays 1.
        tickets.AddTicketFrom(NPCType.NPC_1);
        tickets.AddTicketFrom(NPCType.NPC_1);
        Assert.False(tickets.isAllTicketsCollected);
        // The short wait lets the counter text refresh before the screen is read.
        Assert.Contains("[TicketsText] 1/2", Run("wait 1"));
        tickets.AddTicketFrom(NPCType.NPC_2);
        Assert.True(tickets.isAllTicketsCollected);
        Assert.Contains("[TicketsText] 2/2", Run("wait 1"));
    }

    // An item opens every station that needs it; the menu skips the current and unopened ALL_TICKETS stations and rebuilds without duplicates.
    [Fact]
    public void StationListFollowsOpenedStationsAndTheCurrentOne()
    {
        // m_stations is private and is read by reflection; the test edits the scene's own entries
        // in place, so the station code sees the changes.
        var list = Field<List<Stations.StationData>>(Stations.instance, "m_stations");
        list[1].needItemType = ItemType.ITEM_1;
        list[1].open = false;
        Run("click Stations OpenStationWithItem ITEM_1");
        // Opening with ITEM_1 opens station 1, which the test made need that item. The fourth
        // station stays closed because it needs a different item.
        Assert.Equal(new[] { true, true, true, false }, list.Select(s => s.open));

        NextStationGUI.instance.Show();
        Assert.Equal(new[] { "Harbour", "Lighthouse" }, ListedStations());
        // Opening with ALL_TICKETS unlocks the fourth station before the menu is rebuilt.
        Run("click Stations OpenStationWithItem ALL_TICKETS");
        Stations.instance.SetCurrentStation(StationType.STATION_2);
        // Hide and then Show forces a rebuild. The three rows that follow, none of them repeated,
        // show that the old rows were removed, not added to.
        NextStationGUI.instance.Hide();
        NextStationGUI.instance.Show();
        Assert.Equal(new[] { "Seaside", "Lighthouse", "Last Stop" }, ListedStations());
    }

    /// <summary>
    /// Reads the label of each row under StationList in child order, so the result follows the
    /// order in which the menu builds its rows.
    /// </summary>
    static string[] ListedStations()
    {
        Transform list = Object("StationList").transform;
        return Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).GetComponentInChildren<TMP_Text>().text).ToArray();
    }

    // Exactly 2.5 away or exactly on the cone's edge does not select; the first listed interactable wins over a nearer one.
    [Fact]
    public void SelectionConeHasStrictBoundsAndTheFirstListedInteractableWins()
    {
        // At z = -4 the conductor is exactly 2.5 from TrainButton and selects nothing; at -3.95 it
        // is just inside that range.
        Assert.Contains("selected -", Run("move Conductor -3 1 -4", "wait 1"));
        Assert.Contains("selected TrainButton", Run("move Conductor -3 1 -3.95", "wait 1"));
        // The point lies at 90° from forward and at distance 1. A limit of 90 rejects it and 91
        // accepts it, so the angle is tested strictly against the full parameter, not half of it.
        Assert.False(InteractWithObject.IsPointInsideCone(new Vector3(1, 0, 0), Vector3.zero, Vector3.forward, 90, 2.5f));
        Assert.True(InteractWithObject.IsPointInsideCone(new Vector3(1, 0, 0), Vector3.zero, Vector3.forward, 91, 2.5f));
        // TrainButton ends up sqrt(0.2² + 1.2²) = sqrt(0.25 + 1.44)... more exactly sqrt(0.5² +
        // 1.2²) = 1.3 from the conductor, nearer than Blob1, yet Blob1 is selected because it
        // comes first in the list.
        Assert.Contains("selected Blob1", Run("move TrainButton 0 1.5 -2.2", "move Conductor 0 1 -3.4", "wait 1"));
    }

    // A one-shot talker with no lines shows an empty dialogue and drops out of selection.
    [Fact]
    public void OneShotTalkerWithoutLinesShowsEmptyTextAndIsNotSelectedAgain()
    {
        var talker = new GameObject("Talker").AddComponent<TextInteraction>();
        // m_selectedMaterials is given an empty list, so the talker has no renderer materials to
        // change when it is selected.
        talker.m_selectedMaterials = new List<RendererMaterial>();
        // m_oneInteract is private and is set through Scene.Set, which makes the talker answer
        // only once.
        Scene.Set(talker, "m_oneInteract", true);
        talker.transform.position = new Vector3(-2, 1, -4);
        // The conductor stands 2 units behind the talker on the same line, inside the 2.5 range
        // and straight ahead.
        Assert.Contains("selected Talker", Run("move Conductor -2 1 -6", "wait 1"));
        Run("press E");
        Assert.True(Object("Dialogue").activeSelf);
        Assert.Equal("", Component<TMP_Text>("DialogueText").text);
        // Once the single interaction is spent, the talker is no longer a candidate, so nothing is
        // selected.
        Assert.Contains("selected -", Run("wait 30"));
    }

    // Of two end points or doors the nearer wins, the second on a tie, a third is ignored; the closest train door is always the nearest.
    [Fact]
    public void WagonPicksAmongItsFirstTwoPartsAndTrainGivesTheNearestDoor()
    {
        var coupler = new GameObject("Coupler");
        // The first two parts sit at x = ±1 and the third at z = 5; each carries both an end point
        // and a door.
        foreach (Vector3 at in new[] { new Vector3(-1, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 5) })
        {
            var part = new GameObject("Part");
            part.transform.SetParent(coupler.transform, false);
            part.transform.localPosition = at;
            part.AddComponent<VagonEndPoint>();
            part.AddComponent<BetweenVagonDoor>();
        }
        var wagon = coupler.AddComponent<VagonComponent>();
        // One frame lets the new VagonComponent collect its children before it is queried.
        Engine.Frame();
        Transform[] parts = Enumerable.Range(0, 3).Select(i => coupler.transform.GetChild(i)).ToArray();
        var ahead = new GameObject("Ahead").transform;
        ahead.position = new Vector3(0, 0, 10);
        // From (0,0,10) parts 0 and 1 are both sqrt(101) away, and the tie goes to part 1. Part 2
        // is only 5 away but is never considered.
        Assert.Same(parts[1], wagon.GetVagonEndPoint(ahead));
        Assert.Same(parts[1], wagon.GetBetweenVagonDoor(ahead).transform);
        ahead.position = new Vector3(-5, 0, 0);
        // From (-5,0,0) part 0 is 4 away and part 1 is 6 away, so part 0 wins.
        Assert.Same(parts[0], wagon.GetVagonEndPoint(ahead));
        Assert.Same(parts[0], wagon.GetBetweenVagonDoor(ahead).transform);

        // The same queries are repeated many times to show that the answer is fixed from one call
        // to the next.
        for (int i = 0; i < 30; i++)
        {
            Assert.Equal("Wagon2Door", TrainComponent.instance.GetClosestTrainDoor(new Vector3(6, 1, -2)).name);
            Assert.Equal("Wagon1Door", TrainComponent.instance.GetClosestTrainDoor(new Vector3(4, 1, -2)).name);
        }
    }

    // Standing on a walkable floor outside any wagon, the wagon tasks fail; in a wagon without doors the door task fails.
    [Fact]
    public void WagonTasksFailOnAFloorOutsideAWagonOrWithNoDoorTowardTheTarget()
    {
        var deck = new GameObject("Deck");
        // The deck is on the agent_walkable layer at (50,0,50), and its 4×1×4 box has its top at y
        // = 1, which is where Succeeds places the walker.
        deck.layer = LayerMask.NameToLayer("agent_walkable");
        deck.transform.position = new Vector3(50, 0, 50);
        var box = deck.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 0.5f, 0);
        box.size = new Vector3(4, 1, 4);
        var wagon = new SharedTransform();
        var reached = new SharedBool { Value = true };
        var target = new SharedTransform { Value = new GameObject("Target").transform };
        var exit = new SharedTransform();

        // SetRandomTargetWagon fails here and leaves its outputs as they were: the wagon stays
        // null and reached stays true.
        Assert.False(Succeeds(new SetRandomTargetWagon { lastTVChan = new SharedFloat(), targetVagon = wagon, targetVagonReached = reached }));
        Assert.Null(wagon.Value);
        Assert.True(reached.Value);
        wagon.Value = Object("Wagon2").transform;
        Assert.False(Succeeds(new SetTargetAsVagonEndPoint { targetVagon = wagon, target = target }));
        Assert.False(Succeeds(new SetTargetAsVagonDoor { targetVagon = wagon, target = target, betweeVagonExitPoint = exit }));
        // UpdateTargetVagonReached fails and also writes false into reached, since the walker is
        // not inside Wagon2.
        Assert.False(Succeeds(new UpdateTargetVagonReached { targetVagon = wagon, targetVagonReached = reached }));
        Assert.False(reached.Value);

        // The deck becomes a wagon that has no parts, so there is no door to choose.
        deck.AddComponent<VagonComponent>();
        Assert.False(Succeeds(new SetTargetAsVagonDoor { targetVagon = wagon, target = target, betweeVagonExitPoint = exit }));
        // The failing door task leaves the target at its default place, with no parent, at the
        // origin, and sets no exit.
        Assert.Null(target.Value.parent);
        Assert.Equal(Vector3.zero, target.Value.position);
        Assert.Null(exit.Value);
        wagon.Value = deck.transform;
        // With the target wagon set to the deck the walker stands on, the reached check succeeds
        // and sets reached back to true.
        Assert.True(Succeeds(new UpdateTargetVagonReached { targetVagon = wagon, targetVagonReached = reached }));
        Assert.True(reached.Value);
    }

    /// <summary>
    /// Runs the task in a fresh tree on a walker standing on the deck. The task is added twice, so
    /// after one frame the index m_current is 1 only if the first copy succeeded and the tree moved
    /// on.
    /// </summary>
    static bool Succeeds(Task task)
    {
        var walker = new GameObject("Walker");
        walker.transform.position = new Vector3(50, 1, 50);
        var tree = walker.AddComponent<BehaviorTree>();
        tree.tasks.AddRange(new[] { task, task });
        Engine.Frame();
        // Deactivating the walker keeps its tree from running again during later frames of other
        // checks.
        walker.SetActive(false);
        return Field<int>(tree, "m_current") == 1;
    }

    [Fact]
    public void WanderPointsStayInsideTheAreaAtItsHeight()
    {
        QuadArea area = Component<QuadArea>("WanderArea");
        for (int i = 0; i < 200; i++)
        {
            // The radius query is centred at (9,5,-4.5) with radius 3. Its raw x range 6..12 is
            // cut to 10 and its z range -7.5..-1.5 is cut to -4, while y takes the area's height
            // of 1, not the centre's 5.
            Vector3 p = area.GetRandomPoint(), q = area.GetRandomPointInRadius(new Vector3(9, 5, -4.5f), 3);
            Assert.InRange(p.x, -10, 10);
            Assert.InRange(p.z, -8, -4);
            Assert.InRange(q.x, 6, 10);
            Assert.InRange(q.z, -7.5f, -4);
            Assert.Equal(1, q.y);
        }
        // The clamp works on each axis separately: x 15 becomes 10, z -20 becomes -8, and y is
        // replaced by 1.
        Assert.Equal(new Vector3(10, 1, -8), area.LimitWithBounds(new Vector3(15, 7, -20)));
    }

    // The nearest free seat is handed out, none when all are taken; a seat frees itself 180 s after Occupy.
    [Fact]
    public void SeatsGiveTheNearestFreeOneNoneWhenFullAndFreeThemselvesAfter180Seconds()
    {
        var probe = new GameObject("Probe");
        probe.transform.position = new Vector3(1.5f, 1, 0);
        // The probe at (1.5,1,0) is nearer to Wagon1Seat2 than to any other free seat in
        // Wagon1Seats.
        Assert.Same(Component<SitSpot>("Wagon1Seat2"), Component<SitSpotsArea>("Wagon1Seats").GetFreeSitSpot(probe));
        var seat1 = Component<SitSpot>("Wagon2Seat1");
        Assert.Same(seat1, Component<SitSpotsArea>("Wagon2Seats").GetFreeSitSpot(Object("Blob2")));
        seat1.Occupy(probe);
        // With Wagon2Seat1 taken, Wagon2Seats returns null, so no other seat in that area is free
        // at this point.
        Assert.Null(Component<SitSpotsArea>("Wagon2Seats").GetFreeSitSpot(Object("Blob2")));

        var seat = Component<SitSpot>("Wagon1Seat1");
        seat.Occupy(probe);
        // The two waits fall on either side of the 180 s release: after the first the seat is
        // still held, and the extra 120 steps cross the release point.
        Run("wait 10740");
        Assert.False(seat.free);
        Run("wait 120");
        Assert.True(seat.free);
    }

    // Turns the short way, at most the speed per call, and reports arrival within one degree.
    [Fact]
    public void RotateTowardsTurnsTheShortWayByAtMostItsSpeed()
    {
        var turner = new GameObject("Turner").transform;
        // Vector3.right is 90° away, so a speed of 5 turns the transform only 5° and reports that
        // it has not arrived.
        Assert.False(HandyFunctions.RotateTowards(turner, Vector3.right, 5));
        Assert.Equal(5, turner.eulerAngles.y, 3);
        turner.eulerAngles = Vector3.zero;
        Assert.False(HandyFunctions.RotateTowards(turner, Vector3.left, 5));
        // Left is -90°, so it turns the short way and yaw becomes 360 - 5 = 355.
        Assert.Equal(355, turner.eulerAngles.y, 3);
        turner.eulerAngles = Vector3.zero;
        Vector3 near = Quaternion.Euler(0, 3, 0) * Vector3.forward;
        // A 3° target is within one step, so the turn lands exactly on it but still returns false;
        // only the next call reports arrival.
        Assert.False(HandyFunctions.RotateTowards(turner, near, 5));
        Assert.Equal(3, turner.eulerAngles.y, 2);
        Assert.True(HandyFunctions.RotateTowards(turner, near, 5));
        turner.eulerAngles = Vector3.zero;
        // A 0.5° gap counts as arrived at once, and the yaw stays at 0 because arrival is checked
        // before any turn.
        Assert.True(HandyFunctions.RotateTowards(turner, Quaternion.Euler(0, 0.5f, 0) * Vector3.forward, 5));
        Assert.Equal(0, turner.eulerAngles.y, 3);
    }

    // Between 17 and 18 it is neither day nor night.
    [Fact]
    public void EveningGapIsNeitherDayNorNight()
    {
        var sky = Component<UnityEngine.AzureSky.AzureTimeController>("Sky");
        sky.timeline = 16.9f;
        Run("wait 1");
        Assert.True(GameTime.instance.isDay);
        sky.timeline = 17.5f;
        // At 17.5 the screen line already contains " night", yet NightTime() is false. Only at
        // 18.1 are NightTime() true and isDay false together.
        Assert.Contains(" night", Run("wait 1"));
        Assert.False(GameTime.instance.NightTime());
        sky.timeline = 18.1f;
        Run("wait 1");
        Assert.True(GameTime.instance.NightTime());
        Assert.False(GameTime.instance.isDay);
    }

    // The road keeps its five tiles during the ride, and the train stops only once speed drops below zero, past the braking point.
    [Fact]
    public void RideKeepsTheTileCountAndParksPastTheBrakingPoint()
    {
        // Picks the first row of the station menu as the next station, then lets one frame pass so
        // the ride can begin.
        Run("click StationList/0 SetNextStation", "wait 1");
        Transform station = Road.instance.GetNextStation().transform;
        Transform train = Train.instance.transform;
        // The loop is capped at 3000 frames so that a train that never arrives fails the assertion
        // below instead of hanging.
        for (int i = 0; i < 3000 && Stations.instance.currentStation != StationType.STATION_2; i++)
        {
            Engine.Frame();
            Assert.Equal(5, Object("Road").GetComponentsInChildren<RoadTile>().Length);
        }
        Assert.Equal(StationType.STATION_2, Stations.instance.currentStation);
        Assert.True(TrainComponent.instance.parked);
        Assert.Equal(0f, train.GetComponent<MoveData>().currentSpeed);
        // The train stops about 1.5 past the station's x, between 1.3 and 1.7, which is after the
        // braking point and not on it.
        Assert.InRange(train.position.x - station.position.x, 1.3f, 1.7f);
    }

    // A conductor already under one wagon stays under it on the next wagon's floor.
    [Fact]
    public void GroundCheckerKeepsTheFirstWagonAsParent()
    {
        Assert.Contains("on Wagon1", Run("move Conductor 2 1 0", "wait 1"));
        // x = 12 is on the next wagon's floor, yet the conductor still reports Wagon1 as its
        // parent.
        Assert.Contains("on Wagon1", Run("move Conductor 12 1 0", "wait 1"));
    }
}
