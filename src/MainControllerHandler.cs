/*
 * Drives the dress-up scene. A category button selects a MAKEUP_ITEMS value, rebuilds a vertical
 * list of thumbnail buttons from the matching MakeupItemOptions entry and slides the options bar
 * in. Tapping a thumbnail loads a sprite from Resources by category folder and 1-based index, puts
 * it on that category's SpriteRenderer and slides the bar out. Category buttons also set zoom
 * flags, which Update turns into per-frame changes of the main camera's size and height. The
 * camera button hides the UI, captures through CaptureAndSave, restores the UI and shows a popup;
 * interstitials appear only while ApplicationCommon.ad_free is 0.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One category's thumbnail set as edited in the Inspector. ItemType matches it to
/// ApplicationCommon.SelectedMakeupItem, and item_name is its folder under 2D/items. options_count
/// sets how many buttons are built, so it must not exceed option_sprites.Length, or the build loop
/// throws IndexOutOfRangeException.
/// </summary>
[System.Serializable]
public class MakeupItemOptions
{
    public MAKEUP_ITEMS ItemType;
    public string item_name;
    public int options_count;
    public Sprite[] option_sprites;
}
public class MainControllerHandler : MonoBehaviour
{
    /// <summary>
    /// Searched in order by LoadMakeupItemOptions; the first entry whose ItemType equals the
    /// selected category wins, and any later duplicate is ignored.
    /// </summary>
    public MakeupItemOptions[] MakeupItemsList;
    public Sprite[] lipstickList;
    Texture2D SelectedTexture;
    /// <summary>
    /// Every child of _optionsCanvas is destroyed and rebuilt for each category; _optionsItem is
    /// the prefab cloned once per thumbnail.
    /// </summary>
    public Transform _optionsCanvas;
    public Transform _optionsItem;
    public GameObject OptionsBar;
    public GameObject dress;
    public GameObject bag;
    public GameObject hairs;
    public GameObject bracelete;
    public GameObject shoes;
    public GameObject crown;
    public GameObject necklace;
    SpriteRenderer dressSpriteRenderer;
    SpriteRenderer bagSpriteRenderer;
    SpriteRenderer hairSpriteRenderer;
    SpriteRenderer braceleteSpriteRenderer;
    SpriteRenderer shoesSpriteRenderer;
    SpriteRenderer crownSpriteRenderer;
    SpriteRenderer necklaceSpriteRenderer;
    public GameObject ItemsBar;
    bottom_navigation bottomNavigation;
    /// <summary>
    /// Records whether OptionsBar is slid in, because AnimateSideBar moves it by a relative offset
    /// and must not apply the same move twice.
    /// </summary>
    bool IsNavOpen = false;
    public GameObject lipstick_item;
    SoundManager soundManager;
    /// <summary>
    /// Replaced in Start by Utils.getX(125); the options bar moves this distance horizontally in
    /// each direction.
    /// </summary>
    float right_nav_margin = 125;
    CaptureAndSave snapShot;
    /// <summary>
    /// Amount applied per frame to both the camera's orthographic size and its y position while a
    /// zoom flag is set.
    /// </summary>
    float zoom_unit = 0.2f;
    bool IsZoomingIn = false;
    bool IsZoomingOut = false;
    public GameObject screenshot_captured_popup;
    MakeupItemOptions selectedMakeupOption = null;
    // Use this for initialization
    void Start()
    {
        //find the CaptureAndSave snapshot also
        snapShot = FindObjectOfType<CaptureAndSave>();
        soundManager = GameObject.Find("SoundController").GetComponent<SoundManager>();
        right_nav_margin = Utils.getX(125);
        dressSpriteRenderer = dress.GetComponent<SpriteRenderer>();
        braceleteSpriteRenderer = bracelete.GetComponent<SpriteRenderer>();
        necklaceSpriteRenderer = necklace.GetComponent<SpriteRenderer>();
        bagSpriteRenderer = bag.GetComponent<SpriteRenderer>();
        shoesSpriteRenderer = shoes.GetComponent<SpriteRenderer>();
        hairSpriteRenderer = hairs.GetComponent<SpriteRenderer>();
        crownSpriteRenderer = crown.GetComponent<SpriteRenderer>();
        AnimateSideBar(false);
        // Builds thumbnails for whatever category ApplicationCommon.SelectedMakeupItem already
        // holds, so the list is filled before any button is pressed.
        LoadMakeupItemOptions();
        bottomNavigation = GameObject.Find("BottomNavigation").GetComponent<bottom_navigation>();
        soundManager.PlayBackgroundMusic();

        //register ui events
        WireDressupItemEvents();

        //show interstitial ad
       ShowInterstitialAd();
    }
    void Update()
    {
        //handle Zooming in Zoom out
        if (IsZoomingIn)
        {
            // Example: at size 3.1 one step gives 2.9 and the camera rises 0.2; the next frame
            // finds 2.9 not above 3 and stops, so the size can end up to one step past the bound.
            // The z position is forced to -11 on every step.
            if (Camera.main.orthographicSize > 3)
            {
                Camera.main.orthographicSize = Camera.main.orthographicSize - zoom_unit;
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y + zoom_unit, -11f);
            }
            else
            {
                IsZoomingIn = false;
            }
        }
        else if (IsZoomingOut)
        {
            // Mirrors zooming in up to a size of 6.4, lowering the camera by the same step so its
            // height falls back as the size grows.
            if (Camera.main.orthographicSize < 6.4)
            {
                Camera.main.orthographicSize = Camera.main.orthographicSize + zoom_unit;
                Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y - zoom_unit, -11f);
            }
            else
            {
                IsZoomingOut = false;
            }
        }
    }
    private void WireDressupItemEvents()
    {
        //dress
        GameObject.Find("btn_dress").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate
        {
            // Dress, bag, shoes and bracelet only set IsZoomingOut. A zoom in that is still
            // running finishes first, because Update checks it before zooming out.
            IsZoomingOut = true;
            HandleSelectedItemEvent(MAKEUP_ITEMS.DRESS);
        });
        //bag
        GameObject.Find("btn_bag").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate
        {
            IsZoomingOut = true;
            HandleSelectedItemEvent(MAKEUP_ITEMS.BAG);
        });
        //hair
        GameObject.Find("btn_hairs").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate
        {
            // Hair, necklace and crown zoom in and clear IsZoomingOut, so the two motions do not
            // alternate.
            IsZoomingIn = true;
            IsZoomingOut = false;
            HandleSelectedItemEvent(MAKEUP_ITEMS.HAIR);
        });
        //shoes
        GameObject.Find("btn_shoes").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate
        {
            IsZoomingOut = true;
            HandleSelectedItemEvent(MAKEUP_ITEMS.SHOES);
        });
        //necklace
        GameObject.Find("btn_necklace").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate
        {
            IsZoomingIn = true;
            IsZoomingOut = false;
            HandleSelectedItemEvent(MAKEUP_ITEMS.NECKLACE);
        });
        //bracelete
        GameObject.Find("btn_bracelete").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate
        {
            IsZoomingOut = true;
            HandleSelectedItemEvent(MAKEUP_ITEMS.BRACELETE);
        });
        //crown
        GameObject.Find("btn_crown").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate
        {
            IsZoomingIn = true;
            IsZoomingOut = false;
            HandleSelectedItemEvent(MAKEUP_ITEMS.CROWN);
        });
        //snapshot
        GameObject.Find("btn_camera").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate
        {
            IsZoomingOut = true;

            //hide all the ui elements, call ui_handler hides all buttons
            GetComponent<ui_handler>().HideUIButtons();

            soundManager.PlayCamersSound();
            // The ui_handler buttons, the items bar and the bottom navigation arrows are hidden to
            // keep them out of the captured image; TakeScreenshot shows them again.
            ItemsBar.SetActive(false);
            bottomNavigation.HideUIButtons();

            ShowInterstitialAd();

            StartCoroutine(TakeScreenshot());
        });

        //screenshot_captured_popup -> btn_captured_ok
        GameObject.Find("btn_captured_ok").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate
        {
            // Shrinks the popup that TakeScreenshot scaled up to 1.
            iTween.ScaleTo(screenshot_captured_popup, new Vector3(0, 0, 0), 1f);
        });

    }
    /// <summary>
    /// Rebuilds the thumbnail list only when the category changes, so pressing the same category
    /// again keeps the existing buttons. The click sound and the opening slide happen either way.
    /// </summary>
    private void HandleSelectedItemEvent(MAKEUP_ITEMS item_type)
    {
        if (ApplicationCommon.SelectedMakeupItem != item_type)
        {
            ApplicationCommon.SelectedMakeupItem = item_type;
            LoadMakeupItemOptions();
        }
        soundManager.PlayClickSound();
        AnimateSideBar(true);
    }
    IEnumerator TakeScreenshot()
    {
        // The first 0.2 s wait lets the UI hidden by the camera button leave the rendered frame
        // before the capture call. The second keeps it hidden for another 0.2 s afterwards.
        yield return new WaitForSeconds(.2f);

        //actually take the screenshot after that
        snapShot.CaptureAndSaveToAlbum();
        yield return new WaitForSeconds(.2f);
        //show the ui buttons again

        GetComponent<ui_handler>().ShowUIButtons();
        bottomNavigation.ShowUIButtons();
        ItemsBar.SetActive(true);

        //show interstitial ad
        ShowInterstitialAd();

        //Show the popup
        iTween.ScaleTo(screenshot_captured_popup, new Vector3(1, 1, 1), 1f);

    }
    private void LoadMakeupItemOptions()
    {
        // Destroy is deferred until after the current frame's update, so the old thumbnails still
        // exist while the new ones are added, and they are gone before rendering.
        foreach (Transform child in _optionsCanvas)
        {
            Destroy(child.gameObject);
        }

        // Reset first, so a category with no entry leaves the canvas empty instead of reusing the
        // previous entry.
        selectedMakeupOption = null;
        foreach (MakeupItemOptions item in MakeupItemsList)
        {
            if (item.ItemType == ApplicationCommon.SelectedMakeupItem)
            {
                selectedMakeupOption = item;
                break;
            }
        }

        if (selectedMakeupOption != null)
        {

            int vertical_margin = -100;
            int x_pos_variable = 0;
            int y_pos_variable = -40;
            int old_value_y = 0;
            int old_value_x = 0;
            // Sizes the scroll content from the option count. With 10 options len is 10*100-600 =
            // 400, so offsetMin.y is -400 and the content reaches 400 units further down. With 4
            // options len is -200, so offsetMin.y becomes 200 and the bottom edge moves up
            // instead.
            float len = (selectedMakeupOption.options_count * 100) - 600;
            _optionsCanvas.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
            _optionsCanvas.GetComponent<RectTransform>().offsetMin = new Vector2(20, -len);

            for (int i = 0; i < selectedMakeupOption.options_count; i++)
            {
                Transform item_prototype = Instantiate(_optionsItem);

                // Each thumbnail sits 100 units below the previous one, starting at y = -40 (-40,
                // -140, -240 ...). Because SetParent is called with worldPositionStays false,
                // these values become local coordinates under _optionsCanvas.
                item_prototype.gameObject.transform.position = new Vector3(x_pos_variable, y_pos_variable, 0);
                item_prototype.gameObject.transform.localScale = new Vector3(1, 1, 1);

                // The object name holds the 0-based index, while the click handler receives i+1
                // for the 1-based resource file.
                item_prototype.name = i.ToString();

                item_prototype.gameObject.GetComponent<RectTransform>().anchorMin = new Vector2(.5f, 1);
                item_prototype.gameObject.GetComponent<RectTransform>().anchorMax = new Vector2(.5f, 1);
                item_prototype.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 80);
                item_prototype.transform.SetParent(_optionsCanvas, false);

                // The thumbnail comes from option_sprites, but the sprite applied on click is
                // loaded separately from Resources, so the two only correspond if both are kept in
                // the same order.
                item_prototype.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = selectedMakeupOption.option_sprites[i];

                //register image click event
                RegisterImageButton(item_prototype.gameObject.GetComponent<UnityEngine.UI.Button>(),selectedMakeupOption.item_name, i+1);

                y_pos_variable += vertical_margin;
            }


        }
        

    }
    /// <summary>
    /// makeup_type and index are parameters, so each listener captures its own copy and every
    /// thumbnail reports its own option. The adding sound plays before the option is applied.
    /// </summary>
    private void RegisterImageButton(UnityEngine.UI.Button imgButton,string makeup_type,int index)
    {
        imgButton.onClick.AddListener(delegate {

            soundManager.PlayAddingSound();
            HandleImageClickedEvent(makeup_type,index);
        });
    }
    private void HandleImageClickedEvent(string makeup_type, int option_index)
    {
        // Routes to the renderer of the category that is current at click time. A category with no
        // case here applies nothing, but the bar still slides out.
        switch (ApplicationCommon.SelectedMakeupItem)
        {
            case MAKEUP_ITEMS.DRESS:
                HandleSelectedItemSpriteRenderer(makeup_type, option_index,dressSpriteRenderer);
                break;
            case MAKEUP_ITEMS.NECKLACE:
                HandleSelectedItemSpriteRenderer(makeup_type, option_index, necklaceSpriteRenderer);
                break;
            case MAKEUP_ITEMS.HAIR:
                HandleSelectedItemSpriteRenderer(makeup_type, option_index, hairSpriteRenderer);
                break;
            case MAKEUP_ITEMS.BAG:
                HandleSelectedItemSpriteRenderer(makeup_type, option_index, bagSpriteRenderer);
                break;
            case MAKEUP_ITEMS.SHOES:
                HandleSelectedItemSpriteRenderer(makeup_type, option_index, shoesSpriteRenderer);
                break;
            case MAKEUP_ITEMS.CROWN:
                HandleSelectedItemSpriteRenderer(makeup_type, option_index, crownSpriteRenderer);
                break;
            case MAKEUP_ITEMS.BRACELETE:
                HandleSelectedItemSpriteRenderer(makeup_type, option_index, braceleteSpriteRenderer);
                break;
        }
        AnimateSideBar(false);
    }
    private void HandleSelectedItemSpriteRenderer(string makeup_type,int option_index,SpriteRenderer spriteRenderer)
    {
        // Example: an item_name of dress with option 3 gives the path 2D/items/dress/3.
        string img_path = "2D/items/" + makeup_type + "/" + option_index.ToString();

        // Resources.Load returns null when no sprite exists at that path, and the renderer's
        // sprite is then cleared.
        Sprite normal_sprite = Resources.Load<Sprite>(img_path);
        spriteRenderer.sprite = normal_sprite;
    }
    private void AnimateSideBar(bool isOpen)
    {
        // Acts only on a real state change. Opening moves the bar left by right_nav_margin over 1
        // s and closing moves it back, so repeated opens from several category buttons never push
        // it further.
        if (isOpen && !IsNavOpen)
        {
            IsNavOpen = true;
            iTween.MoveBy(OptionsBar.gameObject, new Vector3(-right_nav_margin, 0, 0), 1f);
        }
        else if (!isOpen && IsNavOpen)
        {
            IsNavOpen = false;
            iTween.MoveBy(OptionsBar.gameObject, new Vector3(right_nav_margin, 0, 0), 1f);
        }
    }
    private void ShowInterstitialAd()
    {
        // MainController sets ad_free from PlayerPrefs, and a completed ad-free purchase in that
        // scene sets it to 1.
        if (ApplicationCommon.ad_free == 0)
        {
            AdMob.showInterstitial();
        }
    }
}
