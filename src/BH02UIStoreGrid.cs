/*
 * Stacks the children downward from y 0, stepping each one down by its BoxCollider height plus
 * cellHeight, and skips inactive children when hideInactive is set.
 */
using UnityEngine;

public class BH02UIStoreGrid : UIGrid
{
    public void Reposition()
    {
        Transform myTransform = transform;
        float depth = 0f;

        for (int i = 0; i < myTransform.childCount; ++i)
        {
            Transform t = myTransform.GetChild(i);
            if (!t.gameObject.active && hideInactive) continue;

            t.localPosition = new Vector3(0f, depth, 0f);

            depth -= (t.collider as BoxCollider).size.y;
            depth -= cellHeight;
            
        }
    }
}
