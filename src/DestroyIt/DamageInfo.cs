namespace DestroyIt
{
    using UnityEngine;

    /// <summary>
    /// An explosion: its force, where it happens, how far it reaches and how much it lifts.
    /// </summary>
    public class ExplosionInfo
    {
        public float BlastForce;
        public Vector3 Position;
        public float Radius;
        public float UpwardModifier;
    }

    /// <summary>
    /// An impact, with an optional push away from a point.
    /// </summary>
    public class ImpactInfo
    {
        public float AdditionalForce;
        public Vector3 AdditionalForcePosition;
        public float AdditionalForceRadius;
    }

    /// <summary>
    /// The weapons that can be launched, in the order WeaponHelper.GetNext steps through them.
    /// </summary>
    public enum WeaponType
    {
        Cannonball,
        Rocket,
        Missile
    }
}
