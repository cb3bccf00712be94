/*
 * Checks that the ball is more than 1 away from the origin after a second, and that a Rigidbody2D
 * stopped by hand has half its startSpeed after one 0.02 s step.
 */
using UnityEngine;
using Xunit;

public class BouncingBallTests
{
    [Fact]
    public void BallMovesAndAStoppedBallGetsANewPush()
    {
        var ball = Play.Scene<BouncingBall>("BouncingBall");
        Play.Wait(1);
        Assert.True(Vector3.Distance(ball.transform.position, Vector3.zero) > 1);
        var body = ball.GetComponent<Rigidbody2D>();
        body.velocity = Vector2.zero;
        Engine.Step(0.02f);
        Assert.Equal(ball.startSpeed / 2, body.velocity.magnitude, 3);
    }
}
