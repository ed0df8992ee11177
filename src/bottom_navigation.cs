/*
 * Scrolls a horizontal item strip in steps. The next and previous buttons compute a target
 * scrollbar value, and Update moves the scrollbar toward it by unit_margin each frame until the
 * target is reached. MainControllerHandler hides and shows the two arrow buttons around a
 * screenshot through HideUIButtons and ShowUIButtons.
 */
using UnityEngine;
using System.Collections;

public class bottom_navigation : MonoBehaviour
{
    public GameObject items_panel;
    public UnityEngine.UI.Scrollbar horizontal_scrollbar;
    /// <summary>
    /// margin is one button step in scrollbar units (0 to 1). unit_margin is the per-frame
    /// increment and must be positive, or Update never reaches the target.
    /// </summary>
    public float margin;
    public float unit_margin;
    UnityEngine.UI.Button btn_next;
    UnityEngine.UI.Button btn_prev;
    GameObject btn_next_obj;
    GameObject btn_prev_obj;
    bool IsMovingNext = false;
    bool IsMovingPrev = false;
    SoundManager soundManager;

    float nextDelta = 0;
    float prevDelta = 0;

    float zoom_unit = 0.2f;
    bool IsZoomingIn = false;
    bool IsZoomingOut = false;

    // Use this for initialization
    void Start()
    {
        soundManager = GameObject.Find("SoundController").GetComponent<SoundManager>();
        btn_next_obj = GameObject.Find("btn_next");
        btn_prev_obj = GameObject.Find("btn_prev");
        btn_next = btn_next_obj.GetComponent<UnityEngine.UI.Button>();
        btn_prev = btn_prev_obj.GetComponent<UnityEngine.UI.Button>();
        WireEvents();
    }
    public void HideUIButtons()
    {
        btn_next_obj.SetActive(false);
        btn_prev_obj.SetActive(false);
    }
    public void ShowUIButtons()
    {
        btn_next_obj.SetActive(true);
        btn_prev_obj.SetActive(true);
    }
    IEnumerator ZoomIn()
    {
        yield return new WaitForSeconds(.1f);
        iTween.MoveTo(Camera.main.gameObject, new Vector3(0, 3, -11), 0.5f);
    }
    IEnumerator ZoomOut()
    {
        yield return new WaitForSeconds(.1f);
        iTween.MoveTo(Camera.main.gameObject, new Vector3(0, 0, -11), 1f);
    }
    private void WireEvents()
    {
        btn_next.onClick.AddListener(delegate {


            if (horizontal_scrollbar.value < 1)
            {
                IsMovingNext = true;
                // Clamps the target at 1: with value 0.9 and margin 0.25 the target is 1 instead
                // of 1.15.
                nextDelta = (horizontal_scrollbar.value + margin) > 1 ? 1 : horizontal_scrollbar.value + margin;

            }
        });

        btn_prev.onClick.AddListener(delegate {

            if (horizontal_scrollbar.value > 0)
            {
                IsMovingPrev = true;
                // Clamps at 0 the same way, so 0.1 minus 0.25 gives 0.
                prevDelta = (horizontal_scrollbar.value - margin) < 0 ? 0 : horizontal_scrollbar.value - margin;
            }
        });
    }
    // Update is called once per frame
    void Update()
    {
        if (IsMovingNext)
        {
            // The check comes before the step, so the value can pass the target by up to one
            // unit_margin, and Scrollbar.value itself stays within 0..1. Moving next is served
            // first, so a previous press made meanwhile waits until this motion ends.
            if (horizontal_scrollbar.value < nextDelta)
            {
                horizontal_scrollbar.value = horizontal_scrollbar.value + unit_margin;
            }
            else
            {
                IsMovingNext = false;
            }


        }
        else if (IsMovingPrev)
        {
            if (horizontal_scrollbar.value > prevDelta)
            {
                horizontal_scrollbar.value = horizontal_scrollbar.value - unit_margin;

            }
            else
            {
                IsMovingPrev = false;
            }


        }
    }
}
