using UnityEngine;

public class CameraZoom : MonoBehaviour
{
    public float targetOrtho;
    public float zoomSpeed = 1000000;
    public float smoothSpeed = 200000000;
    public float minOrtho = 200;
    public float maxOrtho = 600;

    // Use this for initialization
    void Start()
    {
        targetOrtho = Camera.main.orthographicSize;
    }

    // Update is called once per frame
    void Update()
    {
        float inputMouseScreenAxis = Input.GetAxis("Mouse ScrollWheel"); // mouse wheel
        // One wheel step of 0.1 changes orthographic size by 10, never below minOrtho; the max and
        // smoothing fields are not applied here.
        Camera.main.orthographicSize = Mathf.Max(Camera.main.orthographicSize + inputMouseScreenAxis * 100, minOrtho);
    }
}
