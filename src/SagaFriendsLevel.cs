/*
 * Places the player's avatar on the level map and animates it onto a newly unlocked level. Start
 * acts only when the saved world matches the user's world. If the temp flag LevelUnlocked is set,
 * it runs PlayPassLevelAnimation and clears the flag; otherwise it drops the avatar on the current
 * level and scrolls to that level's page. SetPicture builds a bordered avatar, and LoadPicture
 * downloads the user image to replace it. GetLevelIndex maps a level number to a grid page and
 * slot, and the BlockButtons collider is enabled while the animation runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DaldeVel.Manager;

public class SagaFriendsLevel : MonoBehaviour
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

    private Collider blockButtons;

    void Start()
    {
        // The player's avatar is bordered with CandySingle rather than the UserBorder set in the
        // inspector.
        UserBorder = CandySingle;
        int savedWorld = DaldeVelLoadSaveManager.Singleton.GetCurrentWorld();
        int userWorld = DaldeVelSagaManager.Singleton.CurrentUser.World;

        // BlockButtons is looked up under this object's parent, and its collider is switched on
        // for the length of PlayPassLevelAnimation.
        blockButtons = this.transform.parent.transform.Find("BlockButtons").GetComponent<Collider>();

        if(savedWorld == userWorld)
        {
            int savedLevel = DaldeVelSagaManager.Singleton.CurrentUser.Level;

            // The animation runs only when the temp flag exists, is true and the level is not
            // negative. The flag is cleared right after the coroutine starts, so the animation
            // plays once.
            if(DaldeVelLoadSaveManager.Singleton.ContainsTemp("LevelUnlocked") && DaldeVelLoadSaveManager.Singleton.GetTempElement<bool>("LevelUnlocked") && savedLevel >= 0)
            {
                StartCoroutine(PlayPassLevelAnimation(savedLevel));
                DaldeVelLoadSaveManager.Singleton.SetTempElement<bool>("LevelUnlocked", false);
            }
            else
            {
                // With 15 levels per page, level 17 is page 1, slot 2, so the avatar goes under
                // Grid child 1, its child 2, then Me.
                int[] index = GetLevelIndex(savedLevel);
                
                Transform position = this.transform.Find("Grid").GetChild(index[0]).GetChild(index[1]).Find("Me");
                GameObject picture = SetPicture(position, false);
                StartCoroutine(LoadPicture(DaldeVelSagaManager.Singleton.CurrentUser.ImagePath, picture, false));
                
                // Scrolls left by one cell width per page. For example, page 2 with a cellWidth of
                // 800 moves x by -1600.
                this.transform.localPosition -= new Vector3(this.transform.Find("Grid").GetComponent<UIGrid>().cellWidth, 0, 0) * index[0];
                
                Indexer.Position = index[0];
            }
        }
    }

    /// <summary>
    /// Creates an avatar at parent's local origin and gives it its own material built from the
    /// prefab's shader. It then sets the prefab texture, bordered with the friend or the user
    /// border, and sizes it pixel perfect.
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

        return player;
    }

    /// <summary>
    /// Builds a new ARGB32 texture the size of border. Each pixel is Lerp(border, texture, 1 -
    /// border alpha), so opaque border pixels cover the picture and transparent ones show it. For
    /// example, a border alpha of 0.25 gives 75% picture and 25% border colour. Pixels with x or y
    /// below 3, or above the side length minus 3, blend with transparent black instead, and drop to
    /// zero alpha where the border alpha is under 0.5.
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

        // Uploads the texture without mipmaps and marks it no longer readable, which frees its
        // CPU-side copy.
        returnTexture.Apply(false, true);

        return returnTexture;
    }

    /// <summary>
    /// Splits a level number into a page and a slot using the grid's ElementsPage. For example, 10
    /// per page makes level 23 page 2, slot 3. Returns them as [page, slot].
    /// </summary>
    public int[] GetLevelIndex(int l)
    {
        UIGrid grid = this.transform.Find("Grid").GetComponent<UIGrid>();
        int elementsInPage = grid.GetComponent<BH03SelectLevelGridBehaviour>().ElementsPage;
        int page = l / elementsInPage;
        int positionInPage = l % elementsInPage;

        return new int[] { page,  positionInPage};
    }

    /// <summary>
    /// Does nothing for a null or empty url. Otherwise it waits for the download and, only if no
    /// error is reported, replaces the avatar texture with the downloaded image, bordered the same
    /// way as in SetPicture.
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
            }
        }
    }

    public IEnumerator PlayPassLevelAnimation(int currentLevel)
    {
        blockButtons.enabled = true;

        // Defers the rest of the work to the end of the frame in which it started.
        yield return new WaitForEndOfFrame();
        
        // Level 0 has no earlier level, so the avatar animates from its own slot.
        int previousPlayerLevel = Mathf.Max(currentLevel-1, 0);
        
        int[] lastPlayerInfo = GetLevelIndex(previousPlayerLevel);
        int[] playerInfo = GetLevelIndex(currentLevel);

        Transform lastLevelParent = this.transform.Find("Grid").GetChild(lastPlayerInfo[0]).GetChild(lastPlayerInfo[1]).Find("Me");
        Transform currentLevelParent = this.transform.Find("Grid").GetChild(playerInfo[0]).GetChild(playerInfo[1]).Find("Me");

        SelectLevelButtonControllerBehaviour currentSelectLevelButton = currentLevelParent.transform.parent.GetComponent<SelectLevelButtonControllerBehaviour>();
        // Keeps the target level button locked, refreshed at once, until the avatar arrives and
        // its unlock runs.
        currentSelectLevelButton.IsLocked = true;
        currentSelectLevelButton.Update();

        Indexer.Position = lastPlayerInfo[0];

        // Expresses the previous slot's world position in the new parent's local space, so the
        // avatar starts over the old level and tweens to zero.
        Vector3 previousLocalPosition = currentLevelParent.InverseTransformPoint(lastLevelParent.position);
        Vector3 currentLocalPosition = Vector3.zero;
        
        GameObject myPicture = SetPicture(currentLevelParent, false);
        StartCoroutine(LoadPicture(DaldeVelSagaManager.Singleton.CurrentUser.ImagePath, myPicture, false));
        
        // Both page positions are measured from the current localPosition: initial shows the old
        // page and final shows the new one.
        Vector3 initialPagePosition = this.transform.localPosition - new Vector3(this.transform.Find("Grid").GetComponent<UIGrid>().cellWidth, 0, 0) * lastPlayerInfo[0];
        Vector3 finalPagePosition = this.transform.localPosition - new Vector3(this.transform.Find("Grid").GetComponent<UIGrid>().cellWidth, 0, 0) * playerInfo[0];
        
        this.transform.localPosition = initialPagePosition;
        myPicture.transform.localPosition = previousLocalPosition;
        
        // The avatar holds on the old level for 0.6 s before moving.
        yield return new WaitForSeconds(.6f);
        
        // The avatar and the map tween together over 0.8 s, matching the length of the loop below.
        TweenPosition.Begin(myPicture, .8f, Vector3.zero);
        TweenPosition.Begin(this.gameObject, .8f, finalPagePosition);
        
        Vector3 pictureScale = myPicture.transform.localScale;
        DaldeVelMusicManager.Singleton.PlaySound(BeginMove, 1f);
        
        float currentTime = Time.time;
        
        while(Time.time - currentTime < .8f)
        {
            float progress = (Time.time - currentTime) / .8f;
            // The scale pulses by sin(progress * 180°) * 0.4: 1.0 at the start, 1.4 halfway and
            // 1.0 at the end. For example, progress 0.25 gives about 1.28.
            float increase = Mathf.Sin(progress * 180 * Mathf.Deg2Rad) * .4f;
            
            myPicture.transform.localScale = pictureScale * (1 + increase);

            // From halfway through the move, the indexer is set to the new page on each frame.
            if(Time.time - currentTime > .4f)
            {
                Indexer.Position = playerInfo[0];
            }

            yield return null;
        }
        DaldeVelMusicManager.Singleton.PlaySound(EndMove, 1f);
        
        // Restores the exact scale, because the loop can stop just short of progress 1.
        myPicture.transform.localScale = pictureScale;
        
        currentSelectLevelButton.IsLocked = false;

        // Input stays blocked until the button's unlock coroutine finishes.
        yield return StartCoroutine(currentSelectLevelButton.Unlock(Unlock));
        
        blockButtons.enabled = false;
    }
}
