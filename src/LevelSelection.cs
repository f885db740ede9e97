/*
 * Drives a mission-select screen: it shows the saved coin total, locks missions past the highest
 * unlocked one, pages between two panels of ten buttons, and on a choice stores the mission index
 * and loads the gameplay scene. OnEnable and Start both read the coin balance from PlayerPrefs,
 * and Start then waits 0.2 seconds before changing the buttons. Next and Back cover the screen
 * with BlackScreen and swap the active screen objects. The play handler hands the chosen mission
 * to the next scene through the "MS" PlayerPrefs key.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
    public GameObject Current;
    public GameObject Next;
    public GameObject Back;
    /// <summary>
    /// Mission buttons in order, with Start treating index i as mission i; Start and the paging
    /// handlers index up to 19, so the Inspector list needs at least 20 entries.
    /// </summary>
    public GameObject[] Buttons = new GameObject[0];
    public GameObject BlackScreen;
    public GameObject loading;
    public GameObject Panel1;
    public GameObject Panel2;

    int PlayerCoin;
    public Text userCoin;

    void OnEnable()
    {
        // Hides BlackScreen, shown by OnClickNext or OnClickBack, a quarter second after this
        // object becomes active; Invoke finds the method by its name string, so renaming
        // DisableBlackScreen silently stops this call.
        Invoke("DisableBlackScreen", 0.25f);
        // A missing key reads as 0 coins.
        PlayerCoin = PlayerPrefs.GetInt("PlayerCoins");
        userCoin.text = PlayerCoin.ToString();
    }

    void DisableBlackScreen()
    {
        BlackScreen.SetActive(false);
    }

    int missionUnlocked;
    // Use this for initialization
    IEnumerator Start()
    {
        // Read here as well as in OnEnable, so the label is set whichever runs; on first
        // activation both run, OnEnable first.
        PlayerCoin = PlayerPrefs.GetInt("PlayerCoins");
        userCoin.text = PlayerCoin.ToString();
        // Highest unlocked mission index; with no saved value this is 0, so only the first button
        // stays enabled.
        missionUnlocked = PlayerPrefs.GetInt("Mission");
        // Start runs as a coroutine, so the lock pass below happens 0.2 seconds after the first
        // frame.
        yield return new WaitForSeconds(0.2f);
        // Disables the Button component on every mission after the unlocked one, counting down
        // from 19; for example Mission = 3 disables buttons 19 through 4, and a value of 19 or
        // more disables none. The GameObjects themselves stay visible.
        for (int i = 19; i > missionUnlocked; i--)
        {
            Buttons[i].GetComponent<Button>().enabled = false;
        }
        // Hides the second child of each unlocked button, indexes 0 through missionUnlocked (0 to
        // 3 for Mission = 3); locked buttons keep it shown.
        for (int i = 0; i < (missionUnlocked + 1); i++)
        {
            Buttons[i].transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickNext()
    {
        Current.SetActive(false);
        BlackScreen.SetActive(true);
        // Fades BlackScreen's alpha towards 255 over 0.25 seconds, and Next is activated in the
        // same frame.
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 255f, 0.25f);
        Next.SetActive(true);
    }

    public void OnClickBack()
    {
        Current.SetActive(false);
        BlackScreen.SetActive(true);
        // Going back also shows an interstitial ad, which OnClickNext does not.
        ConsoliAds.Instance.ShowInterstitial(1);
        LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 255f, 0.25f);
        Back.SetActive(true);
    }

    /// <summary>
    /// Pages to the second set: every button gets a tween to zero scale over 0.2 seconds, then
    /// buttons 10 to 19 get a second tween back to full size, while buttons 0 to 9 are left
    /// shrinking.
    /// </summary>
    public void OnClickRight()
    {
        Panel1.SetActive(false);
        for (int i = 0; i < Buttons.Length; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(0f, 0f, 0f), 0.2f);
        }
        Panel2.SetActive(true);
        for (int i = 10; i < 20; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(1f, 1f, 1f), 0.2f);
        }
    }

    /// <summary>
    /// Mirror of OnClickRight: buttons 0 to 9 are tweened back to full size and 10 to 19 are left
    /// shrinking.
    /// </summary>
    public void OnClickLeft()
    {
        Panel2.SetActive(false);
        for (int i = 0; i < Buttons.Length; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(0f, 0f, 0f), 0.2f);
        }
        Panel1.SetActive(true);
        for (int i = 0; i < 10; i++)
        {
            LeanTween.scale(Buttons[i], new Vector3(1f, 1f, 1f), 0.2f);
        }
    }

    /// <summary>
    /// Maps the string argument "0" to "19" onto the same integer, for example "12" stores 12, then
    /// shows the loading object and an ad and loads the "Gameplay" scene. Matching is exact string
    /// equality, so any other text such as "20" or "03" does nothing.
    /// </summary>
    public void OnClickPlayMission(string mission)
    {
        if (mission == "0")
        {
            loading.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(3);
            // Written before LoadLevel so the Gameplay scene can read which mission was picked.
            PlayerPrefs.SetInt("MS", 0);
            Application.LoadLevel("Gameplay");
        }
        else if (mission == "1")
        {
            loading.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(3);
            PlayerPrefs.SetInt("MS", 1);
            Application.LoadLevel("Gameplay");
        }
        else if (mission == "2")
        {
            loading.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(3);
            PlayerPrefs.SetInt("MS", 2);
            Application.LoadLevel("Gameplay");
        }
        else if (mission == "3")
        {
            loading.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(3);
            PlayerPrefs.SetInt("MS", 3);
            Application.LoadLevel("Gameplay");
        }
        else if (mission == "4")
        {
            loading.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(3);
            PlayerPrefs.SetInt("MS", 4);
            Application.LoadLevel("Gameplay");
        }
        else if (mission == "5")
        {
            loading.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(3);
            PlayerPrefs.SetInt("MS", 5);
            Application.LoadLevel("Gameplay");
        }
        else if (mission == "6")
        {
            loading.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(3);
            PlayerPrefs.SetInt("MS", 6);
            Application.LoadLevel("Gameplay");
        }
        else if (mission == "7")
        {
            loading.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(3);
            PlayerPrefs.SetInt("MS", 7);
            Application.LoadLevel("Gameplay");
        }
        else if (mission == "8")
        {
            loading.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(3);
            PlayerPrefs.SetInt("MS", 8);
            Application.LoadLevel("Gameplay");
        }

        else if (mission == "9")
        {
            loading.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(3);
            PlayerPrefs.SetInt("MS", 9);
            Application.LoadLevel("Gameplay");
        }
        else if (mission == "10")
        {
            loading.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(3);
            PlayerPrefs.SetInt("MS", 10);
            Application.LoadLevel("Gameplay");
        }
        else if (mission == "11")
        {
            loading.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(3);
            PlayerPrefs.SetInt("MS", 11);
            Application.LoadLevel("Gameplay");
        }
        else if (mission == "12")
        {
            loading.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(3);
            PlayerPrefs.SetInt("MS", 12);
            Application.LoadLevel("Gameplay");
        }
        else if (mission == "13")
        {
            loading.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(3);
            PlayerPrefs.SetInt("MS", 13);
            Application.LoadLevel("Gameplay");
        }
        else if (mission == "14")
        {
            loading.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(3);
            PlayerPrefs.SetInt("MS", 14);
            Application.LoadLevel("Gameplay");
        }
        else if (mission == "15")
        {
            loading.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(3);
            PlayerPrefs.SetInt("MS", 15);
            Application.LoadLevel("Gameplay");
        }
        else if (mission == "16")
        {
            loading.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(3);
            PlayerPrefs.SetInt("MS", 16);
            Application.LoadLevel("Gameplay");
        }
        else if (mission == "17")
        {
            loading.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(3);
            PlayerPrefs.SetInt("MS", 17);
            Application.LoadLevel("Gameplay");
        }
        else if (mission == "18")
        {
            loading.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(3);
            PlayerPrefs.SetInt("MS", 18);
            Application.LoadLevel("Gameplay");
        }
        else if (mission == "19")
        {
            loading.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(3);
            PlayerPrefs.SetInt("MS", 19);
            Application.LoadLevel("Gameplay");
        }
    }
}
