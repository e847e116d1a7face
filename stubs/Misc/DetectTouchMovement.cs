// Stand-in for the DetectTouchMovement helper: the pinch and turn of two moving touches since the last frame.
using System;
using UnityEngine;

public static class DetectTouchMovement
{
    public static float pinchDistanceDelta;
    public static float turnAngleDelta;

    // With two touches of which one moved: the change of their distance, and of the angle of the line
    // between them (degrees); 0 otherwise.
    public static void Calculate()
    {
        pinchDistanceDelta = turnAngleDelta = 0f;
        Touch[] touches = Input.touches;
        if (touches.Length != 2 || (touches[0].phase != TouchPhase.Moved && touches[1].phase != TouchPhase.Moved)) return;
        Vector2 a = touches[0].position, b = touches[1].position;
        Vector2 a0 = a - touches[0].deltaPosition, b0 = b - touches[1].deltaPosition;
        pinchDistanceDelta = (a - b).magnitude - (a0 - b0).magnitude;
        double turn = (Math.Atan2(b.y - a.y, b.x - a.x) - Math.Atan2(b0.y - a0.y, b0.x - a0.x)) * 180 / Math.PI;
        turnAngleDelta = (float)(turn - 360 * Math.Round(turn / 360));
    }
}
