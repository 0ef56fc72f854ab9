/*
 * Shows or hides four direction highlight objects. Each one is visible only when its direction
 * value is nonzero and the last move was not definite.
 */
using UnityEngine;

public class MoveHighlightManager : MonoBehaviour {

    public GameObject upHighlight;
    public GameObject downHighlight;
    public GameObject leftHighlight;
    public GameObject rightHighlight;

    protected UISprite selfSprite;

    void Start () {
        selfSprite = GetComponent<UISprite>();
	}
	
    public void UpdateHighlights(bool isLastMoveDefinite, TileObject.MoveDirection lastMoveDirection, int up, int down, int left, int right)
    {
        UpdateAllowed(isLastMoveDefinite, upHighlight, up);
        UpdateAllowed(isLastMoveDefinite, downHighlight, down);
        UpdateAllowed(isLastMoveDefinite, leftHighlight, left);
        UpdateAllowed(isLastMoveDefinite, rightHighlight, right);
    }

    private void UpdateAllowed(bool isLastMoveDefinite, GameObject sprite, int allow)
    {
        // For example, up = 1 with a definite last move still hides the up highlight.
        sprite.gameObject.active = (allow != 0 && !isLastMoveDefinite);
    }
}
