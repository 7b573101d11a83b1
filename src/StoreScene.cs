/*
 * Runs the spinner store: it reads the coin balance from PlayerPrefs, lets the player buy or equip
 * spinners by id, and restyles each thumbnail's button to match ownership, affordability and the
 * equipped spinner. All persistent state lives in PlayerPrefs keys (Coins, Spinner, Swipes and
 * SpinnerPurchased followed by an id), and each change is saved before DisableBuyButtons repaints
 * the buttons from those keys and the in-memory coin count. HEX turns the hex color strings used
 * for styling into Colors.
 */
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System;

public class StoreScene : MonoBehaviour {
    /// <summary>
    /// Button ids passed to Buttons match these ordinals, so Play is 0.
    /// </summary>
    private enum BUTTONS { Play };

    /// <summary>
    /// Cached once in Start, then updated by CoinsEffect after each purchase.
    /// </summary>
    Text coinsLabel;

    /// <summary>
    /// In-memory balance, loaded in Start and written back on each purchase; DisableBuyButtons
    /// compares prices against it.
    /// </summary>
    int coins;

    /// <summary>
    /// Parallel tables indexed by spinner id: price, max RPM and extra swipes. All three must stay
    /// the same length, which DisableBuyButtons loops over.
    /// </summary>
    int[] prices = new int[]    { 0, 1000, 1250, 1500, 2000, 3000, 4000, 6000, 5000, 5500 };
    int[] rpms = new int[]      { 180, 240, 320, 350, 370, 420, 460, 475, 450, 455 };
    /// <summary>
    /// Added to the stored Swipes total when a spinner is bought, so buying id 8 adds 2.
    /// </summary>
    int[] swipes = new int[]    { 0, 0, 1, 1, 1, 1, 1, 1, 2, 2 };

    // Use this for initialization
    void Start() {
        // A first run with no stored value starts with 1000 coins.
        coins = PlayerPrefs.GetInt("Coins", 1000);
        coinsLabel = GameObject.Find("CoinsLabel").GetComponent<Text>();
        coinsLabel.text = coins.ToString();

        // Spinner 0 costs nothing and is marked owned on every visit, so it always shows as
        // equippable.
        PlayerPrefs.SetInt("SpinnerPurchased0", 1);
        PlayerPrefs.Save();

        // Runs after coins is loaded, because the affordability styling depends on it.
        DisableBuyButtons();
    }

    // Update is called once per frame
    void Update() {}


    public void Buttons(int id) {
        EventManager.Sound("touch");

        // Any other id does nothing beyond the sound.
        if (id == (int)BUTTONS.Play) SceneManager.LoadScene("GameScene");
    }

    public void Buy(int id) {
        EventManager.Sound("touch");

        // Purchase flags are 0 or 1 per id; a missing key reads as not owned.
        int purchased = PlayerPrefs.GetInt("SpinnerPurchased" + id, 0);

        if (purchased == 0) {
            // With too few coins nothing is stored; only the buttons are refreshed below.
            if (coins >= prices[id]) {
                // Example: 1300 coins buying id 2 at 1250 leaves 50, equips id 2 and raises Swipes
                // from the default 5 to 6.
                coins -= prices[id];

                PlayerPrefs.SetInt("Coins", coins);
                PlayerPrefs.SetInt("Spinner", id);
                PlayerPrefs.SetInt("SpinnerPurchased" + id, 1);
                PlayerPrefs.SetInt("Swipes", PlayerPrefs.GetInt("Swipes", 5) + swipes[id]);
                PlayerPrefs.Save();

                // The balance is already saved here; the coroutine only delays the label update.
                StartCoroutine(CoinsEffect(coins));
            }
        } else {
            // An owned spinner is just equipped, with no charge.
            PlayerPrefs.SetInt("Spinner", id);
            PlayerPrefs.Save();
        }

        // Repaints every button, since the new balance may change which other spinners are
        // affordable.
        DisableBuyButtons();
    }

    /// <summary>
    /// Accepts RRGGBB or RRGGBBAA, optionally prefixed with 0x or #, with alpha defaulting to 255;
    /// for example "0x102030" gives r 16, g 32, b 48, a 255.
    /// </summary>
    public static Color HEX(string hex) {
        hex = hex.Replace ("0x", string.Empty);
        hex = hex.Replace ("#", string.Empty);
        byte a = 255;
        byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
        if(hex.Length == 8) {
            a = byte.Parse(hex.Substring(6,2), System.Globalization.NumberStyles.HexNumber);
        }

        return new Color32(r, g, b, a);
    }

    public void DisableBuyButtons() {
        // Equipped id, defaulting to spinner 0.
        int currentSpinner = PlayerPrefs.GetInt("Spinner", 0);

        // Thumbs missing from the scene are skipped.
        for(int i = 0; i < prices.Length; i++) {
			GameObject spinnerThumb = GameObject.Find("SpinnerThumb" + i);
            if (spinnerThumb != null) {
                int purchased = PlayerPrefs.GetInt("SpinnerPurchased" + i, 0);
                // Each thumb is expected to hold a ButtonAction child, which has Text and Coin
                // children, plus a Description child.
                GameObject buttonAction = spinnerThumb.transform.Find("ButtonAction").gameObject;

                // The first three branches are mutually exclusive by ownership and affordability;
                // a stored flag other than 0 or 1 matches none of them.
                if (purchased == 0 && coins >= prices[i]) {
                    ColorBlock colors = buttonAction.GetComponent<Button>().colors;
                    colors.normalColor = StoreScene.HEX("FFB900");
                    colors.pressedColor = StoreScene.HEX("F0AE00");
                    colors.highlightedColor = StoreScene.HEX("FFB900");
                    buttonAction.GetComponent<Button>().colors = colors;

                    GameObject buttonActionText = buttonAction.transform.Find("Text").gameObject;
                    buttonActionText.GetComponent<Text>().text = prices[i].ToString();
                }

                // An unaffordable item gets a non-interactable button, with its text and coin icon
                // dimmed to 40% opacity.
                if (purchased == 0 && coins < prices[i]) {
                    ColorBlock colors = buttonAction.GetComponent<Button>().colors;
                    colors.normalColor = StoreScene.HEX("FFB900");
                    colors.pressedColor = StoreScene.HEX("F0AE00");
                    colors.highlightedColor = StoreScene.HEX("FFB900");
                    colors.disabledColor = StoreScene.HEX("FFB90000");
                    buttonAction.GetComponent<Button>().colors = colors;
                    buttonAction.GetComponent<Button>().interactable = false;

                    GameObject buttonActionText = buttonAction.transform.Find("Text").gameObject;
                    buttonActionText.GetComponent<Text>().text = prices[i].ToString();
                    buttonActionText.GetComponent<Text>().color = new Color(1,1,1,0.4f);

                    GameObject buttonActionCoin = buttonAction.transform.Find("Coin").gameObject;
                    buttonActionCoin.GetComponent<Image>().color = new Color(1,1,1,0.4f);
                }

                // An owned item shows EQUIP, with the coin icon hidden and the text recentred
                // horizontally.
                if (purchased == 1) {
                    ColorBlock colors = buttonAction.GetComponent<Button>().colors;
                    colors.normalColor = StoreScene.HEX("95E7B9");
                    colors.pressedColor = StoreScene.HEX("31FFC1");
                    colors.highlightedColor = StoreScene.HEX("95E7B9");
                    buttonAction.GetComponent<Button>().colors = colors;

                    GameObject buttonActionText = buttonAction.transform.Find("Text").gameObject;
                    buttonActionText.GetComponent<Text>().text = "EQUIP";
                    buttonActionText.GetComponent<Text>().fontSize = 28;
                    buttonActionText.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                    buttonActionText.transform.localPosition = new Vector3(0f, buttonActionText.transform.localPosition.y, 0f);

                    GameObject buttonActionCoin = buttonAction.transform.Find("Coin").gameObject;
                    buttonActionCoin.SetActive(false);
                }

                // Runs after the ownership branches, so the equipped spinner's label overrides
                // EQUIP; its thumb also gets a different background from the rest.
                if (currentSpinner == i) {
                    ColorBlock colors = buttonAction.GetComponent<Button>().colors;
                    colors.normalColor = StoreScene.HEX("95E7B9");
                    colors.pressedColor = StoreScene.HEX("31FFC1");
                    colors.highlightedColor = StoreScene.HEX("95E7B9");
                    buttonAction.GetComponent<Button>().colors = colors;

                    GameObject buttonActionText = buttonAction.transform.Find("Text").gameObject;
                    buttonActionText.GetComponent<Text>().text = "EQUIPED";
                    buttonActionText.GetComponent<Text>().fontSize = 28;
                    buttonActionText.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                    buttonActionText.transform.localPosition = new Vector3(0f, buttonActionText.transform.localPosition.y, 0f);

                    GameObject buttonActionCoin = buttonAction.transform.Find("Coin").gameObject;
                    buttonActionCoin.SetActive(false);

                    spinnerThumb.GetComponent<Image>().color = StoreScene.HEX("444444");
                } else {
                    spinnerThumb.GetComponent<Image>().color = StoreScene.HEX("383838");
                }

                GameObject description = spinnerThumb.transform.Find("Description").gameObject;
                // For id 8 this reads "Max RPM: 450" and "Swipes: +2" on two lines.
                description.GetComponent<Text>().text = "Max RPM: " + rpms[i] + "\nSwipes: +" + swipes[i];
            }
        }
    }

    /// <summary>
    /// Shows the balance passed in, not the field, after 0.14 seconds.
    /// </summary>
    private IEnumerator CoinsEffect(int coins) {
        yield return new WaitForSeconds(0.14f);
        coinsLabel.text = coins.ToString();
    }
}
