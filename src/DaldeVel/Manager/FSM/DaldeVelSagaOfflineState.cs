/*
 * Empty state entered when login or user-data loading fails; it keeps only the base behaviour.
 */
using UnityEngine;

namespace DaldeVel.Manager.FSM
{
    public class DaldeVelSagaOfflineState : DaldeVelSagaBaseState
    {
        public DaldeVelSagaOfflineState()
        {

        }
    }
}
