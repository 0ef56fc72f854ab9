/*
 * Keeps a like button only while the rate manager says the like popup should show. A click grants
 * one life if the player has not liked yet, and the button destroys itself after every click.
 */
using DaldeVel.Manager;
using UnityEngine;

public class LikeButtonBehaviour : MonoBehaviour
{

    void Awake()
    {
        if(IsActive())
        {
            collider.enabled = true;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void OnClick()
    {
        if(!DaldeVelRateManager.Liked())
        {
            DaldeVelSagaManager.Singleton.AddLife(1);
            DaldeVelRateManager.LikeFacebook();
        }

        Destroy(this.gameObject);
    }

    public bool IsActive()
    {
        return DaldeVelRateManager.ShouldShowLikePopup();
    }
}
