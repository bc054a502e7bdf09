namespace DestroyIt
{
    using UnityEngine;

    /// <summary>
    /// Sits on the door's trigger area and drives the hinge motor forward while the player is
    /// inside and backward otherwise.
    /// </summary>
    public class DoorOpener : MonoBehaviour
    {

        public HingeJoint motorizedJoint;
        private int openVelocity;
        private int closeVelocity;
        private bool isDoorOpen;

        private void Update()
        {
            if (motorizedJoint == null) return;

            // Both speeds are read from the motor once it is assigned. For example, a target of
            // 200 gives 200 to open and -200 to close. A motor target of 0 leaves both at 0, so
            // they are read again every frame.
            if (openVelocity == 0 || closeVelocity == 0)
            {
                openVelocity = Mathf.RoundToInt(motorizedJoint.motor.targetVelocity);
                closeVelocity = Mathf.RoundToInt(motorizedJoint.motor.targetVelocity * -1);
            }

            // JointMotor is a struct, so it is copied, edited and assigned back. This only happens
            // when the rounded target actually changes.
            if (isDoorOpen)
            {
                if (Mathf.RoundToInt(motorizedJoint.motor.targetVelocity) != openVelocity)
                {
                    JointMotor motor = motorizedJoint.motor;
                    motor.targetVelocity = openVelocity;
                    motorizedJoint.motor = motor;
                }
            }
            else
            {
                if (Mathf.RoundToInt(motorizedJoint.motor.targetVelocity) != closeVelocity)
                {
                    JointMotor motor = motorizedJoint.motor;
                    motor.targetVelocity = closeVelocity;
                    motorizedJoint.motor = motor;
                }
            }
        }

        /// <summary>
        /// Using Stay rather than Enter keeps the door flagged open on every physics step while the
        /// player remains inside.
        /// </summary>
        void OnTriggerStay(Collider collider)
        {
            if (collider.tag == "Player")            
                isDoorOpen = true;            
        }

        void OnTriggerExit(Collider collider)
        {
            if (collider.tag == "Player")
                isDoorOpen = false;
        }
    }

    /// <summary>
    /// HingePoints are created when a new hinge group is detected after a game object is destroyed. They take the place of the game object that's being destroyed.
    /// </summary>
    public class HingePoint : MonoBehaviour
    {
        public int breakForce = 22;
        public int breakTorque = 15;
        public int openSpeed = 200;
        public int openForce = 10;
        public Vector3 triggerCollider = new Vector3(4.5f, 2.5f, 7f);
        private bool isFirstHinge;

        void Awake()
        {
            // Only contacts within 0.1 seconds of creation can become hinges, because the point
            // removes itself after that, hinge or not.
            Destroy(gameObject, 0.1f);
        }

        void OnTriggerEnter(Collider otherCollider)
        {
            // The hinged body is the one attached to this hinge point's own collider.
            Rigidbody thisRigidBody = collider.attachedRigidbody;
            Rigidbody otherRigidBody = otherCollider.attachedRigidbody;

            // Only solid colliders with a rigidbody can be hinged to, so trigger areas, including
            // the one added below, are ignored.
            if (otherRigidBody == null) return;
            if (otherCollider.isTrigger) return;

            // If the Rigidbody group that's attached to this hinge doesn't have a HingeJoint, we know it's the first hinge (so it will be our motorized joint to push the doors open).
            if (thisRigidBody.gameObject.GetComponent<HingeJoint>() == null)
                isFirstHinge = true;

            // Add the door opening trigger if it isn't already there.
            if (otherRigidBody.transform.FindChild("trigger area") == null)
            {
                GameObject triggerArea = new GameObject("trigger area");
                triggerArea.transform.parent = otherRigidBody.transform;
                triggerArea.transform.localPosition = Vector3.zero;
                triggerArea.AddComponent<DoorOpener>();

                BoxCollider newTriggerCollider = triggerArea.AddComponent<BoxCollider>();
                newTriggerCollider.size = triggerCollider;
                newTriggerCollider.isTrigger = true;
            }

            // Add a new HingeJoint component to the rigidbody at the collision point.
            HingeJoint hingeJoint = thisRigidBody.gameObject.AddComponent<HingeJoint>();

            // Attach motor (if first hinge) or free spin motor (if additional hinge point).
            JointMotor jointMotor = new JointMotor();
            if (isFirstHinge == false)
                jointMotor = new JointMotor { freeSpin = true };
            else
            {
                jointMotor = new JointMotor { force = openForce, targetVelocity = openSpeed };
                // Only the first hinge is motorized. DoorOpener gets this joint so it can reverse
                // the motor.
                otherRigidBody.transform.FindChild("trigger area").GetComponent<DoorOpener>().motorizedJoint = hingeJoint;  // Set this hinge joint to the sensor trigger area (door collider).
            }

            // Set the hinge joint properties.
            hingeJoint.breakForce = breakForce;
            hingeJoint.breakTorque = breakTorque;
            hingeJoint.connectedBody = otherRigidBody;
            // The z component is dropped, so the hinge sits on the piece's x/y plane and turns
            // about the vertical axis set below.
            hingeJoint.anchor = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, 0); // The anchor needs to be set to the contact point, excluding the z-axis.
            hingeJoint.axis = new Vector3(0, 1, 0);
            hingeJoint.limits = new JointLimits { max = 90 };
            hingeJoint.motor = jointMotor;

            // Additional hinges keep their free-spinning motor switched off and simply follow the
            // driven one.
            if (isFirstHinge) hingeJoint.useMotor = true;

            // Add the JointCleanup method to the rigidbody if it's not already there.
            if (thisRigidBody.gameObject.GetComponent<JointCleanup>() == null)
                thisRigidBody.gameObject.AddComponent<JointCleanup>();

            // Destroy the hinge point; it will get replaced by a physics joint.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// JointCleanup checks for broken hinge joints (disconnected) so they can be removed from the structure.
    /// </summary>
    public class JointCleanup : MonoBehaviour
    {
        /// <summary>
        /// The joints are checked twice a second instead of every frame.
        /// </summary>
        private const float updateFrequency = 0.5f;
        private float nextUpdate = 0;

        void Start()
        {
            nextUpdate = Time.time + updateFrequency;
        }

        private void Update()
        {
            if (Time.time > nextUpdate)
            {
                Joint[] joints = this.gameObject.GetComponentsInChildren<Joint>();
                if (joints.Length > 0)
                {
                    for (var i = 0; i < joints.Length; i++)
                    {
                        // A joint whose connected body no longer exists is removed.
                        if (joints[i].connectedBody == null)
                            Destroy(joints[i]);
                    }
                }
                else
                {
                    // Once no joints remain, the component removes itself and the checks stop.
                    Destroy(this);
                }

                nextUpdate = Time.time + updateFrequency;
            }
        }
    }
}
