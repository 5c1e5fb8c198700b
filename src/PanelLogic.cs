/*
 * Toggles one panel open and closed on each button click and hides a second panel on every click,
 * starting with the first panel closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelLogic : MonoBehaviour {
    public Button ButtonToClick;
    public GameObject PanelToOpen;
    public GameObject PanelToHide;

    /// <summary>
    /// Records whether PanelToOpen is shown, so the next click knows which way to toggle.
    /// </summary>
    bool ButtonIsClicked;


    void Start()
    {
        ButtonToClick.onClick.AddListener(TaskOnClick);

        ButtonIsClicked = false;

        PanelToOpen.SetActive(false);
    }

    void TaskOnClick()
    {
        Debug.Log("You have clicked the button!");

        if (ButtonIsClicked == false)
        {
            ButtonIsClicked = true;
            PanelToOpen.SetActive(true);
        }

        else
        {
            ButtonIsClicked = false;
            PanelToOpen.SetActive(false);
        }

        PanelToHide.SetActive(false);
    }
}
