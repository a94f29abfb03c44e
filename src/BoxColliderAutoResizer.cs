/*
 * Each frame, sizes this object's BoxCollider to a fraction of a reference size. The reference is
 * either masterObject's local scale or the screen resolution in pixels. It runs in edit mode too,
 * so the collider follows changes in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BoxColliderAutoResizer : MonoBehaviour
{
    public Transform masterObject;
    /// <summary>
    /// Per-axis multipliers. An axis at 0.001 or below keeps the collider's current size on that
    /// axis.
    /// </summary>
    public Vector2 relativeScale = new Vector2(0,0);

    private Transform masterTrans;
    
    private BoxCollider targetCollider;
    
    // Use this for initialization
    private void Start()
    {
        if (masterObject)
        {
            masterTrans     = masterObject.transform;
        }
        
        targetCollider = GetComponent<BoxCollider>();
        if (!targetCollider)
        {
            throw new MissingComponentException("Error: targetCollider must not be NULL");
        }
    }
    
    // Update is called once per frame
    private void Update()
    {
        if (!targetCollider)
        {
            return;
        }

        Vector2 scale   = new Vector2(0,0);

        if (masterTrans)
        {
            scale.x = masterTrans.localScale.x;
            scale.y = masterTrans.localScale.y;
        }
        else
        {
            scale.x = Screen.width;
            scale.y = Screen.height;
        }

	    // For example, relativeScale (0.5, 0) on an 800x600 screen sets x to 400 and leaves y
	    // unchanged. Assigning a Vector2 converts implicitly to a Vector3 with z of 0.
	    targetCollider.size = new Vector2((relativeScale.x > 0.001f) ? scale.x * relativeScale.x : targetCollider.size.x, 
                                      (relativeScale.y > 0.001f) ? scale.y * relativeScale.y : targetCollider.size.y);
    }
}
