/*
 * Scales its object once at start so that its y scale follows the screen's width-to-height ratio.
 */
using UnityEngine;

public class ResizeManager : MonoBehaviour {
	private Transform myTrans;
	public Vector2 scaleOnRatio1 = new Vector2(0.1f, 0.1f);
	private float widthHeightRatio;
	
	// Use this for initialization
	void Start () {
		myTrans = transform;
		SetScale();
	}

	private void SetScale()
	{
		// The float cast avoids integer division. On a 1920x1080 screen the ratio is about 1.78,
		// so y becomes about 0.178 while x stays 0.1.
		widthHeightRatio = (float)Screen.width/Screen.height;
		myTrans.localScale = new Vector3 (scaleOnRatio1.x, widthHeightRatio*scaleOnRatio1.y, 1);
	}
}
