using UnityEngine;

namespace DaldeVel.Manager
{
	/// <summary>
	/// The loading overlay shown by DaldeVelPopupManager.Loading, with a text under the wheel.
	/// </summary>
	public class LoadingPopupBehaviour : MonoBehaviour
	{
		public void SetText(string text)
		{
			transform.Find("Label").GetComponent<UILabel>().text = text;
		}
	}
}
