/*
 * Shows one of up to ten world objects or the world-map UI and keeps the rest inactive. Start
 * first points unassigned slots at World1, then reopens a world saved under ChooseWorld and clears
 * that key. ChooseWorld records the pick under WorldID and switches the objects, while BackToWorld
 * hides every world and shows the map.
 */
using UnityEngine;

public class WorldChoose : MonoBehaviour
{
    [Header("世界")] public GameObject World1;
    [Header("世界")] public GameObject World2;
    [Header("世界")] public GameObject World3;
    [Header("世界")] public GameObject World4;
    [Header("世界")] public GameObject World5;
    [Header("世界")] public GameObject World6;
    [Header("世界")] public GameObject World7;
    [Header("世界")] public GameObject World8;
    [Header("世界")] public GameObject World9;
    [Header("世界")] public GameObject World10;
    [Header("主世界")] public GameObject WorldMapUI;

    /// <summary>
    /// Unassigned slots 2 to 10 fall back to World1, so the SetActive calls below reach an object
    /// for every slot; choosing world 3 with World3 unset shows World1.
    /// </summary>
    private void Start()//初始化！！！
    {
        if (World2 == null)
        {
            World2 = World1;
        }
        if (World3 == null)
        {
            World3 = World1;
        }
        if (World4 == null)
        {
            World4 = World1;
        }
        if (World5 == null)
        {
            World5 = World1;
        }
        if (World6 == null)
        {
            World6 = World1;
        }
        if (World7 == null)
        {
            World7 = World1;
        }
        if (World8 == null)
        {
            World8 = World1;
        }
        if (World9 == null)
        {
            World9 = World1;
        }
        if (World10 == null)
        {
            World10 = World1;
        }
        // A positive saved choice reopens that world once, and resetting the key to 0 keeps later
        // loads on the map.
        if (PlayerPrefs.GetInt("ChooseWorld")>0)//直接回到上次世界
        {
            ChooseWorld(PlayerPrefs.GetInt("ChooseWorld"));
            PlayerPrefs.SetInt("ChooseWorld",0);
        }

    }
    /// <summary>
    /// Hides every world and shows the map, the reverse of ChooseWorld.
    /// </summary>
    public void BackToWorld()
    {
        World1.gameObject.SetActive(false);
        World2.gameObject.SetActive(false);
        World3.gameObject.SetActive(false);
        World4.gameObject.SetActive(false);
        World5.gameObject.SetActive(false);
        World6.gameObject.SetActive(false);
        World7.gameObject.SetActive(false);
        World8.gameObject.SetActive(false);
        World9.gameObject.SetActive(false);
        World10.gameObject.SetActive(false);
        WorldMapUI.gameObject.SetActive(true);
    }
    private void Update()
    {
        
    }
    /// <summary>
    /// Stores n under WorldID, then hides all worlds and the map before showing one; because all
    /// hiding comes first, a slot shared with World1 still ends up active.
    /// </summary>
    public void ChooseWorld(int n)
    {
        PlayerPrefs.SetInt("WorldID",n);
        World1.gameObject.SetActive(false);
        World2.gameObject.SetActive(false);
        World3.gameObject.SetActive(false);
        World4.gameObject.SetActive(false);
        World5.gameObject.SetActive(false);
        World6.gameObject.SetActive(false);
        World7.gameObject.SetActive(false);
        World8.gameObject.SetActive(false);
        World9.gameObject.SetActive(false);
        World10.gameObject.SetActive(false);
        WorldMapUI.gameObject.SetActive(false);
        // An n outside 1 to 10 matches no branch and leaves the worlds and the map all hidden.
        if (n == 1)
        {
            World1.gameObject.SetActive(true);
        }
        if (n == 2)
        {
            World2.gameObject.SetActive(true);
        }
        if (n == 3)
        {
            World3.gameObject.SetActive(true);
        }

        if (n == 4)
        {
            World4.gameObject.SetActive(true);
        }
        if (n == 5)
        {
            World5.gameObject.SetActive(true);
        }

        if (n == 6)
        {
            World6.gameObject.SetActive(true);
        }
        if (n == 7)
        {
            World7.gameObject.SetActive(true);
        }
        if (n == 8)
        {
            World8.gameObject.SetActive(true);
        }
        if (n == 9)
        {
            World9.gameObject.SetActive(true);
        }
        if (n == 10)
        {
            World10.gameObject.SetActive(true);
        }

    }
}
