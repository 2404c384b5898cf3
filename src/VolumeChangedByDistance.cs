/*
 * Each physics step scales the AudioSource's starting volume down with its x-y distance from a
 * player position stored in PlayerPrefs, reaching zero at distance, and can pan the sound by the
 * ratio |y|/x.
 */
using UnityEngine;

// 距离控制BGM大小
// 左右声道控制声音来源方向

public class VolumeChangedByDistance : MonoBehaviour
{
    [Header("完全没声音的距离")]
    public double distance = 50;

    [Header("左右声道,(abs y/x)小于多少值将会完全左/右声道")]
    public bool LeftRight = true;
    public double value = 0.5;
    private double startVolume;
    void Start()
    {
        startVolume = GetComponent<AudioSource>().volume;
    }

    void FixedUpdate()
    {
        float x = transform.position.x - PlayerPrefs.GetFloat("player.transform.position.x");
        float y = transform.position.y - PlayerPrefs.GetFloat("player.transform.position.y");
        GetComponent<AudioSource>().volume = (float)(startVolume * (1 - Mathf.Sqrt(x * x + y * y) / distance));
        if (LeftRight)
        {
            float m =  Mathf.Abs(y)/x;//左右声道
            if (0f < m && m< value)
            {
                GetComponent<AudioSource>().panStereo = 0.7f;
                return;
            }
            if (0f > m && m> -value)
            {
                GetComponent<AudioSource>().panStereo = -0.7f;
                return;
            }
            // Outside the near-horizontal band the pan shrinks as the angle steepens: with value
            // 0.5, m = 1 gives a pan of 0.35 and m = -1 gives -0.35.
            GetComponent<AudioSource>().panStereo = (float)(0.7*value/m);
        }
    }
}
