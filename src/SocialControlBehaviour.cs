/*
 * Spaces the children 250 units apart, centred on x 0, and recalculates only when the child count
 * changes to a non-zero value.
 */
using UnityEngine;

public class SocialControlBehaviour : MonoBehaviour {

    public int lastNChild = -1;

	void Update ()
    {
        int childCount = transform.GetChildCount();

	    if(lastNChild != childCount && childCount != 0)
        {
            float totalWidth = 250;
            // For example, 3 children give totalMove 500 and localWidth 250, which places them at
            // -250, 0 and 250; a single child sits at 0.
            float totalMove = (transform.GetChildCount() - 1) * totalWidth;
            float localWidth = totalMove;
            if (childCount > 1)
                localWidth = totalMove / (childCount - 1);

            for (int i = 0; i < childCount; i++)
            {
                transform.GetChild(i).transform.localPosition = new Vector3(localWidth * i - totalMove / 2, 0, 0);
            }
            lastNChild = childCount;
        }
	}
}
