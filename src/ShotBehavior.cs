/*
 * Moves the object along its forward axis at 1000 units per second.
 */
using UnityEngine;

public class ShotBehavior : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
                              //正前方          * 时间 * 速度
        transform.position += transform.forward * Time.deltaTime * 1000;
    }
}
