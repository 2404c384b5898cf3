/*
 * On touching the player by trigger or collision, writes the negated damage into the player.hp
 * pref and may remove itself. With DestroyOther set, it instead removes any other object that
 * touches it, counting objects tagged enermy as kills in PlayerPrefs.
 */
using UnityEngine;

public class enermyGreen : MonoBehaviour
{
    public int damage = 9999;
    public bool DestroyOther;
    public bool DontDestroyItself;
    private bool exit = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            if(DontDestroyItself==false)
            {
                GameObject.Destroy(this.gameObject);
            }
            // This overwrites the stored value rather than subtracting from it, so the default
            // 9999 stores -9999.
            PlayerPrefs.SetFloat("player.hp", -damage);
        }
        else if(DestroyOther == true)
        {
            GameObject.Destroy(other.gameObject);
            // The tag is still readable here because Destroy takes effect only at the end of the
            // frame.
            if(other.gameObject.tag == "enermy")
            {
                PlayerPrefs.SetInt("kill",PlayerPrefs.GetInt("kill")+1);
            }
        }
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (DontDestroyItself == false)
            {
                GameObject.Destroy(this.gameObject);
            }
            PlayerPrefs.SetFloat("player.hp", -damage);
        }
        else if (DestroyOther == true)
        {
            GameObject.Destroy(other.gameObject);
            if (other.gameObject.tag == "enermy")
            {
                PlayerPrefs.SetInt("kill", PlayerPrefs.GetInt("kill") + 1);
            }
        }
    }
}
