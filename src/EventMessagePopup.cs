/*
 * Shows a message in a popup nested under a parent overlay: Show activates the parent, then
 * itself, and sets the text, and OK hides both.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventMessagePopup : MonoBehaviour
{
    public Button OkButton;
    public Text Message;

    void Start()
    {
        OkButton.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
            gameObject.transform.parent.gameObject.SetActive(false);
        });
    }

    public void Show(string message)
    {
        gameObject.transform.parent.gameObject.SetActive(true);
        gameObject.SetActive(true);
        Message.text = message;
    }
}
