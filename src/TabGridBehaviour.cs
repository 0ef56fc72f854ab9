using UnityEngine;

public class TabGridBehaviour : MonoBehaviour
{
    public Vector3[] TabPositions;

    /// <summary>
    /// Runs every frame, so TabPositions overrides any other layout. Children beyond the array keep
    /// their positions.
    /// </summary>
    private void Reposition()
    {
        //Iterate over each child and place it in respect of TabPositions
        for(int i = 0; i < transform.childCount; i++)
        {
            if(i < TabPositions.Length)
            {
                Transform child = transform.GetChild(i);
                child.transform.localPosition = TabPositions[i];
            }
        }
    }

    void Update()
    {
        Reposition();
    }
}
