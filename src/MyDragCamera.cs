using UnityEngine;

[ExecuteInEditMode, AddComponentMenu("NGUI/Interaction/Drag Camera")]
public class MyDragCamera : IgnoreTimeScale{
	public MyDraggableCamera draggableCamera;

	[HideInInspector][SerializeField] Component target;

	/// <summary>
	/// A serialized target supplies the camera, which is added to it if missing; target is then
	/// cleared so this lookup runs only once.
	/// </summary>
	void Awake ()
	{
		if (target != null)
		{
			if (draggableCamera == null)
			{
				draggableCamera = target.GetComponent<MyDraggableCamera>();

				if ( draggableCamera == null ) {
					draggableCamera = target.gameObject.AddComponent<MyDraggableCamera>();
				}
				
			}

			target = null;
		}
		else if (draggableCamera == null)
		{
			// With neither target nor an assigned camera, the nearest MyDraggableCamera up the
			// hierarchy is used.
			draggableCamera = NGUITools.FindInParents<MyDraggableCamera>(gameObject);
		}
	}

	void OnPress (bool isPressed) {
		// Input is forwarded only while this component is enabled, its object is active and a
		// camera is known.
		if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null){
			draggableCamera.Press(isPressed);
		}
	}

	void OnDrag (Vector2 delta) {
		if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null){
			draggableCamera.Drag(delta);
		}
	}

	void OnScroll (float delta) {
		if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null){
			draggableCamera.Scroll(delta);
		}
	}
}
