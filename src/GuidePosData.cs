using UnityEngine;

/// <summary>
/// A place the guide points at: a position and the rectangle around it.
/// </summary>
public class GuidePosData
{
    public Vector3 Position;
    public Rect Rect;

    public GuidePosData(Vector3 position, Rect rect)
    {
        Position = position;
        Rect = rect;
    }
}
