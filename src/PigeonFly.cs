/*
 * Flies a pigeon across the screen endlessly: it always moves along its local left, Start turns it
 * 180 degrees for "right" so that local left becomes world right, and when its renderer leaves
 * view it jumps back to the edge it flies in from, keeping its height.
 */
using UnityEngine;

public class PigeonFly : MonoBehaviour
{
    [SerializeField]
    public float flySpeed = 5f;
    [SerializeField]
    public string flyDirection;
    
    private float _horizontalMin;
    private float _horizontalMax;
    private float _spawnEdge;

    private void Start()
    {
        Camera cam = Camera.main;
        float height = cam.orthographicSize;
        float width = cam.aspect * height;

        _horizontalMin = -width;
        _horizontalMax = width;

        if (flyDirection == "right")
        {
            _spawnEdge = _horizontalMin;
            transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
        else
        {
            _spawnEdge = _horizontalMax;
        }
    }

    private void Update()
    {
        transform.Translate(Vector2.left * flySpeed * Time.deltaTime);
    }
    
    void OnBecameInvisible()
    {
        transform.position = new Vector2(_spawnEdge, transform.position.y);
    }
}
