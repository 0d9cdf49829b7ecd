/*
 * Follows the mouse at 10 units in front of the camera. When enabled as TEXT or DEL, it turns on
 * each listed DrawnFinal, sets its mode and gives it this object's first child as the pen, so
 * those canvases draw there on every frame; TEXT also hands them texTure as the cover. Disabling
 * turns them off, and NORMAL touches none.
 */
using UnityEngine;
using System;

public class ItemPrefabs : MonoBehaviour {
	public DrawnFinal[] drawFinal;
	public Texture2D texTure;
	public enum Type{
		NORMAL,
		TEXT,
		DEL
	};
    public Type type;
	void Start () {
	}
	
	void Update () {
		Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);
		transform.position = Camera.main.ScreenToWorldPoint(mousePos);
	}

	void OnEnable(){
		if (type == Type.TEXT) {
			for (int i = 0; i < drawFinal.Length; i++) {
				drawFinal[i].enabled = true;
				drawFinal[i].mode = DrawnFinal.MODE.TEXT;
				drawFinal[i].coverTex = texTure;
				drawFinal[i].pen = transform.GetChild(0);
			}
		} else {
			if (type == Type.DEL) {
			for (int i = 0; i < drawFinal.Length; i++) {
					drawFinal[i].enabled = true;
					drawFinal[i].mode = DrawnFinal.MODE.DEL;
					drawFinal[i].pen = transform.GetChild(0);
				}
			}
		}
	}

	void OnDisable(){
		if (type == Type.TEXT || type == Type.DEL) {
			for (int i = 0; i < drawFinal.Length; i++) {
				drawFinal[i].enabled = false;
			}
		}
	}
}
