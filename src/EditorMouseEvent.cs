/*
 * Static delegates form a shared hub for mouse and key events, and JTDynamicBase attaches to
 * OnKeyUp here. Because the fields are static, handlers stay attached across instances until
 * removed, which is why subscribers detach in OnDisable.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EditorMouseEvent : MonoBehaviour {

	/// <summary>
	/// All four mouse events use the MouseMoveAction signature of position and button.
	/// </summary>
	public static MouseMoveAction OnMouseMove;
	public static MouseMoveAction OnMouseUp;
	public static MouseMoveAction OnMouseDown;
	public static MouseMoveAction OnMouseDrag;
	public static KeyDownAction OnKeyDown;
	public static KeyUpAction OnKeyUp;

	public delegate void MouseMoveAction (Vector3 position, int button);
	public delegate void MouseUpAction (Vector3 position, int button);
	public delegate void MouseDownAction (Vector3 position, int button);
	public delegate void MouseDragAction (Vector3 position, int button);

	public delegate void KeyDownAction (KeyCode code);
	public delegate void KeyUpAction (KeyCode code);

	public bool run;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
