using UnityEngine;

/// <summary>
/// The device's back button (Escape) clicks the button this is on.
/// </summary>
public class BackDeviceButtonBehaviour : MonoBehaviour
{
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}
}
