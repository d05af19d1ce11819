using UnityEngine;
using Xunit;

public class DoorTests : Play
{
    [Fact]
    public void PlatformDoorOpensForANearCharacterAndClosesWhenNoneIs()
    {
        Run("move Conductor -10.5 5 -6", "wait 2");
        Assert.True(Field<bool>(Component<Door>("StationDoor"), "m_open"));
        Assert.Equal("open", Field<string>(Component<Animator>("StationDoor"), "m_lastTrigger"));
        Run("move Conductor -12 1 -6", "wait 2");
        Assert.False(Field<bool>(Component<Door>("StationDoor"), "m_open"));
        Assert.Equal("close", Field<string>(Component<Animator>("StationDoor"), "m_lastTrigger"));
    }
}
