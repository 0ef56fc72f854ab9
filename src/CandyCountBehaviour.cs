/*
 * Hides the Foreground child on Awake and shows it once LevelManager's candy amount reaches
 * candyCount; nothing here hides it again.
 */
using UnityEngine;

public class CandyCountBehaviour : MonoBehaviour {

	public int candyCount = 0;
	
	private GameObject foreground;
	
	private bool FlagAnimation = false;
	
	void Awake () {
		foreground = transform.Find("Foreground").gameObject;
		foreground.SetActive(false);
	}
	
	void Update()
	{
		if(candyCount <= LevelManager.GetInstance().CandyAmount && foreground.activeSelf == false)
		{	
			foreground.SetActive(true);
		}
	}
}
