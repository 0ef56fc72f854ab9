/*
 * Handles an invite-friends button. A click is accepted at most once per second and opens the
 * social invite flow, which logs an analytics event on success and shows a localized alert popup
 * on failure.
 */
using DaldeVel.Manager;
using UnityEngine;

public class InviteFacebookButtonBehaviour : MonoBehaviour
{
    float lastTime;

    void Awake()
    {
        // Backdating by one second lets a click pass as soon as any time has passed since Awake,
        // instead of waiting a full second.
        lastTime = Time.time - 1;
    }

    void OnClick()
    {
        // Clicks less than a second after the last accepted one are ignored, and lastTime only
        // moves for accepted clicks.
        if(lastTime + 1 < Time.time)
        {
            lastTime = Time.time;

            DaldeVelSagaSocialFacade.InviteSpecificFriends
            (
                // OnSuccess
                (int friendsAmmount) => { 
                    
                    DaldeVel.CandyAnalytics.Singleton.LogEvent("SocialInviteFriend", false, null);
                },

                // OnFail
                (string errorMessage) =>
                { 
                    // The back handler destroys the parent of the object it receives, which closes
                    // the popup.
                    DaldeVelPopupManager.Singleton.ShowAlertPopup
                    (
                        "facebook.invite.error.title".Localize(), 
                        "facebook.invite.error.text".Localize(), 
                        "back".Localize(), 
                        
                        // On back click: Destroy the popup
                        (go) => { Destroy(go.transform.parent.gameObject); }, 
                        null, 
                        null, 
                        null
                    );
                }
            );
        }
    }
}
