/*
 * Draws a translucent red 75 by 75 box at ground level in the Scene view, in edit mode as well as
 * play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GuiHelper : MonoBehaviour 
{
	// private
	private Vector3 downPlane;
	private Vector3 downPlaneSize;
	private Color colorSolid;
	private Color colorTrans;
	
	// methods
	void Start () 
	{
		downPlane = new Vector3(0f, 0f, 0f);
		downPlaneSize = new Vector3(75f, 0.01f, 75f);
		colorTrans = new Color(1f, 0f, 0f, 0.2f);
	}
	
	void OnDrawGizmosSelected()
	{
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = colorTrans;
		// Only x follows the main camera; y and z stay at 0.
		downPlane.x = Camera.main.transform.position.x;
		Gizmos.DrawWireCube(downPlane, downPlaneSize);
		Gizmos.DrawCube(downPlane, downPlaneSize);
	}

	// Update is called once per frame
	void Update () 
	{
	}
}
