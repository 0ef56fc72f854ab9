/*
 * Lays out an alert popup from its data. SetData finds named children, fills in title and text,
 * and shows up to two buttons side by side. It stacks the elements from the top while summing a
 * running height, then recentres the stack and sizes the background to it. Through
 * PopupClickDelegateBehaviour, a button click runs its delegate and then destroys this popup,
 * which calls the stored onDestroy. Show plays an optional sound, and OnResume fires when the app
 * returns from pause.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DaldeVel.Manager;

public class UIAlertPopup : MonoBehaviour
{
	/// <summary>
	/// Lower bound on the text panel height; shorter text is lowered within the panel.
	/// </summary>
	public float MinTextBaseHeight;
	
    private float height;
    public float Height
	    { get { return this.height; }
		  set { this.height = value; }
	}
	public AudioClip ShowPopup;
    public Action<GameObject> OnResume;
	/// <summary>
	/// Width applied to the background sprite's scale.
	/// </summary>
	public float Width;
	 
    private UILabel titleLabel;
    private Transform baseSprite;
    private Transform graveTransform;
	private Transform imageTransform;

    private Transform textTransform;
    private UILabel textLabel;
    private Transform baseText;

    private Transform button1;
    private Transform button2;

    private void Awake()
    {
    }
	
    private void Show()
    {
        if (ShowPopup != null)
        {
            DaldeVelMusicManager.Singleton.PlaySound(ShowPopup, 1.0f);
        }
    }

    /// <summary>
    /// Unity passes true when the app pauses and false when it resumes, so OnResume runs on resume.
    /// </summary>
    private void OnApplicationPause(bool focus)
    {
		if (!focus && OnResume != null) {
			OnResume(gameObject);
		}
    }
	
	private Action onDestroy;

	private void OnDestroy() {
		if (onDestroy != null) {
			onDestroy();
		}
	}
	
	public void SetData(string title, string text,
	                    string button1Text, ClickDelegate button1Delegate,
						string button2Text, ClickDelegate button2Delegate, Action onDestroy) {
		this.onDestroy = onDestroy;
		// Children are looked up again on each call; both buttons are then hidden, and only those
		// given text are re-enabled below.
		CacheElements();
		
		//clear state
		button1.gameObject.SetActiveRecursively(false);
		button2.gameObject.SetActiveRecursively(false);
		
		//title and text setting
		titleLabel.text = title;
		textLabel.text = text;
		
		List<Transform> elems = new List<Transform>();
		
		float totalHeight = 0.0f;
		float padding = 25;
		// The title sits one padding, 25, below the top.
		totalHeight += padding;
		titleLabel.transform.localPosition = new Vector3(0, -totalHeight, -5);
		
		float width = titleLabel.relativeSize.x*titleLabel.transform.localScale.x;
		float maxWidth = 380;
		// Titles wider than 380 are scaled down to fit: a width of 475 scales by 0.8.
		if (width > maxWidth) {
			titleLabel.transform.localScale *= maxWidth / width;
		}
		
		totalHeight += padding/2;
		totalHeight += titleLabel.relativeSize.y*titleLabel.transform.localScale.y;
		elems.Add(titleLabel.transform);
		
		if (text != null) {
			float textOffset = 40;
			float textHeight = textLabel.relativeSize.y*textLabel.transform.localScale.y;
			float textBaseHeight = textHeight+textOffset;
			// Example: text height 60 with MinTextBaseHeight 150 gives a 150 panel, and the label
			// is lowered by (150-60)/2 = 45.
			textBaseHeight = Mathf.Max(textBaseHeight, MinTextBaseHeight);
			
			textTransform.localPosition = new Vector3(0, -totalHeight, 0);
			
			baseText.transform.localScale = new Vector3(baseText.transform.localScale.x, textBaseHeight, baseText.transform.localScale.z);
		
			totalHeight += baseText.transform.localScale.y;
			totalHeight += padding;
			
			if (textHeight+textOffset < textBaseHeight) {
				float yDif = textBaseHeight-textHeight;
				textLabel.transform.localPosition = new Vector3(0,-yDif/2,0);
			}
			
			elems.Add(textTransform);
		}
		
		// With both texts present, the two buttons share one row.
		bool button2Plus = button1Text != null && button2Text != null;
		
		// Top of the button row, shared by both buttons.
		float buttonBehaviour = totalHeight;
			
		if (button1Text != null) {
			button1.gameObject.SetActiveRecursively(true);
			// Alone, button 1 is centred at x 0; paired, it keeps its prefab x.
			button1.localPosition = new Vector3(button2Plus ? button1.transform.localPosition.x : 0, -buttonBehaviour, 0);
			button1.GetComponent<PopupClickDelegateBehaviour>().ClickDelegate = button1Delegate;
			UILabel b1L = button1.Find("Label").GetComponent<UILabel>();
			b1L.text = button1Text;
			Transform background = button1.Find("Background");
			// The collider takes the background's scale, so clicks register over the whole drawn
			// button.
			Vector3 scale = background.localScale;
			((BoxCollider)button1.collider).size = scale;
			
			totalHeight += button1.Find("Background").localScale.y;
			elems.Add(button1);
			totalHeight += 10;
		}
		
		if (button2Text != null) {
			button2.gameObject.SetActiveRecursively(true);
			button2.localPosition = new Vector3(button2.transform.localPosition.x, -buttonBehaviour, 0);
			button2.GetComponent<PopupClickDelegateBehaviour>().ClickDelegate = button2Delegate;
			UILabel b2L = button2.Find("Label").GetComponent<UILabel>();
			b2L.text = button2Text;
			Transform background = button2.Find("Background");
			Vector3 scale = background.localScale;
			((BoxCollider)button2.collider).size = scale;
			
			// Paired buttons share the row height that button 1 already added; a lone button 2
			// adds its own height and gap.
			if (!button2Plus) {
				totalHeight += scale.y + 10;
			}
			elems.Add(button2);
		}
		
		totalHeight += 20;
		
		//VERTICAL REARRANGE
		foreach(Transform o in elems) {
			// Moves every element up by half the total, centring the stack on the origin: a stack
			// 300 tall shifts from 0..-300 to 150..-150.
			o.localPosition += new Vector3(0, totalHeight/2, 0);
		}
		
		//BaseSprite (number of pixels)
		baseSprite.localScale = new Vector3(Width, totalHeight, 1);
		
		//GRAVES
		if (graveTransform != null) {
			// Graves are optional in this prefab and sit 19 below the top edge.
			graveTransform.localPosition = new Vector3(0, (totalHeight/2)-19, 0);
		}
		
		elems.Clear();
		elems = null;
	}
	
	/// <summary>
	/// The Title and Text/Label paths must exist, because their components are read directly.
	/// </summary>
	private void CacheElements()
	{
	    titleLabel = transform.Find("Title").GetComponent<UILabel>();
	    baseSprite = transform.Find("Background/Base");
	    graveTransform = transform.Find("Background/Graves");
		
	    textTransform = transform.Find("Text");
	    textLabel = transform.Find("Text/Label").GetComponent<UILabel>();
	    baseText = transform.Find("Text/Base");
	
	    button1 = transform.Find("Button1");
	    button2 = transform.Find("Button2");
	    imageTransform = transform.Find("Images");
	}
}
