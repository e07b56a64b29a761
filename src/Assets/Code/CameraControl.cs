using UnityEngine;

public class CameraControl : MonoBehaviour 
{
	public float fAmplitude = 0.1f;
	public float fFrequency = 1.0f;

	// Use this for initialization
	void Start () 
	{
	}

	// Update is called once per frame
	void Update () 
	{
		// The phase comes from world z while local y is overwritten each frame. With the defaults,
		// the bob has a 0.1 height and repeats every 2π ≈ 6.28 units travelled on z.
		transform.localPosition = new Vector3 (transform.localPosition.x, 
			Mathf.Cos(transform.position.z * fFrequency) * fAmplitude, transform.localPosition.z);
	}
}
