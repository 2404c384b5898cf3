/*
 * Spawns the prefab at this position, or at a random offset within the dx/dy box, once every
 * time*60 frames.
 */
using UnityEngine;

public class GenerationByTime : MonoBehaviour
{
    public GameObject Ob;
    public float time = 1f;
    private float t;

    [Header("是否是区域生成 ")]
    public bool xyPlane = false;
    public float dxmin = -0.5f;
    public float dxmax = 0.5f;
    public float dymin = -0.5f;
    public float dymax = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        t = time*60;
    }

    // Update is called once per frame
    void Update()
    {
        // Subtracts timeScale per frame rather than deltaTime, so time 1 at timeScale 1 means 60
        // frames; the while loop spawns several at once if one step overshoots by more than an
        // interval.
        t-=Time.timeScale;
        while(t<=0)
        {
            t+=time*60;
            if(xyPlane==false)
            {
                Instantiate(Ob,new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
            }
            else
            {
                float dx=Random.Range(dxmin,dxmax);
                float dy=Random.Range(dymin,dymax);
                Instantiate(Ob,new Vector3(transform.position.x+dx, transform.position.y+dy, 0), Quaternion.identity);
            }
        }
    }
}
