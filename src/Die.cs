/*
 * Button handlers that reset Time.timeScale to 1, which persists across scene loads, then reload
 * the active scene or load GameStart.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Die : MonoBehaviour
{
    public void Restart()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void MainUI()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("GameStart");
    }

    public void ChooseLevelBack()
    {
        
    }
}
