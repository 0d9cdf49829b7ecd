using UnityEngine;

public class MoveMat : MonoBehaviour {

	private Vector3 center;



	// Use this for initialization
	void Start () {
		center = this.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		// The eye is drawn 0.02 units from its start position, in the direction of the pointer.
		// The start position is local, so the pointer is taken into the parent's space too.
		Vector3 mouse = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		if (transform.parent != null) {
			mouse = transform.parent.InverseTransformPoint (mouse);
		}
		mouse.z = 0;

		Vector3 direct = mouse - center;
		direct = direct / direct.magnitude;
		direct = direct * 0.02f;
		this.transform.localPosition = center + direct;


	}
}
