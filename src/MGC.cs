/*
 * Shows MGButton only while the menu controller is in its main state. It checks every frame but
 * only acts when the state changes.
 */
using UnityEngine;

public class MGC : MonoBehaviour
{
    public GameObject MGButton;

    /// <summary>
    /// prev starts at the enum's default value, so if the menu begins in that state, OnStateChanged
    /// does not run until the state first changes.
    /// </summary>
    private MenuController.statusMenu prev;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (MenuController.Instance.StatusMenu != prev)
        {
            OnStateChanged();
            prev = MenuController.Instance.StatusMenu;
        }
    }

    void OnStateChanged()
    {
        MGButton.SetActive(MenuController.Instance.StatusMenu == MenuController.statusMenu.main);
    }
}
