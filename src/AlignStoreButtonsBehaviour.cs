/*
 * Lays a UIGrid's children out evenly across Width and centres the row; Start aligns once and
 * Update realigns whenever Width changes.
 */
using UnityEngine;

public class AlignStoreButtonsBehaviour : MonoBehaviour
{
    public float Width;

    private UIGrid grid;
    private Transform cachedTransform;
    private float lastWidth;

    void Start()
    {
        grid = GetComponent<UIGrid>();
        cachedTransform = transform;

        lastWidth = Width;

        Align();
    }

    void Update()
    {
        if(lastWidth != Width)
        {
            Align();
        }
        lastWidth = Width;
    }

    private void Align()
    {
        int childs = cachedTransform.GetChildCount();
        // With no children the layout is left untouched, which also avoids dividing by zero.
        if(childs != 0)
        {
            grid.cellWidth = Width / childs;
            // Centres the row: with Width 300 and 3 children, cellWidth is 100 and x becomes 100 *
            // (-1.5 + 0.5) = -100; z is forced to -1.
            cachedTransform.localPosition = new Vector3(grid.cellWidth * (-(childs/2.0f) + .5f), cachedTransform.localPosition.y, -1);
            grid.repositionNow = true;
        }
    }
}
