/*
 * Moves the camera from the pose of the "CameraStart" object to that of "CameraEnd" over lerp_time
 * seconds while Action is set; Reset restarts the timer.
 */
using UnityEngine;

public class WheelCamera : MonoBehaviour
{
	public bool Action { get; set; }

    private Transform startTransform;
    private Transform endTransform;
    private float startTime;
    public float lerp_time =8.0f;

    public void Reset()
    {
        startTime = Time.time;
    }	
	
    void Start ()
    {
        startTransform = GameObject.Find("CameraStart").transform;
        endTransform = GameObject.Find("CameraEnd").transform;

        transform.position = startTransform.position;
        transform.rotation = startTransform.rotation;

        Reset ();

        Action = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if(!Action) return;

	    float progress = Mathf.Clamp((Time.time - startTime) / lerp_time, 0, 1);
	    // Cosine easing starts and ends slowly: a linear progress of 0.25 becomes (1 − cos(π/4))/2
	    // ≈ 0.146, while 0.5 stays 0.5.
	    progress = (1 - Mathf.Cos(progress * Mathf.PI))/2;
	    transform.position = Vector3.Lerp(startTransform.position, endTransform.position, progress);
	    transform.rotation = Quaternion.Slerp(startTransform.rotation, endTransform.rotation, progress);
	}
}
