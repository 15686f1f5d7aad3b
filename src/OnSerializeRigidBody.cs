/// <summary>Which rigidbody values get synchronized.</summary>
public enum OnSerializeRigidBody
{
    OnlyVelocity,
    OnlyAngularVelocity,
    All
}
