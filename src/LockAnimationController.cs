/*
 * Caches its child sprites at Start, and each frame calls PlayAnimation with probability deltaTime
 * / animationFrequencyTime.
 */
using UnityEngine;

public class LockAnimationController : MonoBehaviour {
	
	protected UISprite[] sprites;
	public float animationFrequencyTime = 20f;
	
	// Use this for initialization
	void Start () {
		UISprite[] lockSpritesTemp = gameObject.GetComponentsInChildren<UISprite>();
		sprites = new UISprite[lockSpritesTemp.Length];
		for(int i = 0; i < lockSpritesTemp.Length; i++) {
			sprites[i] = lockSpritesTemp[i];
		}
	}
	
	// Update is called once per frame
	void Update () {
		// With the 20 s default this averages one call every 20 seconds; 0.02 s frames give a 0.1%
		// chance each.
		if (Random.value <= Time.deltaTime / animationFrequencyTime) {
			PlayAnimation();
		}
	}
	
	private void PlayAnimation() {
	}
	
	
}
