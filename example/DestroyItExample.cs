/*
 * Builds three small physics setups one after another and prints what each produces: a door joined
 * to a frame through two HingePoint markers, two boxes placed around an explosion with a wall
 * between the blast and one of them, and a cannonball launched at a thin wall. Objects come from
 * Door, HingePoint, Body and Box, where Body is Box plus a Rigidbody and every collider is a
 * BoxCollider of the given size. Host.Step is called between building and reading back, so each
 * printed value comes after those steps.
 */
using System;
using DestroyIt;
using UnityEngine;

/// <summary>
/// The DestroyIt example: a scene of its own with a hinged door, an explosion and a launcher, each
/// result printed.
/// </summary>
public static class DestroyItExample
{
    public static void Run()
    {
        // Called before anything is created, so only the objects built below take part.
        Host.Clear();

        // A door hinged to its frame
        Rigidbody door = Door();
        // No joint is added by this code; the HingeJoints on the door and its children are
        // searched for only after this step.
        Host.Step(0.2f);
        foreach (HingeJoint joint in door.GetComponentsInChildren<HingeJoint>())
            Console.WriteLine("hinge to " + joint.connectedBody.gameObject.name + ": anchor " + joint.anchor + ", axis " + joint.axis + ", limit " + joint.limits.max
                + ", break " + joint.breakForce + "/" + joint.breakTorque + ", motor " + joint.useMotor + " (speed " + joint.motor.targetVelocity
                + ", force " + joint.motor.force + ", free spin " + joint.motor.freeSpin + ")");
        // Counts the HingePoint components still present anywhere in the scene after the step.
        Console.WriteLine("hinge points left: " + UnityEngine.Object.FindObjectsOfType(typeof(HingePoint)).Length);

        // The box is made at z 10, tagged, and only then moved to z 1, so it already carries the
        // Player tag when it arrives by the door; moving it back to z 10 gives the "out" reading.
        GameObject player = Box("Player", new Vector3(0, 1, 10), Vector3.one, false);
        player.tag = "Player";
        player.transform.position = new Vector3(0, 1, 1);
        Host.Step(0.1f);
        Console.WriteLine("player in the trigger area: door motor " + door.GetComponent<HingeJoint>().motor.targetVelocity);
        player.transform.position = new Vector3(0, 1, 10);
        Host.Step(0.1f);
        Console.WriteLine("player out: door motor " + door.GetComponent<HingeJoint>().motor.targetVelocity);

        // Unity destroys an object at the end of a frame, so the 0.02 step is needed before the
        // connected body can read as gone; the further 1.1 step comes before the joint count and
        // the JointCleanup check.
        UnityEngine.Object.Destroy(GameObject.Find("Frame"));
        Host.Step(0.02f);
        Console.WriteLine("frame destroyed: joint body " + (door.GetComponent<HingeJoint>().connectedBody == null ? "none" : "kept"));
        Host.Step(1.1f);
        Console.WriteLine("after cleanup: joints " + door.GetComponentsInChildren<Joint>().Length + ", JointCleanup " + (door.GetComponent<JointCleanup>() != null));

        // An explosion with one box exposed and one behind a wall
        ExplosionInfo blast = new ExplosionInfo { BlastForce = 500, Position = new Vector3(50, 0, 0), Radius = 10 };
        // Exposed sits 3 units from the blast at (50,0,0) along x, inside the radius of 10. The
        // wall at (50,0,3), 0.5 deep, spans z 2.75 to 3.25 and x 48.5 to 51.5, so it crosses the
        // straight line from the blast to Shielded at (50,0,6) but not the line to Exposed.
        Rigidbody exposed = Body("Exposed", new Vector3(53, 0, 0), Vector3.one);
        Box("Wall", new Vector3(50, 0, 3), new Vector3(3, 3, 0.5f), false);
        Rigidbody shielded = Body("Shielded", new Vector3(50, 0, 6), Vector3.one);
        Console.WriteLine("exposed to the blast: " + exposed.gameObject.IsExposedToBlast(blast) + "; shielded: " + shielded.gameObject.IsExposedToBlast(blast));
        Console.WriteLine("blast force " + blast.BlastForce + ", adjusted by 3: " + blast.AdjustEffect(3).BlastForce);
        ExplosionHelper.ApplyForcesToDebris(exposed.gameObject, 0, blast);
        // The impact pushes from (50,0,10), 4 units from Shielded and so inside its radius of 10.
        ExplosionHelper.ApplyForcesToDebris(shielded.gameObject, 0, new ImpactInfo { AdditionalForce = 200, AdditionalForcePosition = new Vector3(50, 0, 10), AdditionalForceRadius = 10 });
        Console.WriteLine("debris velocity: exposed " + exposed.velocity + ", shielded after an impact " + shielded.velocity);

        // A launcher firing through a thin wall
        new GameObject("ObjectPool").AddComponent<ObjectPool>();
        Rigidbody cannonball = Body("Cannonball", Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f));
        cannonball.mass = 2;
        // Unity names an instantiated copy with "(Clone)" appended, and GameObject.Find skips
        // inactive objects, so the lookup after Launch can only return an active copy, never this
        // deactivated template.
        cannonball.gameObject.SetActive(false);
        GameObject launcher = new GameObject("Launcher");
        launcher.transform.position = new Vector3(100, 0, 0);
        // The wall's near face is at z 3.9, its centre of 4 less half its 0.2 depth; a
        // ForceCollisions object that crosses it within one physics step is put back at the hit
        // point on that face by its raycast.
        Box("ThinWall", new Vector3(100, 0, 4), new Vector3(2, 2, 0.2f), false);
        WeaponHelper.Launch(cannonball.gameObject, launcher.transform, 1, 200, true, true);
        Rigidbody launched = GameObject.Find("Cannonball(Clone)").rigidbody;
        Console.WriteLine("launched at " + launched.transform.position + ", velocity " + launched.velocity);
        Host.Step(0.06f);
        Console.WriteLine("stopped at the wall's face: " + launched.transform.position);
        WeaponType weapon = WeaponType.Cannonball;
        // "weapon " + weapon is evaluated before the assignment, so each line shows the current
        // weapon and then the one GetNext returns, which becomes current for the next pass.
        for (int i = 0; i < 3; i++)
            Console.WriteLine("weapon " + weapon + ", next " + (weapon = WeaponHelper.GetNext(weapon)));
    }

    /// <summary>A frame and a door beside it, with two HingePoints where they meet, the upper one first.</summary>
    public static Rigidbody Door()
    {
        Body("Frame", new Vector3(0, 1, 0), new Vector3(0.2f, 2, 0.2f));
        // The frame spans x -0.1 to 0.1 and the 1-wide door, centred at 0.6, spans 0.1 to 1.1, so
        // they meet at x 0.1; both hinge points, at local x -0.5, sit on that edge at heights 1.8
        // and 0.2.
        Rigidbody door = Body("Door", new Vector3(0.6f, 1, 0), new Vector3(1, 2, 0.1f));
        HingePoint(door, new Vector3(-0.5f, 0.8f, 0));
        HingePoint(door, new Vector3(-0.5f, -0.8f, 0));
        return door;
    }

    public static void HingePoint(Rigidbody door, Vector3 localPosition)
    {
        GameObject point = Box("HingePoint", Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f), true);
        point.transform.parent = door.transform;
        point.transform.localPosition = localPosition;
        point.AddComponent<HingePoint>();
    }

    public static Rigidbody Body(string name, Vector3 position, Vector3 size)
    {
        return Box(name, position, size, false).AddComponent<Rigidbody>();
    }

    public static GameObject Box(string name, Vector3 position, Vector3 size, bool trigger)
    {
        GameObject box = new GameObject(name);
        box.transform.position = position;
        BoxCollider collider = box.AddComponent<BoxCollider>();
        collider.size = size;
        collider.isTrigger = trigger;
        return box;
    }
}
