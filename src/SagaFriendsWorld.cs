/*
 * Places the player's avatar and a flag on the world map and, after a world unlock, animates the
 * avatar in from the previous world. Start puts both under the Me slot of the user's world. If the
 * temp flag WorldUnlocked is set and the world is above 0, it runs PlayPassWorldAnimation and
 * clears the flag; otherwise it scrolls to the saved lastWorldPlayed, or to the user's world if
 * none is saved. SetPicture and LoadPicture build a bordered avatar through AddBorder, and
 * myPicture is shared between Start and the animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DaldeVel.Manager;

public class SagaFriendsWorld : MonoBehaviour
{
    public GameObject FlagPrefab;
    public GameObject FriendPrefab;
    public int MaxFriendsWorld;
    public Texture2D FriendBorder;
    public Texture2D UserBorder;
    public Texture2D CandySingle;
    public AudioClip BeginMove;
    public AudioClip EndMove;
    public AudioClip Unlock;
    public DragPanedPagedIndexerBehaviour Indexer;

    /// <summary>
    /// Set in Start before the animation is started, which then moves and scales it.
    /// </summary>
    private GameObject myPicture;

    void Start()
    {
        UserBorder = CandySingle;

        int userWorld = DaldeVelSagaManager.Singleton.CurrentUser.World;

        // The avatar is parented to the user's current world; the animation only changes where it
        // first appears.
        Transform position = this.transform.Find("Grid").GetChild(userWorld).Find("Me");
        
        myPicture = SetPicture(position, false);
        
        StartCoroutine(LoadPicture(DaldeVelSagaManager.Singleton.CurrentUser.ImagePath, myPicture, false));
        
        // World 0 never animates, because there is no previous world to come from.
        if(DaldeVelLoadSaveManager.Singleton.ContainsTemp("WorldUnlocked") && DaldeVelLoadSaveManager.Singleton.GetTempElement<bool>("WorldUnlocked") && userWorld > 0)
        {
            StartCoroutine(PlayPassWorldAnimation(userWorld));
            DaldeVelLoadSaveManager.Singleton.SetTempElement<bool>("WorldUnlocked", false);
        }
        else
        {
            // A saved lastWorldPlayed takes priority for the opening page. For example, world 3
            // with a cellWidth of 700 moves x by -2100.
            int worldInitialIndex = userWorld;
            if (DaldeVelLoadSaveManager.Singleton.Contains("lastWorldPlayed", true))
                worldInitialIndex = DaldeVelLoadSaveManager.Singleton.GetElement<int>("lastWorldPlayed", true);

            this.transform.localPosition -= new Vector3(this.transform.Find("Grid").GetComponent<UIGrid>().cellWidth * worldInitialIndex, 0, 0);
            
            Indexer.Position = worldInitialIndex;
        }

        // The flag is added after either branch, in the same slot as the avatar, at a fixed
        // offset.
        GameObject flag = Instantiate(FlagPrefab) as GameObject;
        flag.transform.parent = position;
        flag.transform.localPosition = new Vector3(27, 51, 0);
        flag.GetComponent<UIWidget>().MakePixelPerfect();
    }

    /// <summary>
    /// Same as the level map's SetPicture, except the avatar is also scaled up 1.3 times after
    /// MakePixelPerfect.
    /// </summary>
    public GameObject SetPicture(Transform parent, bool isFriend)
    {
        GameObject player = Instantiate(FriendPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        player.transform.parent = parent;
        player.transform.localPosition = Vector3.zero;
        
        UITexture texture = player.GetComponent<UITexture>();

        Texture2D border = FriendBorder;
        if(!isFriend) border = UserBorder;

        texture.material = new Material(texture.material.shader);
        texture.mainTexture = AddBorder(texture.mainTexture as Texture2D, border);
        texture.MakePixelPerfect();
        texture.transform.localScale *= 1.3f;

        return player;
    }

    /// <summary>
    /// Same blend as the level map: the border goes over the picture by the border's alpha. Pixels
    /// with x or y below 3, or above the side length minus 3, blend with transparent black and drop
    /// to zero alpha where the border alpha is under 0.5.
    /// </summary>
    public Texture2D AddBorder(Texture2D texture, Texture2D border)
    {
        Texture2D returnTexture = new Texture2D(border.width, border.height, TextureFormat.ARGB32, false);
        
        float size = 3;

        for(int x = 0; x < border.width; x++)
        {
            for(int y = 0; y < border.height; y++)
            {
                float modifier = 1;
                Color b = border.GetPixel(x, y);
                Color t = texture.GetPixel(x, y);
                
                if(x < size || x > border.width - size || y < size || y > border.height - size)
                {
                    t = new Color(0,0,0,0);
                    modifier = 0;
                }

                Color c = Color.Lerp(b, t, 1 - b.a);

                if(modifier == 0 && b.a < .5f)
                    c.a = 0;

                returnTexture.SetPixel(x, y, c);
            }
        }

        returnTexture.Apply(false, true);

        return returnTexture;
    }

    /// <summary>
    /// Swaps in the downloaded picture only on success and repeats the 1.3 scale after
    /// MakePixelPerfect. The request is disposed whether or not the download failed.
    /// </summary>
    public IEnumerator LoadPicture(string url, GameObject friend, bool isFriend)
    {
        if(!string.IsNullOrEmpty(url))
        {
            UITexture texture = friend.GetComponent<UITexture>();
            WWW www = new WWW(url);
            yield return www;
            
            if(string.IsNullOrEmpty(www.error))
            {
                Texture2D border = FriendBorder;
                if(!isFriend) border = UserBorder;
                texture.mainTexture = AddBorder(www.texture, border);
                texture.MakePixelPerfect();
                texture.transform.localScale *= 1.3f;
            }
            www.Dispose();
        }
    }

    public IEnumerator PlayPassWorldAnimation(int currentWorld)
    {
        yield return new WaitForEndOfFrame();

        // Saves the new world as lastWorldPlayed, so later visits and the else branch in Start
        // open on it.
        DaldeVelLoadSaveManager.Singleton.SetElement<int>("lastWorldPlayed", currentWorld, true);
        // Clamped at 0, although Start only calls this for worlds above 0.
        int previousPlayerWorld = Mathf.Max(currentWorld-1, 0);
        
        Transform lastWorldParent = this.transform.Find("Grid").GetChild(previousPlayerWorld).Find("Me");
        Transform currentWorldParent = this.transform.Find("Grid").GetChild(currentWorld).Find("Me");

        SelectWorldWorldElementBehaviour currentSelectWorldButton = currentWorldParent.transform.parent.GetComponent<SelectWorldWorldElementBehaviour>();
        // The destination world is kept locked during the move; it is unlocked and refreshed only
        // after its Unlock coroutine completes.
        currentSelectWorldButton.IsLocked = true;
        currentSelectWorldButton.UpdateElements();

        // Starts the avatar over the previous world's slot, expressed in the new slot's local
        // space, so the tween to zero carries it across.
        Vector3 previousLocalPosition = currentWorldParent.InverseTransformPoint(lastWorldParent.position);
        Vector3 currentLocalPosition = Vector3.zero;
        
        // Measured from the current localPosition: the initial position shows the previous world's
        // page and the final position shows the new one.
        Vector3 initialPagePosition = this.transform.localPosition - new Vector3(this.transform.Find("Grid").GetComponent<UIGrid>().cellWidth, 0, 0) * previousPlayerWorld;
        Vector3 finalPagePosition = this.transform.localPosition - new Vector3(this.transform.Find("Grid").GetComponent<UIGrid>().cellWidth, 0, 0) * currentWorld;
        
        this.transform.localPosition = initialPagePosition;
        myPicture.transform.localPosition = previousLocalPosition;
        
        yield return new WaitForSeconds(.6f);
        DaldeVelMusicManager.Singleton.PlaySound(BeginMove, 1f);
        
        TweenPosition.Begin(myPicture, .8f, Vector3.zero);
        TweenPosition.Begin(this.gameObject, .8f, finalPagePosition);
        
        Vector3 pictureScale = myPicture.transform.localScale;
        
        float currentTime = Time.time;
        
        while(Time.time - currentTime < .8f)
        {
            float progress = (Time.time - currentTime) / .8f;
            // Same pulse as the level map: the scale peaks at 1.4 at 0.4 s and returns to 1.0 by
            // 0.8 s.
            float increase = Mathf.Sin(progress * 180 * Mathf.Deg2Rad) * .4f;
            
            myPicture.transform.localScale = pictureScale * (1 + increase);
            
            if(Time.time - currentTime > .4f)
            {
                // From halfway through the move, the indexer is set to the new world on each
                // frame.
                Indexer.Position = currentWorld;
            }

            yield return null;
        }
        myPicture.transform.localScale = pictureScale;
        
        DaldeVelMusicManager.Singleton.PlaySound(EndMove, 1f);
        
        // The world is unlocked only after this coroutine finishes, which is the reverse of the
        // level map's order.
        yield return StartCoroutine(currentSelectWorldButton.Unlock(Unlock));
        currentSelectWorldButton.IsLocked = false;
        currentSelectWorldButton.UpdateElements();
    }
}
