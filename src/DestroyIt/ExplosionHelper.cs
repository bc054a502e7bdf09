using UnityEngine;
using System.Linq;


/// <summary>
/// Contains helper methods specific to DestroyIt.
/// </summary>
namespace DestroyIt
{
    /// <summary>
    /// Provides helper methods for creating a realistic explosion effect.
    /// </summary>
    public static class ExplosionHelper
    {
        /// <summary>
        /// Determines whether this game object is exposed to the blast, i.e. a ray cast from the explosion toward it hits one of its colliders.
        /// </summary>
        /// <param name="gameObj">The game object.</param>
        /// <param name="explosion">The explosion information.</param>
        /// <returns>True if the ray from the explosion hits one of this game object's colliders.</returns>
        public static bool IsExposedToBlast(this GameObject gameObj, ExplosionInfo explosion)
        {
            // First, cast a ray from the explosion position toward the center of the game object; if we hit it, then it's exposed, so return true;
            RaycastHit hit;
            // The ray length is the blast radius, so an object farther away is never exposed. Only
            // the first collider along the line counts, so anything in between shields the object.
            if (Physics.Raycast(explosion.Position, (gameObj.transform.position - explosion.Position), out hit, explosion.Radius))
            {
                // Child colliders are included because the ray may hit a child collider rather
                // than the root object's own.
                foreach (Collider childCollider in gameObj.GetComponentsInChildren<Collider>())
                {
                    if (hit.collider == childCollider)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adjusts the explosion force based on the relative importance of the explosion effect.
        /// </summary>
        /// <param name="effectAmount">The % of the full explosion effect to use (from 0 to 2.)</param>
        /// <param name="explosion">The explosion.</param>
        /// <returns>A modified ExplosionInfo object.</returns>
        public static ExplosionInfo AdjustEffect(this ExplosionInfo explosion, float effectAmount)
        {
            // Keeps the scale between 0 and 2. For example, a BlastForce of 500 with effectAmount
            // 3 becomes 1000. A new object is returned, so the caller's explosion keeps its force.
            effectAmount = Mathf.Clamp(effectAmount, 0f, 2f);
            return new ExplosionInfo()
            {
                BlastForce = explosion.BlastForce * effectAmount,
                Position = explosion.Position,
                Radius = explosion.Radius,
                UpwardModifier = explosion.UpwardModifier
            };
        }

        /// <summary>
        /// Applies the force to debris.
        /// </summary>
        /// <param name="destroyedObj">The destroyed (debris) object.</param>
        /// <param name="velocityReduction">How much to reduce the velocity of the debris</param>
        /// <param name="damageInfo">The damage information.</param>
        public static void ApplyForcesToDebris<T>(GameObject destroyedObj, float velocityReduction, T damageInfo)
        {
            // Destroyed objects that left no debris get no force.
            if (destroyedObj == null) return;

            Rigidbody[] explosionRigidBodies = destroyedObj.GetComponentsInChildren<Rigidbody>();

            // Apply explosion force (for explosion damage only).
            if (damageInfo.GetType() == typeof(ExplosionInfo))
            {
                // This block runs only when the runtime type is exactly ExplosionInfo, so a
                // subclass gets no blast force.
                ExplosionInfo explosion = damageInfo as ExplosionInfo;

                foreach (Rigidbody explosionRigidBody in explosionRigidBodies)
                    explosionRigidBody.AddExplosionForce(explosion.BlastForce, explosion.Position, explosion.Radius, explosion.UpwardModifier);
            }

            // Apply additional force (for impact damage only).
            if (damageInfo.GetType() == typeof(ImpactInfo))
            {
                ImpactInfo impact = damageInfo as ImpactInfo;

                // A zero or negative AdditionalForce skips the push. The upward modifier is 0, so
                // the force is purely radial from AdditionalForcePosition.
                if (impact.AdditionalForce > 0)
                {
                    foreach (Rigidbody explosionRigidBody in explosionRigidBodies)
                        explosionRigidBody.AddExplosionForce(impact.AdditionalForce, impact.AdditionalForcePosition, impact.AdditionalForceRadius, 0f);
                }
            }
        }
    }
}
