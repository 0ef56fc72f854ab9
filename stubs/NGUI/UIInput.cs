// Stand-in for NGUI 2's UIInput: keeps the typed text (shown on its label); Submit(text) is what typing and pressing Enter does.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";

	string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			if (label == null) label = GetComponentInChildren<UILabel>();
			if (label != null) label.text = mText;
		}
	}

	// Types text into the field and submits it: functionName goes to eventReceiver (else to this object).
	public void Submit(string typed)
	{
		text = typed;
		if (eventReceiver == null) eventReceiver = gameObject;
		eventReceiver.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
	}
}
