using UnityEngine;

// A rectangle of the 600x1024 layout, y counted from the bottom: (x0, y0) to (x1, y1).
public class TouchPoint
{
    public Vector2 startPoint;

    public Vector2 endPoint;

    public TouchPoint(float x0, float y0, float x1, float y1)
    {
        startPoint = new Vector2(x0, y0);
        endPoint = new Vector2(x1, y1);
    }
}
