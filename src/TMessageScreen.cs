/*
 * Awake looks up the MessageText descendant, so the object must hold one or setMessage fails. The
 * opener then sets the text, callback and return position, and calls focusScreen. From then on,
 * Escape or the OK handler undoes the focus once.
 */
using UnityEngine;

/// <summary>
/// Message box shown over another screen; its OK button, or back while focused, returns the camera
/// and sends the callback to the screen that opened it.
/// </summary>
public class TMessageScreen : MonoBehaviour {
	protected tk2dTextMesh	messageText;
	/// <summary>
	/// Stays at (0, 0, 0) until setCameraPositionOnBack is called, and onOkHandler moves the camera
	/// there regardless.
	/// </summary>
	protected Vector3		cameraPositionOnBack;
	protected GameObject	targetObject;
	protected string		methodName		= string.Empty;
	public bool				focused;
	
	private void Awake () {
		messageText = TUtils.findChild(gameObject, "MessageText").GetComponent<tk2dTextMesh>();
		focused = false;
	}
	
	private void Update () {
		if (Input.GetKeyDown(KeyCode.Escape) && focused) {
			onOkHandler();
		}
	}
	
	public void setMessage (string text) {
		messageText.text = text;
		messageText.Commit();
	}
	
	public void setCallBack (GameObject targetObject, string methodName) {
		this.targetObject = targetObject;
		this.methodName = methodName;
	}
	
	public void setCameraPositionOnBack (float x, float y, float z) {
		cameraPositionOnBack.x = x;
		cameraPositionOnBack.y = y;
		cameraPositionOnBack.z = z;
	}
	
	public void focusScreen () {
		// Only x and y follow the screen, and the camera keeps its own z.
		Vector3 vectorT = Camera.main.transform.position;
		vectorT.x = transform.position.x;
		vectorT.y = transform.position.y;
		Camera.main.transform.position = vectorT;
		
		focused = true;
	}
	
	private void onOkHandler () {
		// Clearing focused makes a second press do nothing. A null target or empty method name
		// skips the callback but still restores the camera.
		if (focused) {
			Camera.main.transform.position = cameraPositionOnBack;
			focused = false;
			if (targetObject != null && methodName != string.Empty) {
				targetObject.SendMessage(methodName);
			}
		}
	}
}
