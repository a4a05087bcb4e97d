/*
 * Controls the map camera. The scroll wheel sets a target orthographic size clamped between
 * minZoom and maxZoom, and SmoothDamp eases toward it. A left drag pans the camera unless the
 * press began over UI. Both keep the view inside the map sprite's bounds, which are computed once
 * in Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NewBehaviourScript : MonoBehaviour
{
    [SerializeField] public float zoomMultiplier = 4f;
    [SerializeField] public float maxZoom = 8f;
    [SerializeField] public float minZoom = 2f;
    [SerializeField] public float smoothTime = 0.25f;
    float zoom;
    [SerializeField] public float velocity;
    [SerializeField] Camera cam;

    // Panning
    [SerializeField] SpriteRenderer mapRenderer;
    Vector3 dragOrigin;
    float mapMinX, mapMaxX, mapMinY, mapMaxY;
    bool allowPan = true;

    void Awake(){
        // The bounds are taken around the transform position, so they match the sprite only when
        // its pivot is centred. They are not updated if the map moves later.
        mapMinX = mapRenderer.transform.position.x - mapRenderer.bounds.size.x/2f; 
        mapMaxX = mapRenderer.transform.position.x + mapRenderer.bounds.size.x/2f;
        mapMinY = mapRenderer.transform.position.y - mapRenderer.bounds.size.y/2f; 
        mapMaxY = mapRenderer.transform.position.y + mapRenderer.bounds.size.y/2f;
    }
    void Start()
    {
        zoom = cam.orthographicSize;
    }

    // Update is called once per frame
    void Update()
    {
        // The check uses the target zoom, not the smoothed size, so panning stops as soon as the
        // target reaches maxZoom.
        if (zoom < maxZoom) // If fully zoomed out, won't pan
        {
            PanCamera();
        }
        Zoom();
    }

    void Zoom()
    {
        float scroll = Input.GetAxis("Mouse ScrollWheel");
        // Scrolling up gives a positive axis value, which shrinks the size and zooms in. For
        // example, zoom 5 with a scroll of 0.1 and a multiplier of 4 becomes 4.6.
        zoom -= scroll * zoomMultiplier;
        zoom = Mathf.Clamp(zoom, minZoom, maxZoom);
        cam.orthographicSize = Mathf.SmoothDamp(cam.orthographicSize, zoom, ref velocity, smoothTime); // Gives a smooth transition

        // clamp camera position
        cam.transform.position = ClampCamera(cam.transform.position);
    }

    void PanCamera()
    {
        if(Input.GetMouseButtonDown(0)){ // if left click
            if(!EventSystem.current.IsPointerOverGameObject()){ // if the left click isn't over a UI element
                allowPan = true;
                // The world point under the cursor is saved when the button is pressed.
                dragOrigin = cam.ScreenToWorldPoint(Input.mousePosition); 
            } else{
                allowPan = false;
            }
        }
        
        if(Input.GetMouseButton(0) && allowPan){
            // Moving by the saved origin minus the current world point keeps the grabbed map point
            // under the cursor.
            Vector3 difference = dragOrigin - cam.ScreenToWorldPoint(Input.mousePosition);
            cam.transform.position = ClampCamera(cam.transform.position + difference);
        }
    }

    Vector3 ClampCamera(Vector3 targetPosition)
    {

        // Example: a map 20 wide centred at 0 with size 3 and a 16:9 aspect gives a half-width of
        // about 5.33, so x is held between about -4.67 and 4.67.
        float camHeight = cam.orthographicSize;
        float camWidth = cam.orthographicSize * cam.aspect;
        float minX = mapMinX + camWidth; // this indicates boundaries of map inside camera view
        float maxX = mapMaxX - camWidth;
        float minY = mapMinY + camHeight;
        float maxY = mapMaxY - camHeight;
        float newX = Mathf.Clamp(targetPosition.x, minX, maxX);
        float newY = Mathf.Clamp(targetPosition.y, minY, maxY);
        return new Vector3(newX, newY, targetPosition.z);
    }
}
