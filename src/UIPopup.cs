/*
 * Holds the data for one popup image and lays out general popups. UIPopup.SetData fills in title
 * and text, adds a centred row of fitted images with amount labels, and stacks up to two buttons
 * sized to their labels, keeping a running height from the top. It then recentres the stack, sizes
 * the fixed-width background to that height, and places the graves and the optional close button
 * near the top-right corner. PopupControlBehaviour sends Show and then calls SetData on each new
 * instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class ImageInfo {
	string imagePath;
	
	public string ImagePath
	{ get { return imagePath; }
	  set { imagePath = value; }
	}
	
	int ammount;
	
	public int Ammount
	{ get { return ammount; }
	  set { ammount = value; }
	}
	
	string type;
	
	public string Type
	{ get { return type; }
	  set { type = value; }
	}
	
	/// <summary>
	/// The defaults give an empty path and type and an amount of -1, which hides the image's label.
	/// </summary>
	public ImageInfo(string imagePath = "", int ammount = -1, string type = "") {
		this.imagePath = imagePath;
		this.ammount = ammount;
		this.type = type;
	}
}

public class UIPopup : MonoBehaviour
{
	/// <summary>
	/// Instantiated once per image under the Images grid; it needs Sprite and Label children.
	/// </summary>
	public GameObject ImagePrefab;
	
	public float MinTextBaseHeight;
	
    private float height;
    public float Height
	    { get { return this.height; }
		  set { this.height = value; }
	}
	public AudioClip ShowPopup;
	
    private UILabel titleLabel;
    private Transform baseSprite;
    private Transform graveTransform;
	private Transform imageTransform;

    private Transform textTransform;
    private UILabel textLabel;
    private Transform baseText;

    private Transform button1;
    private Transform button2;
    private Transform closeButton;

    private void Awake()
    {
    }
	
    private void Show()
    {
		
        DaldeVel.Manager.DaldeVelMusicManager.Singleton.PlaySound(ShowPopup, 1.0f);
		
		// Runs Update and LateUpdate on every component in this hierarchy right away, ahead of the
		// next frame.
		BroadcastMessage("Update", SendMessageOptions.DontRequireReceiver);
		BroadcastMessage("LateUpdate");
    }

    public void SetData(string title, string text,
	                    string button1Text, ClickDelegate button1Delegate,
						string button2Text, ClickDelegate button2Delegate,
						List<ImageInfo> images,
						bool close)
	{
		CacheElements();
		
		//clear state
		button1.gameObject.SetActiveRecursively(false);
		button2.gameObject.SetActiveRecursively(false);
		closeButton.gameObject.SetActiveRecursively(false);
		
		//title and text setting
		titleLabel.text = title;
		textLabel.text = text;
		
		List<Transform> elems = new List<Transform>();
		
		float totalHeight = 0.0f;
		float padding = 25;
		// Unlike in the alert, the title starts half a padding, 12.5, below the top.
		totalHeight += padding/2;
		titleLabel.transform.localPosition = new Vector3(0, -totalHeight, -5);
		
		float width = titleLabel.relativeSize.x*titleLabel.transform.localScale.x;
		float maxWidth = 380;
		// Titles wider than 380 shrink in proportion: a width of 760 halves the scale.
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
			// The text panel is at least MinTextBaseHeight tall; shorter text is lowered by half
			// the spare height.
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
		
		// A null list adds no image row; an empty list still adds 25 of spacing.
		if (images != null) {
			float MaxImageWidth = 120;
			float MaxImageHeight = 120;
			
			float maxImageBaseHeight = 0;
			foreach(ImageInfo img in images) {
				GameObject imageObj = Instantiate(ImagePrefab) as GameObject;
				
				imageObj.transform.parent = imageTransform;
				imageObj.transform.localScale = Vector3.one;
				imageObj.transform.localPosition = Vector3.zero;
				
				UISprite sprite = imageObj.transform.Find("Sprite").GetComponent<UISprite>();
				sprite.spriteName = img.ImagePath;
                sprite.MakePixelPerfect();
                
                Vector3 ImageScale = sprite.transform.localScale;
                // Uniform fit into 120 by 120 after MakePixelPerfect: a 240 by 60 sprite gets
                // ratio min(0.5, 2) = 0.5 and becomes 120 by 30.
                float ratio = Mathf.Min(MaxImageWidth / ImageScale.x, MaxImageHeight / ImageScale.y);
				ImageScale *= ratio;

                // This depends only on the constant, so any image makes the row 240 tall.
                maxImageBaseHeight = Mathf.Max(maxImageBaseHeight, MaxImageWidth*2);
				
				sprite.transform.localScale = ImageScale;
				
				// The label shows the amount, or the amount and type separated by a space when a
				// type is given.
				string imagetext = img.Ammount.ToString();
				if (!String.IsNullOrEmpty(img.Type)) {
					imagetext = String.Format("{0} {1}", img.Ammount, img.Type);
				}
				
                UILabel imgText = imageObj.transform.Find("Label").GetComponent<UILabel>();
                imgText.text = imagetext;
                // An amount of -1 hides the label.
                if (img.Ammount == -1) {
                    imgText.enabled = false;
                }
			}
			// The row centre sits half a row below the current height, so the 240 row fills its
			// slot.
			imageTransform.localPosition = new Vector3(0, -(totalHeight + maxImageBaseHeight/2), -1);

			totalHeight += maxImageBaseHeight;
			totalHeight += 25;
			
			Vector3 imageStartPosition = imageTransform.localPosition;
			// Shifts the grid left so its cells centre on 0: cellWidth 150 with 3 images gives
			// -225+75 = -150, placing the cells at -150, 0 and 150.
			imageStartPosition.x = -imageTransform.GetComponent<UIGrid>().cellWidth*(float)images.Count/2;
			imageStartPosition.x += imageTransform.GetComponent<UIGrid>().cellWidth/2;
			imageTransform.localPosition = imageStartPosition;
			
			elems.Add(imageTransform);
		}
		
		// Top of the button area; button 2 goes below button 1 rather than beside it.
		float buttonBehaviour = totalHeight;
			
		if (button1Text != null) {
			button1.gameObject.SetActiveRecursively(true);
			button1.localPosition = new Vector3(0, -buttonBehaviour, 0);
			button1.GetComponent<PopupClickDelegateBehaviour>().ClickDelegate = button1Delegate;
			UILabel b1L = button1.Find("Label").GetComponent<UILabel>();
			b1L.text = button1Text;
			Transform background = button1.Find("Background");
			Vector3 scale = background.localScale;
			// The background width follows the label: a label 180 wide gives 280, and the collider
			// takes the same size.
			scale.x = b1L.relativeSize.x*b1L.transform.localScale.x + 100;
			background.localScale = scale;
			((BoxCollider)button1.collider).size = scale;
			
			
			
			totalHeight += button1.Find("Background").localScale.y;
			elems.Add(button1);
			
			totalHeight += 10;
		}
		
		if (button2Text != null) {
			button2.gameObject.SetActiveRecursively(true);
			// Placed at the running height, which is below button 1 and its 10 gap, or at the top
			// of the button area when button 2 is alone.
			button2.localPosition = new Vector3(0, -totalHeight, 0);
			button2.GetComponent<PopupClickDelegateBehaviour>().ClickDelegate = button2Delegate;
			UILabel b2L = button2.Find("Label").GetComponent<UILabel>();
			b2L.text = button2Text;
			Transform background = button2.Find("Background");
			Vector3 scale = background.localScale;
			scale.x = b2L.relativeSize.x*b2L.transform.localScale.x + 100;
			background.localScale = scale;
			((BoxCollider)button2.collider).size = scale;
			
			totalHeight += button2.Find("Background").localScale.y;
			
			totalHeight += 20;
			elems.Add(button2);
		}
		
		
		totalHeight += 20;
		
		//VERTICAL REARRANGE
		foreach(Transform o in elems) {
			// Moves every element up by half the total, centring the stack on the origin.
			o.localPosition += new Vector3(0, totalHeight/2, 0);
		}
		
		//BaseSprite (number of pixels)
		baseSprite.localScale = new Vector3(632, totalHeight, 1);
		
		//GRAVES
		graveTransform.localPosition = new Vector3(0, (totalHeight/2)-19, 0);
		
		//CLOSE BUTTON
		closeButton.localPosition = new Vector3(316,Mathf.Min(totalHeight/2, 350),0);
		// The close button sits at x 316, half the fixed 632 background width, with y at half the
		// height capped at 350; it is shown only when close is set.
		closeButton.gameObject.SetActiveRecursively(close);
		
		elems.Clear();
		elems = null;
	}
	
	/// <summary>
	/// The prefab must provide every path used here, including CloseButton and Background/Graves,
	/// because SetData uses them directly.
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
	
	    closeButton = transform.Find("CloseButton");
	}
}
