using UnityEngine;

public class parallax : MonoBehaviour
{
    public Transform Camera;

    public float rate;

    private float startPointx;
    private float startPointy;
    // Use this for initialization
    void Start()
    {
        startPointx = transform.position.x;
        startPointy = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        // At rate 0 the layer stays fixed in the world. At rate 1 it moves with the camera. z is
        // always 20.
        transform.position = new Vector3(startPointx + rate * Camera.transform.position.x, startPointy + rate * Camera.transform.position.y, 20);
    }
}
