namespace DestroyIt
{
    using UnityEngine;

    /// <summary>
    /// Catches the hits that a fast object would pass through between two physics steps: each step
    /// a ray is cast from its last position to its current one, and on a hit the object is put at
    /// the hit point and stopped there.
    /// </summary>
    public class ForceCollisions : MonoBehaviour
    {
        private Vector3 lastPosition;

        void Start()
        {
            lastPosition = transform.position;
        }

        void FixedUpdate()
        {
            Vector3 travelled = transform.position - lastPosition;
            RaycastHit hit;
            // The object's own collider, around its current position, is not a hit.
            if (travelled.magnitude > 0 && Physics.Raycast(lastPosition, travelled, out hit, travelled.magnitude)
                && hit.collider.gameObject != gameObject)
            {
                transform.position = hit.point;
                if (rigidbody != null)
                    rigidbody.velocity = Vector3.zero;
            }

            lastPosition = transform.position;
        }
    }
}
