using UnityEngine;
using Xunit;

public class SoldierTests : Scene
{
    [Fact]
    public void RunsRightAtThreeUnitsASecondAndLandsOnTheGround()
    {
        HandleCollision hc = Rig(0, 3);
        Host.Run(2);
        Assert.InRange(hc.transform.position.y, 0.3f, 0.45f);
        Host.SetAxis("Horizontal", 1);
        Host.Frame();
        float x = hc.transform.position.x;
        Host.Run(1);
        Assert.InRange(hc.transform.position.x - x, 2.95f, 3.05f);
        Assert.Equal("Chay", State(hc.Foot));
    }
}
