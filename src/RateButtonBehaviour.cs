/*
 * Keeps a rate button only while rating is available. A click while rating is still available
 * grants one life and starts rating, and the button destroys itself either way.
 */
using DaldeVel.Manager;
using UnityEngine;

public class RateButtonBehaviour : MonoBehaviour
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
        if(IsActive())
        {
            DaldeVelSagaManager.Singleton.AddLife(1);
            DaldeVelRateManager.Rate();
        }

        Destroy(this.gameObject);
    }

    public bool IsActive()
    {
        return DaldeVelRateManager.RateAvailable();
    }
}
