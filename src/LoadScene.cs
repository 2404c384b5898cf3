/*
 * Loading screen that shows one of ten random pictures and runs a timed progress bar for LoadTime
 * physics steps, then loads the scene named under the goto key. Goto is the entry point: it stores
 * the target and switches to the LoadScene scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LoadScene : MonoBehaviour {
    public Image load;
    public Text textload;
    public Text textloading;
    public int LoadTime= 500;
    int time;
    float percent;
    #region ShowPicutre
    public GameObject o1;
    public GameObject o2;
    public GameObject o3;
    public GameObject o4;
    public GameObject o5;
    public GameObject o6;
    public GameObject o7;
    public GameObject o8;
    public GameObject o9;
    public GameObject o10;
    #endregion
    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;

        #region PictureRandom
        // Random.Range with ints leaves out the upper bound, so 1 to 10 pick each picture.
        switch(Random.Range(1, 11))
        {
            case 1:
                o1.gameObject.SetActive(true);
                break;
            case 2:
                o2.gameObject.SetActive(true);
                break;
            case 3:
                o3.gameObject.SetActive(true);
                break;
            case 4:
                o4.gameObject.SetActive(true);
                break;
            case 5:
                o5.gameObject.SetActive(true);
                break;
            case 6:
                o6.gameObject.SetActive(true);
                break;
            case 7:
                o7.gameObject.SetActive(true);
                break;
            case 8:
                o8.gameObject.SetActive(true);
                break;
            case 9:
                o9.gameObject.SetActive(true);
                break;
            case 10:
                o10.gameObject.SetActive(true);
                break;
        }
        #endregion
    }
    void FixedUpdate()
    {
        if (percent < 100)
        {
            time++;
            // Integer division comes first, so percent moves in whole steps; with LoadTime 500 it
            // rises by 1 every 5 steps and reaches 100 at step 500.
            percent = (time * 100) / LoadTime;
            load.GetComponent<Image>().fillAmount = percent / 100.0f;
            textload.text = percent.ToString() + "%";
            textloading.text = "Loading";
            // Dots cycle every 90 steps: time%90/22.5 stays below 4, which gives 0 to 3 dots.
            for (int j = 1; j < time % 90 / 22.5; j++){
                textloading.text += ".";
            }
            // Red fades as green rises: 0% is red, 50% is yellow, 100% is green.
            float r = Mathf.Min(2.0f - percent/50.0f, 1.0f );
            float g = Mathf.Min(percent / 50.0f, 1.0f);
            textload.color = new Color(r,g,0.38f);
        }
        else
        {
            SceneManager.LoadScene(PlayerPrefs.GetString("goto"));
        }
    }

    /// <summary>
    /// Static, so any script can call it without an instance.
    /// </summary>
    public static void Goto(string sceneName)
    {
        PlayerPrefs.SetString("goto",sceneName);
        SceneManager.LoadScene("LoadScene");
    }
}
