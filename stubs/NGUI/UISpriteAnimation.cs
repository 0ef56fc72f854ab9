// Stand-in for NGUI 2's UISpriteAnimation: steps its UISprite through the frames whose names start with namePrefix, over game time.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] int mFPS = 30;
	[SerializeField] string mPrefix = "";
	public bool loop = true;
	// The sprite names of the atlas (there is no atlas here: a scene may list them).
	public List<string> atlasSprites = new List<string>();

	UISprite mSprite;
	List<string> mSpriteNames = new List<string>();
	float mDelta;
	int mIndex;
	bool mActive = true;

	public int frames { get { return mSpriteNames.Count; } }
	public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }
	public bool isPlaying { get { return mActive; } }
	public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } } }

	void Start() { RebuildSpriteList(); }

	void Update()
	{
		if (!mActive || mFPS <= 0) return;
		mDelta += Time.deltaTime;
		float rate = 1f / mFPS;
		while (mActive && mDelta >= rate)
		{
			mDelta -= rate;
			if (++mIndex >= mSpriteNames.Count) { mIndex = 0; mActive = loop; }
			if (mActive && mSpriteNames.Count > 0) mSprite.spriteName = mSpriteNames[mIndex];
		}
	}

	void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		foreach (string name in atlasSprites)
			if (string.IsNullOrEmpty(mPrefix) || name.StartsWith(mPrefix)) mSpriteNames.Add(name);
		mSpriteNames.Sort();
	}
}
