/*
 * Slows time to 0.4 for 0.8 scaled seconds and then freezes it, and tints this particle system by
 * the saved newID. The colours match the player's release particles except for ID 2, which is
 * black here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class replay : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine(PlayerDie());
        // An ID of 1 or less, including a missing key read as 0, uses the first colour; IDs above
        // 5 keep the existing colour.
        if (PlayerPrefs.GetInt("newID") <= 1)
        { gameObject.GetComponent<ParticleSystem>().startColor = new Color(1f, 0.9f, 0.4f); }
        if (PlayerPrefs.GetInt("newID") == 2)
        { gameObject.GetComponent<ParticleSystem>().startColor = new Color(0f, 0f, 0f); }
        if (PlayerPrefs.GetInt("newID") == 3)
        { gameObject.GetComponent<ParticleSystem>().startColor = new Color(1f, 0.9f, 0.74f); }
        if (PlayerPrefs.GetInt("newID") == 4)
        { gameObject.GetComponent<ParticleSystem>().startColor = new Color(0.9f, 0.77f, 0.98f); }
        if (PlayerPrefs.GetInt("newID") == 5)
        { gameObject.GetComponent<ParticleSystem>().startColor = new Color(0.56f, 0.72f, 0.07f); }
    }
    IEnumerator PlayerDie()
    {
        Time.timeScale = 0.4f;
        // WaitForSeconds uses scaled time, so at 0.4 this lasts about 2 real seconds.
        yield return new WaitForSeconds(0.8f);
        Time.timeScale = 0;
    }
}
