/*
 * Loads the Credits scene when the button receives an OnClick message.
 */
using UnityEngine;

public class BHPopupCreditsButtonBehavior : MonoBehaviour
{
    private void OnClick()
    {
        Application.LoadLevel("Credits");
    }
}
