/*
 * Each frame, decays the pitch and transport counters kept in PlayerPrefs and eases the
 * orthographic size toward a zoom target set by input and energy. On the first frame it also
 * enables one actor chosen by player.ID. Open moves the camera toward a target point, optionally
 * clamped to a box.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class camera : MonoBehaviour
{
    private Camera cam;
    [Header("相机高度")]
    public float Height = 7f;
    public AudioMixer audioMixer;
    private int firstUpdate = 1;
    public player player;
    public GameObject Actor1;
    public GameObject Actor2;
    public GameObject Actor3;
    public GameObject Actor4;
    public GameObject Actor5;
    [Header("是否限制x（横版）")]
    public bool restrict1;

    public float Xmin;

    public float Xmax;

    [Header("是否限制y")]
    public bool restrict2;

    public float Ymin;

    public float Ymax;

    [Header("直接跟随玩家")]
    public bool follow;

    private float x;

    private float y;

    private void Start()
    {
        // A stored pitch of 0 fails the decay check in Update, so the mixer stays at 1 until the
        // pref is raised.
        audioMixer.SetFloat("Pitch", 1);
        PlayerPrefs.SetFloat("pitch", 0);
    }

    private void Update()
    {
        if (PlayerPrefs.GetFloat("transport") > 0)
        {
            PlayerPrefs.SetFloat("transport", PlayerPrefs.GetFloat("transport") - 1f);
        }
        if (PlayerPrefs.GetFloat("pitch") > 0.001)
        {
            // Each frame divides by 1.015 and subtracts 0.003, so 1 becomes about 0.982, until the
            // value drops to 0.001 or below.
            PlayerPrefs.SetFloat("pitch", (float)(PlayerPrefs.GetFloat("pitch") / 1.015 - 0.003));
            audioMixer.SetFloat("Pitch", PlayerPrefs.GetFloat("pitch"));
        }
        if (firstUpdate == 1)
        {
            firstUpdate = 0;
            // ID 0 and ID 1 both show Actor1; any other ID enables none.
            switch (player.ID)
            {
                case 0:
                    Actor1.gameObject.SetActive(true);
                    break;
                case 1:
                    Actor1.gameObject.SetActive(true);
                    break;
                case 2:
                    Actor2.gameObject.SetActive(true);
                    break;
                case 3:
                    Actor3.gameObject.SetActive(true);
                    break;
                case 4:
                    Actor4.gameObject.SetActive(true);
                    break;
                case 5:
                    Actor5.gameObject.SetActive(true);
                    break;
            }
        }
        if (player.Energy >= 1f && player.EnableTouch)
        {
            if (Input.GetMouseButton(0))
            {
                cam = GetComponent<Camera>();
                if (!follow)
                {
                    // Holding the button with energy zooms out slowly: the size converges to
                    // 0.07*(Height/5)/0.005 = 2.8*Height, which is 19.6 for the default 7.
                    cam.orthographicSize = (float)(cam.orthographicSize * 0.995 + 0.07 * (Height / 5f));


                }
            }
            else
            {
                cam = GetComponent<Camera>();
                if (!follow)
                {
                    // Otherwise the size settles quickly back to Height, since s = 0.9s +
                    // 0.1*Height has Height as its fixed point.
                    cam.orthographicSize = (float)(cam.orthographicSize * 0.9 + 0.5 * (Height / 5f));


                }
            }
        }
        else
        {
            cam = GetComponent<Camera>();
            // Without energy or touch, the camera relaxes only while EnableCamera is set.
            if (player.EnableCamera && !follow)
            {
                cam.orthographicSize = (float)(cam.orthographicSize * 0.9 + 0.5 * (Height / 5f));


            }
        }
    }

    public void Open(Vector3 target)
    {
        if (player.EnableCamera)
        {
            if (Input.GetMouseButton(0) && player.Energy >= 1f)
            {
                // Moves 10% of the way to the target per call while the button is held with energy
                // and 20% otherwise; follow snaps straight onto it.
                x = (float)(transform.position.x * 0.9 + target.x * 0.1);
                y = (float)(transform.position.y * 0.9 + target.y * 0.1);
                if (follow == true)
                {
                    x = target.x;
                    y = target.y;
                }
            }
            else
            {
                x = (float)(transform.position.x * 0.8 + target.x * 0.2);
                y = (float)(transform.position.y * 0.8 + target.y * 0.2);
                if (follow == true)
                {
                    x = target.x;
                    y = target.y;
                }
            }
            // Clamping runs after follow, so the box also limits a snapped camera.
            if (restrict1 == true)
            {
                if (x > Xmax)
                {
                    x = Xmax;
                }
                if (x < Xmin)
                {
                    x = Xmin;
                }
            }
            if (restrict2 == true)
            {
                if (y > Ymax)
                {
                    y = Ymax;
                }
                if (y < Ymin)
                {
                    y = Ymin;
                }
            }
            // z is fixed at -10 whatever target.z is.
            transform.position = new Vector3(x, y, -10f);
        }
    }
}
