/*
 * Moves the object along offset from its starting local position and back, following motionCurve
 * once per cycle of cycleTime seconds.
 */
using UnityEngine;

public class SlideMotion : MonoBehaviour 
{
	public Vector3  offset     = Vector3.up;
	public float    cycleTime  = 4.0f;
    public AnimationCurve motionCurve = new AnimationCurve
    (
        new Keyframe(0f,0f),
        new Keyframe(0.5f,1f),
        new Keyframe(1f,0f)
    );

    Vector3 startPos;
	float   phase;

	void Awake()
	{
		startPos = this.transform.localPosition;
		phase    = Random.value; // random start phase
	}

	void Update ()
	{
		float cycleSpeed = 1;
		// With cycleTime at 4 the phase grows by 0.25 per second and Repeat wraps it into the
		// range 0 to 1, so cycleTime must not be zero.
		phase += cycleSpeed * Time.deltaTime / cycleTime;
	    phase = Mathf.Repeat(phase, 1.0f);
		float t = motionCurve.Evaluate(phase);
        transform.localPosition = Vector3.Lerp(startPos, startPos + offset, t);
	}
}
