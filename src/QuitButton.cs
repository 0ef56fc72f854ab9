/*
 * Quits the application when the attached object receives an OnClick message.
 */
using UnityEngine;

public class QuitButton : MonoBehaviour {
    public BackDeviceButtonBehaviour bdbb;

    void OnClick() {
        Application.Quit();
    }
}
