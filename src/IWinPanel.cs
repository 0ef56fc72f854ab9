/*
 * Base class for end-of-level panels, which WinControlBehaviour runs in order as Show, Play and
 * Hide. Subclasses override Title and Play; the default Play lasts one frame.
 */
using UnityEngine;
using System.Collections;

public class IWinPanel : MonoBehaviour 
{
	private WinControlBehaviour control;
	
	public virtual string Title
	{
		get { return null; }
	}
	
	public WinControlBehaviour Control
	{
		get
		{
			// Looks up the WinControlBehaviour among the parent objects on first access and caches
			// it.
			if (control == null) 
			{
				control = NGUITools.FindInParents<WinControlBehaviour>(this.gameObject);
			}
			
			return control;
		}
	}
	
	public virtual IEnumerator Play()
	{
		yield return null;
	}
	
	public virtual IEnumerator Show()
	{
		Transform title = this.transform.Find("Title");
		Transform content = this.transform.Find("Content");
		
		// Set initial Position
		title.localPosition = new Vector3(0, 610, 0);
		content.localPosition = new Vector3(0, -900, 0);
		
		// Slides the title from 610 to 400 and the content from -900 to 0 over 0.3 s. The 0.5 s
		// wait outlasts the tween, so the tween components can then be removed.
		TweenPosition.Begin(title.gameObject, 0.3f, new Vector3(0, 400, 0));
		TweenPosition.Begin(content.gameObject, 0.3f, new Vector3(0, 0, 0));
		
		yield return new WaitForSeconds(0.5f);
		
		Object.Destroy(title.GetComponent<TweenPosition>());
		Object.Destroy(content.GetComponent<TweenPosition>());
	}
	
	/// <summary>
	/// Reverses Show, starting from the resting positions, and leaves the tween components in
	/// place.
	/// </summary>
	public virtual IEnumerator Hide()
	{
		Transform title = this.transform.Find("Title");
		Transform content = this.transform.Find("Content");
		
		// Set initial Position
		title.localPosition = new Vector3(0, 400, 0);
		content.localPosition = new Vector3(0, 0, 0);
		
		TweenPosition.Begin(title.gameObject, 0.3f, new Vector3(0, 610, 0));
		TweenPosition.Begin(content.gameObject, 0.3f, new Vector3(0, -900, 0));
		
		yield return new WaitForSeconds(0.5f);
	}
}
