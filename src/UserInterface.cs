/*
 * Drives the in-game HUD and the end-of-round screens: labels for RPM, spins and swipes, a
 * completion dialog that records best spins and awards coins, and overlays for rating, leaderboard
 * and menu. Start must run first, because it caches every UI object by name and then hides the
 * dialogs; the show methods reuse those references. Dialog entrances share a dimming Fade image
 * and small coroutines that lerp scale, alpha or position over time.
 */
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class UserInterface : MonoBehaviour {

    /// <summary>
    /// Button ids passed to Buttons match these ordinals: Store 0, Leaderboard 1, Restart 2, Menu
    /// 3.
    /// </summary>
    private enum BUTTONS { Store, Leaderboard, Restart, Menu };

    /// <summary>
    /// Shared dimming overlay, enabled and faded in whenever a dialog opens.
    /// </summary>
    Image fade;

    Text rpmLabel;
    Text spinsLabel;
    Text swipesLabel;

    GameObject completeUI;
    GameObject leaderboardUI;
    GameObject menuUI;
    GameObject rateUI;

    Text gameCoinsLabel;
    Image gameCoinsImage;



    // Use this for initialization
    void Start() {
        rpmLabel = GameObject.Find("RPMLabel").GetComponent<Text>();
        spinsLabel = GameObject.Find("SpinsLabel").GetComponent<Text>();
        swipesLabel = GameObject.Find("SwipesLabel").GetComponent<Text>();
        gameCoinsLabel = GameObject.Find("GameCoinsLabel").GetComponent<Text>();
        gameCoinsImage = GameObject.Find("GameCoinsImage").GetComponent<Image>();

        fade = GameObject.Find("Fade").GetComponent<Image>();
        fade.enabled = false;
        gameCoinsLabel.text = PlayerPrefs.GetInt("Coins", 1000).ToString();

        // GameObject.Find only returns active objects, so each dialog is looked up before it is
        // deactivated.
        completeUI = GameObject.Find("CompleteUI");
        completeUI.SetActive(false);
        // Centers the dialog in screen pixels.
        completeUI.transform.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);

        leaderboardUI = GameObject.Find("LeaderboardUI");
        leaderboardUI.SetActive(false);

        menuUI = GameObject.Find("MenuUI");
        menuUI.SetActive(false);

        rateUI = GameObject.Find("RateUI");
        rateUI.SetActive(false);
    }

    // Update is called once per frame
    void Update() {}


    public void SetRPM(int rpm) {
        rpmLabel.text = "RPM: " + rpm.ToString();
    }

    public void SetSwipes(int swipes) {
        swipesLabel.text = "SWIPES LEFT: " + swipes.ToString();

        // Once hidden, the label is not re-enabled here, even if a later call passes a positive
        // count.
        if (swipes == 0) {
            swipesLabel.enabled = false;
        }
    }

    public void SetSpins(int spins) {
        spinsLabel.text = "SPINS\n" + spins.ToString();
    }

    public void Complete(int spins) {
        // Example: 37 spins earns 74 coins.
        int reward = spins * 2;

        // GameUI is found by name rather than cached, so it must still be active at this point.
        GameObject.Find("GameUI").SetActive(false);

        int bestSpins = PlayerPrefs.GetInt("BestSpins", 0);

        string msg = "<size=45>Spins</size>\n<size=80><b>" + spins + "</b></size>\n<size=35><color=#A7A7A7FF>Best: " + bestSpins + "</color></size>";

        // The comparison is strictly greater, so tying the best is not reported as new.
        if (bestSpins < spins) {
            PlayerPrefs.SetInt("BestSpins", spins);
            PlayerPrefs.Save();
            msg = "<size=45>Spins</size>\n<size=80><b>" + spins + "</b></size>\n<size=35><color=#61C3CEFF>NEW BEST!</color></size>";
        }

        // Starts at half size; CompleteDialogEffect then grows it to full size.
        completeUI.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        completeUI.SetActive(true);

        Text coinsLabel = GameObject.Find("CoinsLabel").GetComponent<Text>();
        // Shows the balance before the reward; CoinsEffect counts up from this value.
        coinsLabel.text = PlayerPrefs.GetInt("Coins", 1000).ToString();

        Text message = completeUI.transform.Find("Message").GetComponent<Text>();
        message.text = msg;

        fade.enabled = true;
        // The fade and the dialog animation run concurrently.
        StartCoroutine(FadeToCorotine(fade, 0f, 0.75f, 0.14f));
        StartCoroutine(CompleteDialogEffect(reward));
    }

    public void ShowRate() {
        fade.enabled = true;
        StartCoroutine(FadeToCorotine(fade, 0f, 0.75f, 0.14f));

        rateUI.SetActive(true);
        
        Rate rate = rateUI.GetComponent<Rate>();
        rate.Show();
    }

    IEnumerator CompleteDialogEffect(int reward) {
        // Overshoots to 1.2, settles at 1, then makes a small 0.99 pulse, each step waiting for
        // the previous one; coin counting starts only after.
        yield return StartCoroutine(ScaleToCorotine(completeUI, 1.2f, 0.12f));
        yield return StartCoroutine(ScaleToCorotine(completeUI, 1f, 0.15f));
        yield return StartCoroutine(ScaleToCorotine(completeUI, 0.99f, 0.02f));
        yield return StartCoroutine(ScaleToCorotine(completeUI, 1f, 0.02f));

        yield return StartCoroutine(CoinsEffect(reward));
    }

    IEnumerator CoinsEffect(int reward) {
        Text coinsLabel = GameObject.Find("CoinsLabel").GetComponent<Text>();
        // The reward is saved before any animation, so leaving the scene mid-count keeps it.
        int coins = PlayerPrefs.GetInt("Coins", 1000);

        int n_coins = coins + reward;
        PlayerPrefs.SetInt("Coins", n_coins);
        PlayerPrefs.Save();

        yield return new WaitForSeconds(0.2f);

        // The step grows with the final total to shorten the count: above 250 it steps by 2, above
        // 600 by 3.
        int animSpeed = 1;
        animSpeed = n_coins > 250 ? 2 : animSpeed;
        animSpeed = n_coins > 600 ? 3 : animSpeed;

        // Example: 1000 plus 74 gives 1074 and a step of 3, so the label shows 1000, 1003 and so
        // on up to 1072.
        for(int i = coins; i < n_coins; i += animSpeed) {
            coinsLabel.text = i.ToString();
            yield return new WaitForEndOfFrame();
        }

        // Needed because the stepping can stop short of the exact total.
        coinsLabel.text = n_coins.ToString();
    }

    IEnumerator ScaleToCorotine(GameObject dialog, float endScale, float duration) {
        float startTime = Time.time;
        // Only x is read because the dialog is scaled uniformly; each chained call starts from
        // where the last one ended.
        float startScale = dialog.transform.localScale.x;

        // Lerp clamps its fraction to 1, so once the duration elapses the scale equals endScale
        // exactly and the loop ends.
        while(dialog.transform.localScale.x != endScale) {
            float scale = Mathf.Lerp(startScale, endScale, (Time.time - startTime) / duration);
            dialog.transform.localScale = new Vector3(scale, scale, scale);
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator FadeToCorotine(Image image, float startAlpha, float endAlpha, float duration) {
        float startTime = Time.time;

        // Alpha starts from startAlpha, not the image's current value, and the loop ends the same
        // way as the scale loop.
        while(image.color.a != endAlpha) {
            float alpha = Mathf.Lerp(startAlpha, endAlpha, (Time.time - startTime) / duration);
            image.color = new Color(image.color.r, image.color.g, image.color.b, alpha);
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator MoveToCorotine(GameObject panel, Vector3 position, float duration) {
        float startTime = Time.time;
        // Moves in world space from the current position; Lerp clamping ends the loop after the
        // duration.
        Vector3 startPosition = panel.transform.position;

        while(panel.transform.position != position) {
            panel.transform.position = Vector3.Lerp(startPosition, position, (Time.time - startTime) / duration);
            yield return new WaitForEndOfFrame();
        }
    }


    public void Buttons(int id) {
        EventManager.Sound("touch");

        if (id == (int)BUTTONS.Store) SceneManager.LoadScene("StoreScene");
        if (id == (int)BUTTONS.Leaderboard) {
            // Unlike the menu, this shows no fade and reopens on every press.
            leaderboardUI.SetActive(true);
            
            Leaderboard leaderboard = leaderboardUI.GetComponent<Leaderboard>();
            leaderboard.Show();
        }
        if (id == (int)BUTTONS.Restart) SceneManager.LoadScene("GameScene");

        if (id == (int)BUTTONS.Menu) {
            // Ignored while the menu is already open, so repeated presses do not restart the fade.
            if (!menuUI.activeInHierarchy) {
                fade.enabled = true;
                StartCoroutine(FadeToCorotine(fade, 0f, 0.75f, 0.14f));

                menuUI.SetActive(true);

                Menu menu = menuUI.GetComponent<Menu>();
                menu.Show();
            }
        }
    }
}
