/*
 * Gives access to an avatar's EmptyAvatar, OutlinePlayer and OutlineFriend children, finding each
 * by name on first use and caching it for later reads.
 */
using UnityEngine;
using System.Collections;

public class BH03SocialAvatar : MonoBehaviour 
{
	public enum SocialAvatarType
	{
		PLAYER 	= 0,
		FRIEND
	}
	
	public Shader AvatarShader;

    private SocialAvatarType mType;
    private string mImageUrl;
	
	private Transform mEmptyAvatar;
	public Transform EmptyAvatar
	{
		get
		{
			// The lookup runs again whenever the cache is null, which under Unity's object
			// comparison includes a destroyed child; it returns null if no child has that name.
			if (mEmptyAvatar == null)
			{
				mEmptyAvatar = transform.Find("EmptyAvatar");
			}

			return mEmptyAvatar;
		}
	}
	
	private Transform mOutlinePlayer;
	public Transform OutlinePlayer
	{
		get
		{
			if (mOutlinePlayer == null)
			{
				mOutlinePlayer = transform.Find("OutlinePlayer");
			}
			
			return mOutlinePlayer;
		}
	}
	
	private Transform mOutlineFriend;
	public Transform OutlineFriend
	{
		get
		{
			if (mOutlineFriend == null)
			{
				mOutlineFriend = transform.Find("OutlineFriend");
			}
			
			return mOutlineFriend;
		}
	}
	
	public IEnumerator SetAttributes(SocialAvatarType type, string imageUrl)
    {
		return null;
	}
}
