/*
 * A script that switches every object in ui_buttons off or on together; a null array makes either
 * call throw.
 */
using UnityEngine;

public class ui_handler : MonoBehaviour
{
    public GameObject[] ui_buttons;

    public void HideUIButtons()
    {
        foreach (GameObject button in ui_buttons)
        {
            button.SetActive(false);
        }
    }
    public void ShowUIButtons()
    {
        foreach (GameObject button in ui_buttons)
        {
            button.SetActive(true);
        }
    }
}
