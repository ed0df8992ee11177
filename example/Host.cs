//The host's part that Unity plays on the device: it builds the two scenes as they would be loaded,
//passes the user's taps and keys in and runs the frames.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Order matters: HomeScene casts each index to MAKEUP_ITEMS, so hairs at index 2 is HAIR, and
    /// each name also names a MainControllerHandler field, a scene object, a resource folder and a
    /// btn_ button.
    /// </summary>
    static readonly string[] items = { "dress", "bag", "hairs", "shoes", "necklace", "bracelete", "crown" };

    public static void Start(string scene)
    {
        // Build must be set before Load, which destroys the old scene and calls it; the second of
        // frames after it sends the new scripts their Start.
        Engine.Build = Build;
        Engine.Load(scene);
        RunSecond();
    }
    //click NAME, key NAME or look, then one second of frames
    public static void Command(string line)
    {
        // Splitting at the first space only keeps names with spaces whole, so click Main Camera
        // gives click and Main Camera, and a bare word gives an empty name.
        string[] words = line.Trim().Split(' ', 2);
        string name = words.Length > 1 ? words[1] : "";
        if (words[0] == "click")
        {
            // Find sees only active objects, so a missing, inactive, non-Button or
            // non-interactable target prints the no button line.
            Button button = GameObject.Find(name)?.GetComponent<Button>();
            if (button != null && button.interactable)
                button.onClick.Invoke();
            else
                Console.WriteLine("no button " + name);
        }
        else if (words[0] == "key" && Enum.TryParse(name, out KeyCode key))
            Engine.keys.Add(key);
        else if (words[0] == "look")
            Look();
        else
            Console.WriteLine("commands: click NAME, key NAME, look");
        // Frames follow every command, a mistyped one too; a key from key NAME is seen by
        // Input.GetKeyDown only in the first of them, since each frame clears Engine.keys.
        RunSecond();
    }
    static void RunSecond()
    {
        // 30 frames of Time.deltaTime 1/30 make one simulated second; the loop stops early once
        // Application.Quit sets Engine.quit.
        for (int i = 0; i < 30 && !Engine.quit; i++)
        {
            Engine.Frame();
        }
    }
    static void Look()
    {
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            string line = o.name + " at " + o.transform.position + " scale " + o.transform.localScale;
            // The SpriteRenderer's sprite comes first; with no renderer, or one without a sprite,
            // the Image's sprite is used.
            Sprite sprite = o.GetComponent<SpriteRenderer>()?.sprite ?? o.GetComponent<Image>()?.sprite;
            if (sprite != null)
                line += " sprite " + sprite.name;
            if (o.GetComponent<Button>() is Button button)
                line += " interactable " + button.interactable;
            if (o.GetComponent<Scrollbar>() is Scrollbar scrollbar)
                line += " value " + scrollbar.value;
            if (o.GetComponent<Camera>() is Camera camera)
                line += " size " + camera.orthographicSize;
            Console.WriteLine(line);
        }
    }
    /// <summary>
    /// Any other name builds nothing, leaving an empty scene after Load has destroyed the old one.
    /// </summary>
    static void Build(string scene)
    {
        if (scene == "main_scene")
            MainScene();
        else if (scene == "home_scene")
            HomeScene();
    }
    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        // The constructor registers the object in Engine.objects and attaches the components in
        // the order given, sending each OnEnable.
        GameObject o = new GameObject(name, components);
        o.transform.SetParent(parent?.transform, false);
        return o;
    }
    static GameObject Popup(string name, string button)
    {
        GameObject popup = Make(name, null);
        // Zero scale hides the popup while it stays active, so Command can still find and click
        // its button.
        popup.transform.localScale = new Vector3(0, 0, 0);
        Make(button, popup, typeof(Button));
        return popup;
    }
    static void SoundController()
    {
        SoundManager sound = Make("SoundController", null, typeof(SoundManager)).GetComponent<SoundManager>();
        AudioSource Source(string name)
        {
            return Make(name, sound.gameObject, typeof(AudioSource)).GetComponent<AudioSource>();
        }
        sound.BackgroundMusic = Source("BackgroundMusic");
        // Looping keeps BackgroundMusic's isPlaying true after its first frame; the other sources
        // count as finished one frame after Play.
        sound.BackgroundMusic.loop = true;
        sound.ClickSounds = Source("ClickSounds");
        sound.CameraSounds = Source("CameraSounds");
        sound.addingSounds = Source("addingSounds");
    }
    static void MainScene()
    {
        SoundController();
        // Components get Start and Update in the order of these types: StoreScript before
        // MainController.
        GameObject controller = Make("MainController", null, typeof(StoreScript), typeof(MainController));
        Make("btn_play", null, typeof(Button));
        Make("btn_adfree", null, typeof(Button));
        Make("btn_rate", null, typeof(Button));
        GameObject popup = Popup("rateus_confirmation_popup", "btn_rate_confirm");
        Make("btn_rate_cancel", popup, typeof(Button));
        controller.GetComponent<MainController>().rateus_confirmation_popup = popup;
    }
    static void HomeScene()
    {
        Camera camera = Make("Main Camera", null, typeof(Camera)).GetComponent<Camera>();
        camera.orthographicSize = 6.4f;
        camera.transform.position = new Vector3(0, 0, -11);
        SoundController();
        MainControllerHandler handler = Make("Controller", null, typeof(MainControllerHandler), typeof(ui_handler)).GetComponent<MainControllerHandler>();
        //the character's parts stand in the handler's fields of the same names
        foreach (string item in items)
        {
            // GetField looks up public fields by name; an item with no such field gives null and
            // SetValue then throws.
            typeof(MainControllerHandler).GetField(item).SetValue(handler, Make(item, null, typeof(SpriteRenderer)));
        }
        Make("CaptureAndSave", null, typeof(CaptureAndSave));
        // Resources.Load gives null for a missing png, so an option sprite may be null; sprite
        // names are paths such as 2D/items/dress/1.
        handler.MakeupItemsList = items.Select((item, i) => new MakeupItemOptions
        {
            ItemType = (MAKEUP_ITEMS)i,
            item_name = item,
            options_count = 2,
            option_sprites = new[] { Resources.Load<Sprite>("2D/items/" + item + "/1"), Resources.Load<Sprite>("2D/items/" + item + "/2") }
        }).ToArray();
        handler.OptionsBar = Make("OptionsBar", null, typeof(RectTransform));
        handler._optionsCanvas = Make("OptionsCanvas", handler.OptionsBar, typeof(RectTransform)).transform;
        //the option prototype is kept out of the scene, as a prefab
        GameObject option = Make("OptionItem", null, typeof(RectTransform), typeof(Image), typeof(Button));
        // Outside Engine.objects the prototype gets no frames and cannot be found or listed by
        // look, while copies made with Instantiate join the scene.
        Engine.objects.Remove(option);
        handler._optionsItem = option.transform;
        // The btn_ buttons below are its children, so deactivating ItemsBar makes them inactive
        // too.
        handler.ItemsBar = Make("ItemsBar", null);
        foreach (string item in items)
        {
            Make("btn_" + item, handler.ItemsBar, typeof(Button));
        }
        handler.GetComponent<ui_handler>().ui_buttons = new[] { Make("btn_camera", null, typeof(Button)) };
        handler.screenshot_captured_popup = Popup("screenshot_captured_popup", "btn_captured_ok");
        bottom_navigation navigation = Make("BottomNavigation", null, typeof(bottom_navigation)).GetComponent<bottom_navigation>();
        navigation.items_panel = handler.ItemsBar;
        navigation.horizontal_scrollbar = Make("Scrollbar", navigation.gameObject, typeof(Scrollbar)).GetComponent<Scrollbar>();
        navigation.margin = 0.25f;
        navigation.unit_margin = 0.0625f;
        Make("btn_next", navigation.gameObject, typeof(Button));
        Make("btn_prev", navigation.gameObject, typeof(Button));
    }
}
