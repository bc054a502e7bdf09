/*
 * Checks the destruction example's pieces: hinge points that become joints against the frame, the
 * trigger that drives the door motor, removal of joints whose body is gone, blast exposure and
 * debris pushes, and projectile launching. Each test clears the host, builds objects with the
 * example's helpers and advances time with Host.Step, so the components' own code has run before
 * anything is asserted.
 */
using DestroyIt;
using UnityEngine;
using Xunit;
using Example = DestroyItExample;

public class DestroyItTests
{
    [Fact]
    public void HingePointsHingeTheDoorToItsFrameTheFirstMotorized()
    {
        Host.Clear();
        Rigidbody door = Example.Door();
        Example.HingePoint(door, new Vector3(0.4f, 0, 0));
        // One step lets the hinge points act: afterwards they are gone, and the door holds two
        // joints, of which only the first is motorized and held by the trigger area's DoorOpener.
        Host.Step(0.2f);

        HingeJoint[] joints = door.GetComponentsInChildren<HingeJoint>();
        Assert.Equal(2, joints.Length);
        Assert.Equal("Frame", joints[0].connectedBody.gameObject.name);
        Assert.Equal(new Vector3(-0.5f, 0.8f, 0), joints[0].anchor);
        Assert.Equal(Vector3.up, joints[0].axis);
        Assert.Equal(90, joints[0].limits.max);
        Assert.Equal(22, joints[0].breakForce);
        Assert.True(joints[0].useMotor);
        Assert.Equal(10, joints[0].motor.force);
        Assert.Same(joints[0], GameObject.Find("trigger area").GetComponent<DoorOpener>().motorizedJoint);
        Assert.False(joints[1].useMotor);
        Assert.True(joints[1].motor.freeSpin);
        Assert.Empty(Object.FindObjectsOfType(typeof(HingePoint)));
    }

    [Fact]
    public void HingePointsIgnoreTriggersAndCollidersWithoutABody()
    {
        Host.Clear();
        // The door is 1 wide at x 0.6, so its left edge is at x 0.1, where the wall and the sensor
        // (both x -0.1 to 0.1) meet it; the wall has no Rigidbody and the sensor is a trigger, so
        // neither may take a joint.
        Rigidbody door = Example.Body("Door", new Vector3(0.6f, 1, 0), new Vector3(1, 2, 0.1f));
        Example.Box("Wall", Vector3.zero, new Vector3(0.2f, 2, 0.2f), false);
        Example.Box("Sensor", new Vector3(0, 1, 0), new Vector3(0.2f, 2, 0.2f), true).AddComponent<Rigidbody>();
        Example.HingePoint(door, new Vector3(-0.5f, 0, 0));
        Host.Step(0.2f);

        Assert.Null(door.GetComponent<HingeJoint>());
    }

    [Fact]
    public void TheDoorMotorOpensWhileThePlayerIsInside()
    {
        Host.Clear();
        Rigidbody door = Example.Door();
        GameObject player = Example.Box("Player", new Vector3(0, 1, 10), Vector3.one, false);
        player.tag = "Player";
        // The first step builds the door while the player waits at z 10, so moving to z 1 gives a
        // trigger enter on the next step (motor target 200) and moving back gives an exit (-200).
        Host.Step(0.2f);
        player.transform.position = new Vector3(0, 1, 1);
        Host.Step(0.1f);
        Assert.Equal(200, door.GetComponent<HingeJoint>().motor.targetVelocity);
        player.transform.position = new Vector3(0, 1, 10);
        Host.Step(0.1f);
        Assert.Equal(-200, door.GetComponent<HingeJoint>().motor.targetVelocity);
    }

    [Fact]
    public void JointsWithoutABodyAreCleanedUp()
    {
        Host.Clear();
        Rigidbody door = Example.Door();
        Host.Step(0.2f);
        Object.Destroy(GameObject.Find("Frame"));
        // Half a second after the frame is destroyed, the joints are gone and a JointCleanup is
        // left on the door, which removes itself within another half second.
        Host.Step(0.5f);

        Assert.Empty(door.GetComponentsInChildren<Joint>());
        Assert.NotNull(door.GetComponent<JointCleanup>());
        Host.Step(0.5f);
        Assert.Null(door.GetComponent<JointCleanup>());
    }

    [Fact]
    public void ExplosionsReachExposedObjectsAndPushDebris()
    {
        Host.Clear();
        ExplosionInfo blast = new ExplosionInfo { BlastForce = 500, Position = Vector3.zero, Radius = 10 };
        Rigidbody exposed = Example.Body("Exposed", new Vector3(3, 0, 0), Vector3.one);
        // The wall spans z 2.75 to 3.25, between the blast at the origin and the shielded body at
        // z 6; the far body is 11 away, past the radius of 10.
        Example.Box("Wall", new Vector3(0, 0, 3), new Vector3(3, 3, 0.5f), false);
        Rigidbody shielded = Example.Body("Shielded", new Vector3(0, 0, 6), Vector3.one);
        Rigidbody far = Example.Body("Far", new Vector3(-11, 0, 0), Vector3.one);

        Assert.True(exposed.gameObject.IsExposedToBlast(blast));
        Assert.False(shielded.gameObject.IsExposedToBlast(blast));
        Assert.False(far.gameObject.IsExposedToBlast(blast));
        Assert.Equal(1000, blast.AdjustEffect(3).BlastForce);
        Assert.Equal(0, blast.AdjustEffect(-1).BlastForce);
        // The blast still holds 500, so AdjustEffect hands back its result without changing the
        // blast it is called on.
        Assert.Equal(500, blast.BlastForce);

        ExplosionHelper.ApplyForcesToDebris(exposed.gameObject, 0, blast);
        Assert.True(exposed.velocity.x > 0);
        // A zero additional force leaves the body still; 200 from z 10, which is 4 from the body
        // and inside the radius of 10, pushes it toward negative z. The null call only has to
        // return without throwing.
        ExplosionHelper.ApplyForcesToDebris(shielded.gameObject, 0, new ImpactInfo { AdditionalForce = 0, AdditionalForcePosition = new Vector3(0, 0, 10), AdditionalForceRadius = 10 });
        Assert.Equal(Vector3.zero, shielded.velocity);
        ExplosionHelper.ApplyForcesToDebris(shielded.gameObject, 0, new ImpactInfo { AdditionalForce = 200, AdditionalForcePosition = new Vector3(0, 0, 10), AdditionalForceRadius = 10 });
        Assert.True(shielded.velocity.z < 0);
        ExplosionHelper.ApplyForcesToDebris<ExplosionInfo>(null, 0, blast);
    }

    [Fact]
    public void LaunchedProjectilesFlyAheadAndStopAtAThinWall()
    {
        Host.Clear();
        new GameObject("ObjectPool").AddComponent<ObjectPool>();
        Rigidbody ball = Example.Body("Ball", Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f));
        ball.mass = 2;
        ball.gameObject.SetActive(false);
        Example.Box("ThinWall", new Vector3(0, 0, 4), new Vector3(2, 2, 0.2f), false);
        WeaponHelper.Launch(ball.gameObject, new GameObject("Launcher").transform, 1, 200, true, true);

        Rigidbody launched = GameObject.Find("Ball(Clone)").rigidbody;
        // Launched 1 ahead of the launcher at 200 units per second, the clone would reach z 21
        // after 0.1 s; 3.9 is the wall's near face (z 4 less half its 0.2 depth).
        Assert.Equal(new Vector3(0, 0, 1), launched.transform.position);
        Assert.Equal(new Vector3(0, 0, 200), launched.velocity);
        Host.Step(0.1f);
        Assert.Equal(3.9f, launched.transform.position.z, 4);
        Assert.Equal(WeaponType.Rocket, WeaponHelper.GetNext(WeaponType.Cannonball));
        // Missile is the last type, so GetNext wraps to Cannonball.
        Assert.Equal(WeaponType.Cannonball, WeaponHelper.GetNext(WeaponType.Missile));
    }
}
