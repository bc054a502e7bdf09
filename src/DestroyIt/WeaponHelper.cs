using UnityEngine;
using System.Collections;
using System.Linq;

namespace DestroyIt
{
    /// <summary>
    /// Static helpers for spawning pooled projectiles and stepping through weapon types.
    /// </summary>
    public static class WeaponHelper
    {
        /// <summary>
        /// Launches the specified weapon in a straight line from the option launcher position.
        /// </summary>
        /// <param name="weaponPrefab">The weapon prefab to launch.</param>
        /// <param name="weaponLauncher">The weapon launcher (where the projectile comes from.)</param>
        /// <param name="startDistance">Offset distance from weaponLauncher to start projectile.</param>
        /// <param name="initialVelocity">The initial velocity (projectile speed). Only applies is the prefab has a Rigidbody.</param>
        /// <param name="forceCollisions">if set to <c>true</c>, the projectile will check for missed collisions.</param>
        /// <param name="randomRotation">if set to <c>true</c> [random rotation].</param>
        public static void Launch(GameObject weaponPrefab, Transform weaponLauncher, float startDistance, float initialVelocity, bool forceCollisions, bool randomRotation)
        {
            // Determine the new rotation (incoming particle system transform from weaponLauncher).
            Quaternion newRotation = randomRotation ? Random.rotation : weaponLauncher.rotation;

            // Determine the new position (incoming particle at distance from weaponLauncher).
            Vector3 newPosition = weaponLauncher.TransformPoint(Vector3.forward * startDistance);

            // Spawn the weapon.
            GameObject newWeaponProjectile = ObjectPool.Instance.Spawn(weaponPrefab, newPosition, newRotation);

            // Add the ForceCollisions component if it doesn't yet exist.
            if (forceCollisions && newWeaponProjectile.GetComponent<ForceCollisions>() == null)
                newWeaponProjectile.AddComponent<ForceCollisions>();

            // If it's a rigidbody projectile, snap it to the weapon's forward vector.
            if (newWeaponProjectile.rigidbody != null)
            {
                // Need to clear out the rigidbody velocity in case another force is being applied to the object (i.e. gravity) before applying the new force. This prevents the object from going in a different direction and prevents the jitters from forces being applied in multiple directions.
                newWeaponProjectile.rigidbody.velocity = Vector3.zero;

                // Direction always comes from the launcher's forward vector, so a projectile with
                // a random rotation still flies straight ahead. An impulse changes velocity by
                // force divided by mass, so the impulse is scaled by the mass to give the
                // projectile speed asked for. A value of zero or less leaves the projectile at rest.
                if (initialVelocity > 0) 
                    newWeaponProjectile.rigidbody.AddForce(weaponLauncher.forward * initialVelocity * newWeaponProjectile.rigidbody.mass, ForceMode.Impulse);
            }            
        }

        /// <summary>
        /// Order follows Enum.GetValues, which sorts by underlying value. After the last value, or
        /// for a value not defined in the enum, this returns default(WeaponType).
        /// </summary>
        public static WeaponType GetNext(WeaponType currentWeaponType)
        {
            // Convert the current weapon type to an array of values and get the item after the current.
            WeaponType nextWeaponType = System.Enum.GetValues(typeof(WeaponType))
                                                    .Cast<WeaponType>() // Cast the array to an IEnumerable (needed when using the SkipWhile method).
                                                    .SkipWhile(e => e != currentWeaponType) // Skip records until we get to our current enum type.
                                                    .Skip(1) // Now skip the current one to get the next enum in the list.
                                                    .FirstOrDefault(); // Take the first one found. This will be the next record in the enum after our current enum type — and if it's the last one, it will just return the default enum value (0).

            return nextWeaponType;
        }
    }
}
