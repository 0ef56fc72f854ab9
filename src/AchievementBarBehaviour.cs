/*
 * Shows an achievement bar, then removes it. Show fills the children named Label and Image and
 * starts a coroutine that slides the bar in, holds it for a second and slides it out again.
 */
using UnityEngine;
using System.Collections;

public class AchievementBarBehaviour : MonoBehaviour {
	
	public void Show(Texture2D image, string text) {
		transform.Find("Label").GetComponent<UILabel>().text = text;
		
		UITexture texture = NGUITools.AddWidget<UITexture>(transform.Find("Image").gameObject);
		texture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
		texture.material.mainTexture = image;
		texture.transform.localScale = new Vector3(80, 80, 1);
		
		StartCoroutine(ShowAnimation());
	}
	
	private IEnumerator ShowAnimation() {
		TweenAnchorOffSet.Begin(gameObject, 0.3f, new Vector3(0, -0.06f));
		
		// Each wait outlasts the 0.3-second tween before it, so a slide finishes before the next
		// step starts.
		yield return new WaitForSeconds(1f);
		
		TweenAnchorOffSet.Begin(gameObject, 0.3f, new Vector3(0, 0.07f));
		
		yield return new WaitForSeconds(0.4f);
		
		// The material was made with new Material in Show, so it is destroyed explicitly;
		// destroying the object alone would not free it.
		Destroy(transform.Find("Image").GetComponentInChildren<UITexture>().material);
		Destroy(gameObject);
	}
}
