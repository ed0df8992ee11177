/*
 * Runs the start menu. On Start it seeds saved settings, copies them into ApplicationCommon, wires
 * the menu buttons and subscribes to StoreScript's purchase event, then starts ads and the banner
 * only when the saved ad-free flag is 0. The play button fades into home_scene, and the ad-free
 * button starts a purchase whose success disables that button and saves the flag. The rate buttons
 * show and hide a popup by scaling it. isPopupOpen is shared between the button handlers and
 * Update, so Escape closes an open popup before it ever quits.
 */
using UnityEngine;

public class MainController : MonoBehaviour
{
    bool isPopupOpen = false;
    public GameObject rateus_confirmation_popup;
    UnityEngine.UI.Button btnAdfree;
    StoreScript storeScript;
    SoundManager soundManager;

    void Start()
    {
        // GameObject.Find returns null when no object is named SoundController, so the scene must
        // contain one or this line throws.
        soundManager = GameObject.Find("SoundController").GetComponent<SoundManager>();

        storeScript = this.GetComponent<StoreScript>();

        //instantiate fader
        Fader.SetupAsSquaredFader(4);

        //load the game values
        LoadGameValues();

        //Find other UI Elements
        btnAdfree = GameObject.Find("btn_adfree").GetComponent<UnityEngine.UI.Button>();

        //ui events handler
        WireUIEvents();

        //handle the unity purchase events
        storeScript.SuccessfullPurchase_Event += (obj) =>
        {
            // Runs for any product id the store reports, so the button is disabled for every
            // product; only the ad-free id also saves the flag, updates ApplicationCommon and
            // calls AdMob.StopAdMob.
            btnAdfree.interactable = false;
            if (obj == AdNetworkID_Android.AD_FREE_INAPP_ID)
            {
                PlayerPrefs.SetInt(Constants.PLAYER_AD_FREE, 1);
                ApplicationCommon.ad_free = 1;
                AdMob.StopAdMob();
                btnAdfree.interactable = false;
            }
        };


        // check if ad free
        int adFree = PlayerPrefs.GetInt(Constants.PLAYER_AD_FREE, 0);

        // A missing key would give 0 here, but LoadGameValues has already seeded it, so 0 means no
        // ad-free purchase has been recorded.
        if (adFree == 0)
        { //show ads only when not ad free
            AdNetwork.loadAdNetwork();
            HZInterstitialAd.show("Menu");
            AdMob.StartAdMob();
            AdMob.SetLayoutPosition(Gravity.TOP | Gravity.CENTER_HORIZONTAL);
        }
        else
        {
            btnAdfree.interactable = false;
        }

        //plays the bakcground music
        soundManager.PlayBackgroundMusic();

    }
    /// <summary>
    /// Writes defaults only for absent keys, so values saved in earlier runs (for example sound set
    /// to 0) are kept. It then mirrors all three into ApplicationCommon, where
    /// MainControllerHandler reads ad_free instead of PlayerPrefs.
    /// </summary>
    private void LoadGameValues()
    {
        //intialize the game values

        if (!PlayerPrefs.HasKey(Constants.PLAYER_AD_FREE))
        {
            PlayerPrefs.SetInt(Constants.PLAYER_AD_FREE, 0);
        }
        if (!PlayerPrefs.HasKey(Constants.PLAYER_PREF_SOUND))
        {
            PlayerPrefs.SetInt(Constants.PLAYER_PREF_SOUND, 1);
        }
        if (!PlayerPrefs.HasKey(Constants.PLAYER_AD_SS_INDEX))
        {
            PlayerPrefs.SetInt(Constants.PLAYER_AD_SS_INDEX, 100);
        }

        //equip the game in application
        ApplicationCommon.ad_free = PlayerPrefs.GetInt(Constants.PLAYER_AD_FREE, 0);
        ApplicationCommon.sound_status = PlayerPrefs.GetInt(Constants.PLAYER_PREF_SOUND, 1);
        ApplicationCommon.ss_count = PlayerPrefs.GetInt(Constants.PLAYER_AD_SS_INDEX, 100);

        // Writes the seeded defaults to disk now rather than leaving them until the app exits.
        PlayerPrefs.Save();
    }

    // Update is called once per frame
    void Update()
    {
        // On Android the back button arrives as KeyCode.Escape, so back first closes the rate
        // popup and only quits when no popup is open.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isPopupOpen)
            {
                //close the popup
                soundManager.PlayClickSound();
                // The flag is cleared before the half-second shrink starts, so a second Escape
                // during the animation quits.
                isPopupOpen = false;
                iTween.ScaleTo(rateus_confirmation_popup, new Vector3(0, 0, 0), 0.5f);
            }
            else
            {
                soundManager.PlayClickSound();
                Application.Quit();
            }
        }
    }
    private void WireUIEvents()
    {
        GameObject.Find("btn_play").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate {

            soundManager.PlayClickSound();

            // Chains a 1 s fade, a 1 s pause, the load of home_scene and another 1 s fade on the
            // shared Fader instance that SetupAsSquaredFader created in Start.
            Fader.Instance
                .FadeIn(1f).Pause(1f)
                .LoadLevel("home_scene")
                .FadeOut(1f);

        });

        // Start must assign btnAdfree before calling WireUIEvents, or AddListener throws on the
        // null field.
        btnAdfree.onClick.AddListener(delegate {

            soundManager.PlayClickSound();

            //do online purchase
            storeScript.PurchaseProduct(AdNetworkID_Android.AD_FREE_INAPP_ID);

        });

        GameObject.Find("btn_rate").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate {

            soundManager.PlayClickSound();
            //open the popup
            if (!isPopupOpen)
            {
                isPopupOpen = true;
                //show the popup
                iTween.ScaleTo(rateus_confirmation_popup, new Vector3(1, 1, 1), 0.5f);
            }

        });

        GameObject.Find("btn_rate_confirm").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate {
            soundManager.PlayClickSound();

            isPopupOpen = false;
            RateHandler();
            iTween.ScaleTo(rateus_confirmation_popup, new Vector3(0, 0, 0), 0.5f);

        });//btn_rate_confirm

        GameObject.Find("btn_rate_cancel").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate {

            soundManager.PlayClickSound();

            isPopupOpen = false;
            iTween.ScaleTo(rateus_confirmation_popup, new Vector3(0, 0, 0), 0.5f);

        });
    }
    private void RateHandler()
    {
        // Opens a URL built from the package name constant; both the confirm handler and Escape
        // rely on isPopupOpen already being false.
        Application.OpenURL("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME);
    }
}
