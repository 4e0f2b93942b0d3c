using UnityEngine;

public class MGC : MonoBehaviour
{
    public GameObject MGButton;

    private NMenu.NMenuState prev;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (NMenu.Instance.State != prev)
        {
            OnStateChanged();
            prev = NMenu.Instance.State;
        }
    }

    void OnStateChanged()
    {
        MGButton.SetActive(NMenu.Instance.State == NMenu.NMenuState.Normal);
    }
}
