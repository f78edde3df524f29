using GARRIREX;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WalkingTests
{
    [Fact]
    public void ThumbstickMovesThePlayerForwardAndSidewaysPerSecond()
    {
        Host.Clear();
        var player = new GameObject("Player");
        player.AddComponent<CharacterController>();
        var locomotion = player.AddComponent<SmoothLocomotion>();
        locomotion.MovementSpeed = 2;
        locomotion.StrafeSpeed = 3;
        Host.SetAxis("Vertical", 1);
        Host.SetAxis("Horizontal", 0.5f);
        for (int i = 0; i < 60; i++) Host.Step(1f / 60);

        Assert.Equal(1.5f, player.transform.position.x, 3);
        Assert.Equal(2f, player.transform.position.z, 3);
    }
}
