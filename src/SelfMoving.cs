using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// The fields are exposed for the inspector only. Start and Update do nothing.
/// </summary>
public class SelfMoving : MonoBehaviour
{
    public string axisy;
    public float amount = 2.0f;
    public float time = 0.1f;
    
    // Use this for initialization
    void Start ()
    {


    }
    
    // Update is called once per frame
    void Update ()
    {
    }
}
