/// <summary>
/// Holds one plane in a static field, which is null until assigned.
/// </summary>
public class PlayerPlanes
{
    public static PlayerPlane playerPlane;
}
