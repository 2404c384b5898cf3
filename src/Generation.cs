/*
 * Scatters enemy prefabs over a rectangle away from this object. Start places StartCreate of them
 * from one weight table, and Update adds one more from a second table whenever the player's kill
 * count changes. GenerateBegin picks the point and rolls the type, keeping both in fields shared
 * between its steps.
 */
using UnityEngine;

public class Generation : MonoBehaviour
{
    [Header("初始生成数量")]
    public int StartCreate = 300;
    public GameObject ObRed;
    public GameObject ObBigRed;
    public GameObject ObBlue;
    public GameObject ObGreen;
    public GameObject ObBlack;
    public GameObject ObWhite;
    public GameObject ObLaser;
    public GameObject ObShooter;
    public float maxy;
    public float miny;
    public float maxx;
    public float minx;
    private float x;
    private float y;
    private float distanceSquared;
    private float n;
    public player player;
    private float kill;
    void Start()
    {
        for(int i = 0;i<StartCreate;i++)
        {
            GenerateBegin(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Only one enemy is added per frame, even if kill rose by more than one since the last
        // check.
        if (kill != player.kill)
        {
            kill = player.kill;
            GenerateBegin(false);
        }
    }
    public void GenerateBegin(bool begin)
    {
        // Resamples until the point is more than sqrt(200), about 14.1 units, from this object; if
        // all 9999 tries fail, the last sample is used anyway.
        for(int i =0;i<9999;i++)
        {
        x = Random.Range(minx, maxx);
        y = Random.Range(miny, maxy);
        distanceSquared = (transform.position.x-x)*(transform.position.x-x)+(transform.position.y-y)*(transform.position.y-y);
        if(distanceSquared>200)
            break;
        }
        // Integer overload, so n is a whole number from 0 to 99 and each band below is a
        // percentage.
        n = Random.Range(0,100);
        if(begin == true)
        {
        if(n<40)
        {
            Instantiate(ObRed,new Vector3(x, y, 0), Quaternion.identity);
        }
        else if(n<50)
        {
            Instantiate(ObBigRed,new Vector3(x, y, 0), Quaternion.identity);
        }
        else if(n<80)
        {
            Instantiate(ObBlue,new Vector3(x, y, 0), Quaternion.identity);
        }
        else if(n<87)
        {
            Instantiate(ObWhite,new Vector3(x, y, 0), Quaternion.identity);
        }
        else if(n<95)
        {
            Instantiate(ObGreen,new Vector3(x, y, 0), Quaternion.identity);
        }
        else if(n<98)
        {
            Instantiate(ObBlack,new Vector3(x, y, 0), Quaternion.identity);
        }
        else if(n<100 && distanceSquared>1000)
        {
            Instantiate(ObLaser,new Vector3(x, y, 0), Quaternion.identity);
        }
        }
        else{
        {
        // Later spawns use 20% each for red, big red and blue, 7% white, 13% green, 10% black, 5%
        // laser and 5% shooter.
        if(n<20)
        {
            Instantiate(ObRed,new Vector3(x, y, 0), Quaternion.identity);
        }
        else if(n<40)
        {
            Instantiate(ObBigRed,new Vector3(x, y, 0), Quaternion.identity);
        }
        else if(n<60)
        {
            Instantiate(ObBlue,new Vector3(x, y, 0), Quaternion.identity);
        }
        else if(n<67)
        {
            Instantiate(ObWhite,new Vector3(x, y, 0), Quaternion.identity);
        }
        else if(n<80)
        {
            Instantiate(ObGreen,new Vector3(x, y, 0), Quaternion.identity);
        }
        else if(n<90)
        {
            Instantiate(ObBlack,new Vector3(x, y, 0), Quaternion.identity);
        }
        else if(n<95)
        {
            Instantiate(ObLaser,new Vector3(x, y, 0), Quaternion.identity);
        }
        else if(n<100)
        {
            Instantiate(ObShooter,new Vector3(x, y, 0), Quaternion.identity);
        }
        }
        }
    }
}
