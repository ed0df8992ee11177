/*
 * Drives the game through Host's text commands, from main_scene via btn_play into the dressing
 * scene, and checks sprites, positions, camera zoom, sounds and ad calls through the stubs' logs
 * and state. GameTest resets prefs, purchases and the selected item before each constructor starts
 * main_scene, and each Run returns only what was logged since the previous one.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeSceneTests : GameTest
{
    public HomeSceneTests()
    {
        Host.Start("main_scene");
    }
    /// <summary>
    /// Sprite names of OptionsCanvas's children in child order, read from each child's Image; a
    /// child without an Image throws.
    /// </summary>
    static string[] Options()
    {
        return Find("OptionsCanvas").Cast<Transform>().Select(o => o.GetComponent<Image>().sprite.name).ToArray();
    }

    [Fact]
    public void StartsWithTheDressOptionsAndAnInterstitial()
    {
        string log = Run("click btn_play");
        Assert.Equal(new[] { "2D/items/dress/1", "2D/items/dress/2" }, Options());
        // 0 is also where the bar returns after an option is picked, while a category click moves
        // it to -Utils.getX(125).
        Assert.Equal(0, Find("OptionsBar").position.x);
        // BackgroundMusic loops, so the stub reports it playing beyond the frame it started in.
        Assert.True(Find<AudioSource>("BackgroundMusic").isPlaying);
        Assert.Contains("AdMob: interstitial shown", log);
    }

    [Fact]
    public void CategoryFillsTheSideBarAndZooms()
    {
        Run("click btn_play");
        Assert.Contains("play ClickSounds", Run("click btn_hairs"));
        Assert.Equal(new[] { "2D/items/hairs/1", "2D/items/hairs/2" }, Options());
        // With Screen.width 800, Utils.getX(125) is 125, so the bar is expected at x = -125.
        Assert.Equal(-Utils.getX(125), Find("OptionsBar").position.x);
        Camera camera = Find<Camera>("Main Camera");
        //it stops at the first step at or below 3
        Assert.InRange(camera.orthographicSize, 2.79f, 3f);
        Assert.InRange(camera.transform.position.y, 3.59f, 3.61f);

        Run("click btn_shoes");
        // Shoes bring the camera back to the size 6.4 and y 0 that HomeScene builds it with.
        Assert.InRange(camera.orthographicSize, 6.39f, 6.41f);
        Assert.InRange(camera.transform.position.y, -0.01f, 0.01f);
        Assert.Equal(-Utils.getX(125), Find("OptionsBar").position.x);

        // Clicking the category already shown must keep the very same option objects, not new
        // copies.
        Transform[] shown = Find("OptionsCanvas").Cast<Transform>().ToArray();
        Run("click btn_shoes");
        Assert.Equal(shown, Find("OptionsCanvas").Cast<Transform>().ToArray());
    }

    [Fact]
    public void OptionDressesThePartAndClosesTheSideBar()
    {
        Run("click btn_play", "click btn_bag");
        // The option is clicked by the name 1, and the bag is expected to take the second sprite,
        // 2D/items/bag/2.
        Assert.Contains("play addingSounds", Run("click 1"));
        Assert.Equal("2D/items/bag/2", Find<SpriteRenderer>("bag").sprite.name);
        Assert.Equal(0, Find("OptionsBar").position.x);
    }

    [Fact]
    public void ScreenshotHidesTheButtonsAndSavesThePicture()
    {
        Run("click btn_play", "click btn_dress", "click 0");
        string[] buttons = { "btn_camera", "btn_dress", "btn_next", "btn_prev" };
        // Invoked directly rather than through Command, so no frames run before the buttons are
        // checked as hidden.
        Find<Button>("btn_camera").onClick.Invoke();
        Assert.All(buttons, b => Assert.Null(GameObject.Find(b)));
        // The checks below expect the sound, the ad, the picture and the restored buttons within
        // this one second of frames.
        string log = Run("look");
        Assert.Contains("play CameraSounds", log);
        Assert.Contains("AdMob: interstitial shown", log);
        // Substring(15) drops the 15 characters of "CaptureAndSave " that the stub logs before the
        // path.
        string picture = log.Split('\n').First(l => l.EndsWith(".txt")).Substring(15);
        Assert.Contains("dress 2D/items/dress/1", File.ReadAllLines(picture));
        Assert.All(buttons, b => Assert.NotNull(GameObject.Find(b)));
        // Popup builds it at scale 0; the capture is expected to raise it to 1 and btn_captured_ok
        // to bring it back to 0.
        Assert.Equal(1, Find("screenshot_captured_popup").localScale.x);
        Run("click btn_captured_ok");
        Assert.Equal(0, Find("screenshot_captured_popup").localScale.x);
    }

    [Fact]
    public void BottomNavigationScrollsByMarginWithinItsEnds()
    {
        Run("click btn_play");
        Scrollbar scrollbar = Find<Scrollbar>("Scrollbar");
        Run("click btn_prev");
        Assert.Equal(0, scrollbar.value);
        Run("click btn_next");
        Assert.Equal(0.25f, scrollbar.value);
        // From 0.25, four more steps give 1.25, which Scrollbar.value clamps to 1; later 0.75 less
        // four steps gives -0.25, clamped to 0.
        Run("click btn_next", "click btn_next", "click btn_next", "click btn_next");
        Assert.Equal(1, scrollbar.value);
        Run("click btn_prev");
        Assert.Equal(0.75f, scrollbar.value);
        Run("click btn_prev", "click btn_prev", "click btn_prev", "click btn_prev");
        Assert.Equal(0, scrollbar.value);
    }
}
