/*
 * On start, jumps the object to a fixed coordinate on one axis, then tweens it linearly to
 * targetMove over one second.
 */
using UnityEngine;

public class SetPosition : MonoBehaviour {

	public TypeMove type;
	public float targetMove;

	public enum TypeMove
	{
		Ngang,
		Doc
	}

	// Use this for initialization
	void Start () {

		// Ngang moves along x from -20 and Doc along y from 20; the other axis keeps its value and
		// z becomes 0.
		if (type == TypeMove.Ngang) {
			transform.position = new Vector3 (-20f, transform.position.y);
			iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (targetMove, transform.position.y, 0f), "time", 1f, "easetype", iTween.EaseType.linear));
		} else {
			transform.position = new Vector3 (transform.position.x, 20f);
			iTween.MoveTo (gameObject, iTween.Hash("position",new Vector3 (transform.position.x, targetMove, 0f),"time", 1f, "easetype", iTween.EaseType.linear));
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
