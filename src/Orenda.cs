/*
 * Tracks five saved counters against thresholds and shows the Oreanda object once all are met. Its
 * Click clears EmptyHouse on House[0] of GameManagers, saves that to houseEmpty1 and adds one to
 * countHouse. The counters load from PlayerPrefs in Start and are written back in
 * OnApplicationQuit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Orenda : MonoBehaviour
{
    public int floorsA;
    public int wallsA;
    public int type1A;
    public int type2A;
    public int type3A;

    public int floors = 5;
    public int wall = 5;
    public int type1 = 5;
    public int type2 = 5;
    public int type3 = 5;

    public GameObject buttonInfo;

    public GameManagers game;
    private bool isOrenda = false;

    public GameObject Oreanda;
    public void Start()
    {
        floorsA = PlayerPrefs.GetInt("floorsA");
        wallsA = PlayerPrefs.GetInt("wallsA");
        type1A = PlayerPrefs.GetInt("type1");
        type2A = PlayerPrefs.GetInt("type2");
        type3A = PlayerPrefs.GetInt("type3");
    }

    public void Update()
    {
        // buttonInfo stays visible until houseEmpty1 reads true.
        if (!PlayerPrefsX.GetBool("houseEmpty1"))
        {
            buttonInfo.SetActive(true);
        }
        else
        {
            buttonInfo.SetActive(false);
        }
        // All five counters must reach their thresholds: with the defaults, 5 in each shows
        // Oreanda and a 4 in any one hides it. After Click, isOrenda makes Update return early.
        if (floorsA >= floors && wallsA >= wall && type1A >= type1 && type2A >= type2 && type3A >= type3)
        {
            if (isOrenda == false)
            {
                Orendator();
            }
            else
            {
                return;
            }
        }
        else
        {
           Oreanda.SetActive(false);
        }
    }

    public void Orendator()
    {
        Oreanda.SetActive(true);
    }

    public void Click()
    {
        isOrenda = true;

       int countH = PlayerPrefs.GetInt("countHouse");
        countH += 1;
        PlayerPrefs.SetInt("countHouse", countH);
        Oreanda.SetActive(false);
        // Deactivating this object stops its Update, so Oreanda stays hidden.
        gameObject.SetActive(false);
        game.House[0].EmptyHouse = false;
        PlayerPrefsX.SetBool("houseEmpty1", game.House[0].EmptyHouse);
    }

    public void OnApplicationQuit()
    {
        // The counters are written back to PlayerPrefs only here, on quit.
        PlayerPrefs.SetInt("floorsA", floorsA);
        PlayerPrefs.SetInt("wallsA", wallsA);
        PlayerPrefs.SetInt("type1", type1A);
        PlayerPrefs.SetInt("type2", type2A);
        PlayerPrefs.SetInt("type3", type3A);
    }
}
