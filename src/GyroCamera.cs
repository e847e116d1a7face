/*
 * Tilts the camera slightly with the device gyroscope, relative to its starting local rotation,
 * easing toward the target each frame.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class GyroCamera : MonoBehaviour
{
    private Transform mTrans;
    private Quaternion mStart;
    public Vector2 degrees = new Vector2(5f, 5f);
    public float range = 1f;
    private Vector2 mRot = Vector2.zero;

    void Awake() { }

    void Start()
    {
        mTrans = transform;
        mStart = mTrans.localRotation;
    }

    void Update()
    {
        float delta = Time.deltaTime;
        // Range is floored at 0.1 so the division below stays bounded.
        if (range < 0.1f) range = 0.1f;

        Quaternion att = Input.gyro.attitude;

        // X is offset by 0.3 and clamped unevenly to [-1.3, 0.7]; for example, att.x 0.5 with
        // range 1 gives 0.2, which settles at -1 degree of pitch with degrees.x 5.
        float rotationX = Mathf.Clamp((att.x-0.3f) / range, -1.3f, 0.7f);
        float rotationY = Mathf.Clamp(att.y / range, -1.0f, 1.0f);
        
        mRot = Vector2.Lerp(mRot, new Vector2(rotationX, rotationY), delta * 3f);
        mTrans.localRotation = mStart * Quaternion.Euler(-mRot.x * degrees.x, -mRot.y * degrees.y, 0f);
    }
}
