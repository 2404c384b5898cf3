using UnityEngine;

public class enermyRe : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Raises the "Re" flag in PlayerPrefs when the player bumps into this object.
            PlayerPrefs.SetFloat("Re", 1);
        }
    }
}
