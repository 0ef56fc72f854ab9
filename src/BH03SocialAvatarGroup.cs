/*
 * Parents up to three avatars under this object and stacks them in a column.
 */
using UnityEngine;
using System.Collections.Generic;

public class BH03SocialAvatarGroup : MonoBehaviour
{
	private List<BH03SocialAvatar> mSocialAvatars;
	
	private void Awake()
	{
		mSocialAvatars = new List<BH03SocialAvatar>();
	}
	
	public void AddSocialAvatar(BH03SocialAvatar avatar)
	{
		// A fourth or later avatar is neither parented nor stored, and Awake must have run before
		// any call.
		if (mSocialAvatars.Count < 3)
		{
			avatar.transform.parent = transform;
			avatar.transform.localScale = new Vector3(1, 1, 1);
			
			mSocialAvatars.Add(avatar);
			
			ArrangeSocialAvatars();
		}
	}
	
	private void ArrangeSocialAvatars()
	{
		for(int i = 0; i < mSocialAvatars.Count; ++i)
		{
			BH03SocialAvatar avatar = mSocialAvatars[i];
			// Each avatar sits one collider height below the one before it: with a height of 60
			// the positions are 0, -60 and -120.
			avatar.transform.localPosition = new Vector3(0, -i * avatar.GetComponent<BoxCollider>().size.y, 0);
        }
    }
}
