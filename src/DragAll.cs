/*
 * Drags objects on the movable layers with the left mouse button, keeping the offset between the
 * object and the cursor from the moment it was grabbed.
 */
using UnityEngine;

public class DragAll : MonoBehaviour
{
    Transform dragging;
    Vector3 offset;
    [SerializeField] LayerMask movableLayers;

    void Update()
    {
        if (Input.GetMouseButtonDown(0)){
            // A zero direction makes the 2D raycast act as a point test at the cursor, and the
            // result is true only when a collider was hit.
            var cols = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition),
                Vector2.zero,
                Mathf.Infinity,
                movableLayers);
            if (cols){ 
                dragging = cols.transform;
                // The stored offset stops the object's pivot from jumping to the cursor while it
                // is dragged.
                offset = dragging.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }
        }
        else if (Input.GetMouseButtonUp(0)){ dragging = null; }
        
        if (dragging != null){
            dragging.position = Camera.main.ScreenToWorldPoint(Input.mousePosition) + offset;
        }
    }
}
