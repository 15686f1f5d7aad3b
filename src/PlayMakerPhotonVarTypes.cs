/// <summary>Variable types that can be synchronized from PlayMaker.</summary>
public enum PlayMakerPhotonVarTypes
{
    Bool,
    Int,
    Float,
    String,
    Vector2,
    Vector3,
    Quaternion,
    Rect,
    Color
}
