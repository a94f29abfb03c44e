/*
 * Ties an object's local position to a position given in percent of the screen, measured from
 * zeroPoint or from zeroObject's position, and runs in edit mode too. The tie works both ways:
 * changing relativePos moves the transform, and moving the transform by hand rewrites relativePos.
 * The z of relativePos holds a code for the mirror and flip flags, so changing a flag also counts
 * as a change.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FullScreenRelativeMove : MonoBehaviour
{
	public Transform zeroObject;	//if null uses zeroPoint = Vector3.zero;
	public Vector3 zeroPoint = Vector3.zero;
	public Vector3 relativePos = new Vector3(0, 0, 0);
	public bool mirrorHorizontal = false;	//mirror in Unity editor, screen relative movement always works
	public bool mirrorVertical = false;		//mirror in Unity editor, screen relative movement always works
	public bool flipXY = false;
	/// <summary>
	/// Its z of 0 never equals a flag code, which is always odd, so the first Update sets the
	/// position.
	/// </summary>
	private Vector3 relativePosSaved = new Vector3(-1, -1); //global name to update
	private Vector3 localPosSaved;
	private Transform trans;
	
	
	//------------------------------------------------
	void Start()
	{
		trans = transform;
		localPosSaved = trans.localPosition;
	}
	
	
	//------------------------------------------------
	public void ForceUpdatePosition()
	{
		// No flag code reaches 12345, so the next Update recomputes the position.
		relativePosSaved.z = 12345;	//force update
	}
	
	
	//------------------------------------------------
	void Update()
	{
		int mirrH = mirrorHorizontal ? -1 : 1;
		int mirrV = mirrorVertical ? -1 : 1;
		// No mirror and no flip gives 1 + 2 + 8 = 11, and mirrorHorizontal alone gives -1 + 2 + 8
		// = 9.
		relativePos.z = mirrH + (mirrV << 1) + ((flipXY ? 0 : 1) << 3);
		if (relativePos != relativePosSaved)
		{
			float pixelSizeAdjustment;
			relativePosSaved = relativePos;
			pixelSizeAdjustment = UIRoot.GetPixelSizeAdjustment(gameObject);
			// With x at 75, a screen 1024 wide and an adjustment of 1, the offset is 768 units
			// from the zero point; flipXY swaps the axes.
			localPosSaved.x = mirrH * (!flipXY ? relativePos.x : relativePos.y) * Screen.width * pixelSizeAdjustment / 100f;
			localPosSaved.y = mirrV * (!flipXY ? relativePos.y : relativePos.x) * Screen.height * pixelSizeAdjustment / 100f;
			localPosSaved.z = trans.localPosition.z;
			if (zeroObject)
			{
				zeroPoint = zeroObject.localPosition;
			}
			localPosSaved += zeroPoint;
			trans.localPosition = localPosSaved;
		}
		else if (localPosSaved != trans.localPosition)
		{   //move manual
			Vector3 pos;
			float pixelSizeAdjustment;
			pos = localPosSaved = trans.localPosition;
			if (zeroObject)
			{
				zeroPoint = zeroObject.localPosition;
			}
			pos -= zeroPoint;
			pixelSizeAdjustment = UIRoot.GetPixelSizeAdjustment(gameObject);
			relativePosSaved.x = mirrH * (!flipXY ? pos.x : pos.y) * 100f / Screen.width / pixelSizeAdjustment;
			relativePosSaved.y = mirrV * (!flipXY ? pos.y : pos.x) * 100f / Screen.height / pixelSizeAdjustment;
			relativePos = relativePosSaved;
		}
	}
}
