/*
 * Shows the linked object when the player, or a bullet if allowed, enters this trigger, and can
 * hide it again when the player leaves.
 */
using UnityEngine;

public class CollideTrigerObject : MonoBehaviour
{

    public GameObject ob;
    [Header("进入触发显现？")]
    public bool triger;
    [Header("退出区域消失？")]
    public bool disappear;
    [Header("子弹也可触发显示？")]
    public bool bullet;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (triger)
        {
            if (other.gameObject.tag == "Player" || (bullet && other.gameObject.tag == "Bullet"))
            {

                ob.gameObject.SetActive(true);

            }
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        // Hiding reacts to the player only and does not depend on triger.
        if (other.gameObject.tag == "Player" && disappear)
        {
            ob.gameObject.SetActive(false);
        }
    }
}
