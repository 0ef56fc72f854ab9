/*
 * Drives the player tile on the tile map: it decides which neighbouring tiles the player may
 * enter, starts moves, and applies the effect of the tile entered, such as taking a key colour,
 * opening a matching lock, collecting candy or bombs, gaining super powers, passing a hole or
 * reaching the exit. Move asks CanMove, has LevelManager take a snapshot for ALLOWED_DEFINITE
 * results, resolves the target tile through the Pickup, OpenLock and PassHole helpers, and then
 * updates the tile position. On each Update call it picks walking or idle sprite sets for the
 * current direction, cycles the cape hue while super powers last, fades the tint between colours
 * after ChangeColor and re-sorts sprite depth by row. Start must run first because it fills the
 * sprite and sound references that the other methods use.
 */
using UnityEngine;
using System.Collections;

public class PlayerTileObject : TileObject {

	/// <summary>
	/// Walking and idle states for the three facings; NONE is the starting value of
	/// currentPlayerAnimationIndex.
	/// </summary>
	protected enum PlayerAnimationIndex : int {
		NONE = -1,
		WALK_SIDE = 0,
		IDLE_SIDE = 1,
		WALK_UP = 2,
		IDLE_UP = 3,
		WALK_DOWN = 4,
		IDLE_DOWN = 5
	}
	
	protected PlayerAnimationIndex currentPlayerAnimationIndex = PlayerAnimationIndex.NONE;
	
	/// <summary>
	/// Slots in the sprites and spritesDepth arrays; Start fills both with four entries in this
	/// order, so each index must stay below four.
	/// </summary>
	protected static int selfSpriteIndex = 0;
	protected static int eyeSpriteIndex = 1;
	protected static int shadowSpriteIndex = 2;
	protected static int capeSpriteIndex = 3;

 	/// <summary>
 	/// Parallel arrays: sprites[i] gets spritesDepth[i] as its base draw depth, which Update then
 	/// offsets by the player's row.
 	/// </summary>
 	protected UISprite[] sprites;
	protected int[] spritesDepth;

	/// <summary>
	/// Cape colour whose hue UpdateAnimation advances while super powers last; only h changes, so
	/// saturation and brightness stay as taken from red.
	/// </summary>
	protected HSBColor lastCapeColor = HSBColor.FromColor(Color.red);
	/// <summary>
	/// Length of the tint fade in seconds; currentChangeColorDelta counts from zero up to it after
	/// each ChangeColor, and GetRenderColor divides the two to get the blend factor.
	/// </summary>
	protected float changeColorTime = 1.0f; //in sekunden
	protected float currentChangeColorDelta = 0.0f;
	protected float standEyeAnimationFrequencyTime = 5.0f;
	/// <summary>
	/// Colour the tint fades from; ChangeColor stores the previous tileColor here before switching.
	/// </summary>
	protected TileObject.KeyLockColor lastColor = KeyLockColor.NONE;
	
	/// <summary>
	/// While set, IsAllowedToMove lets the player enter any tile except walls, keys no longer
	/// change the colour and locks open regardless of colour.
	/// </summary>
	protected bool hasSuperPowers = false;
	
	///
	/// Sounds
	/// 
	AudioSource walkingSound;
	AudioSource inkSound;
	AudioSource laserSound;
	AudioSource candySound;
	AudioSource exitSound;
	AudioSource activePotionSound;
	AudioSource potionLoopSound;
	AudioSource getABombSound;
	
   	public bool	HasSuperPowers {
		get {
			return hasSuperPowers;
		}
		set {
			hasSuperPowers = value;
		}
	}
	
	protected override void Start()
	{
		base.Start ();

		// Each of these child paths must exist under the player, since Find returns null for a
		// missing child and reading audio from it would throw.
		walkingSound = transform.Find("Sound/Walking").audio;
		inkSound = transform.Find("Sound/GetInk").audio;
		laserSound = transform.Find("Sound/Laser").audio;
		candySound = transform.Find("Sound/Candy").audio;
		exitSound = transform.Find("Sound/Exit").audio;
		activePotionSound = transform.Find("Sound/ActivePotion").audio;
		potionLoopSound = transform.Find("Sound/PotionLoop").audio;
		getABombSound = transform.Find("Sound/GetABomb").audio;
		
		tileType = TileType.PLAYER;
		
		// Four slots, one per index constant above; the base depths put the shadow under the body
		// and the eye and cape over it.
		sprites = new UISprite[4];
		spritesDepth = new int[4];
		
		sprites[selfSpriteIndex] = transform.FindChild("tint").GetComponent<UISprite>();
		spritesDepth[selfSpriteIndex] = 13;
		
		sprites[eyeSpriteIndex] = transform.FindChild("Eye").GetComponent<UISprite>();
		spritesDepth[eyeSpriteIndex] = 15;
		
		sprites[shadowSpriteIndex] = transform.FindChild("Shadow").GetComponent<UISprite>();
		spritesDepth[shadowSpriteIndex] = 12;
		
		sprites[capeSpriteIndex] = transform.FindChild("SuperCape").GetComponent<UISprite>();
		spritesDepth[capeSpriteIndex] = 15;
		
		// Starting the fade counter at its end means no fade plays on the first frames, and
		// because lastColor equals tileColor the tint shows that colour straight away.
		currentChangeColorDelta = changeColorTime;
		lastColor = tileColor;
		
		// With the saved speed bonus, the move velocity is set to a fixed value and every sprite
		// animation found on the four sprites plays at double frame rate, e.g. 10 becomes 20
		// frames per second.
		if (C2FLoadSaveManager.HasEinsteinSpeed()) {
			moveVelocity = 0.15f;
			foreach (UISprite sprite in sprites) {
				UISpriteAnimation animation = sprite.gameObject.GetComponent<UISpriteAnimation>();
			
				if (animation != null) {
					animation.framesPerSecond	*= 2;
				}
			}
		}
	}
	
	protected override void Update()
	{
		// Animation, sound switching and the colour fade run only in play mode; the depth sorting
		// below runs whenever Update is called.
		if (Application.isPlaying) {
			UpdateAnimation();
			
			// The fade runs only while the counter is below its end, so after changeColorTime
			// seconds UpdateColor stops being called and the reached colour stays.
			if (currentChangeColorDelta < changeColorTime)
			{
				currentChangeColorDelta	+= Time.deltaTime;
				UpdateColor();
			}
		}
		
		// Depth falls by 5 per row up the map, so a sprite lower on screen draws over one above
		// it. Example: at y = 3 the shadow gets 12 - 15 = -3, the body -2, eye and cape 0; at y =
		// 2 they become 2, 3 and 5.
		for (int i = 0; i < sprites.Length; i++) {
			sprites[i].depth = spritesDepth[i] + -5 * (int)transform.localPosition.y;	
		}

		base.Update ();
	}
	
	
	/// <summary>
	/// Chooses the sprite sets from isMoving and currentMoveDirection and rewrites them on every
	/// call, so a change of direction or of moving state shows on the next frame.
	/// </summary>
	protected void UpdateAnimation() {
		PlayerAnimationIndex newIndex = currentPlayerAnimationIndex;
		int[] spriteIndeces = new int[sprites.Length];

		// The walking loop sound is enabled only while a move is in progress.
		walkingSound.enabled = isMoving;
		
		if (isMoving) {
			switch (currentMoveDirection) {
				case MoveDirection.UP:
					// For each child, the Eye, body (tint) and SuperCape animations get a name
					// prefix for the facing, and the Shadow, which has only a UISprite, gets its
					// facing sprite; MakePixelPerfect resizes it to that sprite's native size.
					for(int i=0;i<gameObject.transform.childCount;i++)
					{
						if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>()!=null)
						{
							if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().gameObject.name.Equals("Eye"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().namePrefix = "einstein/up/eye/stand_";
							}
							else if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().gameObject.name.Equals("tint"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().namePrefix = "einstein/up/walk_";
							}

							if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().gameObject.name.Equals("SuperCape"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().namePrefix = "einstein/up/super/cape_";
							}
							gameObject.transform.GetChild(i).GetComponent<UISprite>().MarkAsChanged();
						}
						else if(gameObject.transform.GetChild(i).GetComponent<UISprite>()!=null)
						{
							if(gameObject.transform.GetChild(i).GetComponent<UISprite>().gameObject.name.Equals("Shadow"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISprite>().spriteName = "einstein/up/shadow";
								gameObject.transform.GetChild(i).GetComponent<UISprite>().MarkAsChanged();
								gameObject.transform.GetChild(i).GetComponent<UISprite>().MakePixelPerfect();

							}
						}
					}
				
					newIndex = PlayerAnimationIndex.WALK_UP;
					break;
				case MoveDirection.DOWN:
					for(int i=0;i<gameObject.transform.childCount;i++)
					{
						if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>()!=null)
						{
							if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().gameObject.name.Equals("Eye"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().namePrefix = "einstein/down/eye/stand_";
							}
							else if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().gameObject.name.Equals("tint"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().namePrefix = "einstein/down/walk_";
							}
							
							if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().gameObject.name.Equals("SuperCape"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().namePrefix = "einstein/down/super/cape_";
							}
							gameObject.transform.GetChild(i).GetComponent<UISprite>().MarkAsChanged();
						}
						else if(gameObject.transform.GetChild(i).GetComponent<UISprite>()!=null)
						{
							if(gameObject.transform.GetChild(i).GetComponent<UISprite>().gameObject.name.Equals("Shadow"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISprite>().spriteName = "einstein/down/shadow";
								gameObject.transform.GetChild(i).GetComponent<UISprite>().MarkAsChanged();
								gameObject.transform.GetChild(i).GetComponent<UISprite>().MakePixelPerfect();

							}
						}
					}
				
					newIndex = PlayerAnimationIndex.WALK_DOWN;
					break;
				case MoveDirection.LEFT:
				// LEFT, RIGHT and any other direction share the side sets while walking.
				case MoveDirection.RIGHT:
				default:
					for(int i=0;i<gameObject.transform.childCount;i++)
					{
						if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>()!=null)
						{
							if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().gameObject.name.Equals("Eye"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().namePrefix = "einstein/side/eye/stand_";
							}
							if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().gameObject.name.Equals("tint"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().namePrefix = "einstein/side/walk_";
							}
							
							if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().gameObject.name.Equals("SuperCape"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().namePrefix = "einstein/side/super/cape_";
							}
							gameObject.transform.GetChild(i).GetComponent<UISprite>().MarkAsChanged();
						}
						else if(gameObject.transform.GetChild(i).GetComponent<UISprite>()!=null)
						{
							if(gameObject.transform.GetChild(i).GetComponent<UISprite>().gameObject.name.Equals("Shadow"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISprite>().spriteName = "einstein/side/shadow";
								gameObject.transform.GetChild(i).GetComponent<UISprite>().MarkAsChanged();
								gameObject.transform.GetChild(i).GetComponent<UISprite>().MakePixelPerfect();

							}
						}
					}
					
					newIndex = PlayerAnimationIndex.WALK_SIDE;
					break;
			}
		}
		else {
			// When idle, only the body's prefix changes from walk_ to stand_; eye, cape and shadow
			// use the same sets as walking. A direction outside the four cases changes nothing and
			// keeps the previous sprites.
			switch (currentMoveDirection) {
				case MoveDirection.UP:
					
					
					for(int i=0;i<gameObject.transform.childCount;i++)
					{
						if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>()!=null)
						{
							if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().gameObject.name.Equals("Eye"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().namePrefix = "einstein/up/eye/stand_";
							}
							if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().gameObject.name.Equals("tint"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().namePrefix = "einstein/up/stand_";
							}
							
							if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().gameObject.name.Equals("SuperCape"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().namePrefix = "einstein/up/super/cape_";
							}
							gameObject.transform.GetChild(i).GetComponent<UISprite>().MarkAsChanged();
						}
						else if(gameObject.transform.GetChild(i).GetComponent<UISprite>()!=null)
						{
							if(gameObject.transform.GetChild(i).GetComponent<UISprite>().gameObject.name.Equals("Shadow"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISprite>().spriteName = "einstein/up/shadow";
								gameObject.transform.GetChild(i).GetComponent<UISprite>().MarkAsChanged();
								gameObject.transform.GetChild(i).GetComponent<UISprite>().MakePixelPerfect();
							}
						}
					}
					
					newIndex = PlayerAnimationIndex.IDLE_UP;
					break;
				case MoveDirection.DOWN:
					
					for(int i=0;i<gameObject.transform.childCount;i++)
					{
						if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>()!=null)
						{
							if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().gameObject.name.Equals("Eye"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().namePrefix = "einstein/down/eye/stand_";
							}
							if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().gameObject.name.Equals("tint"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().namePrefix = "einstein/down/stand_";
							}
							
							if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().gameObject.name.Equals("SuperCape"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().namePrefix = "einstein/down/super/cape_";
							}
							gameObject.transform.GetChild(i).GetComponent<UISprite>().MarkAsChanged();
						}
						else if(gameObject.transform.GetChild(i).GetComponent<UISprite>()!=null)
						{
							if(gameObject.transform.GetChild(i).GetComponent<UISprite>().gameObject.name.Equals("Shadow"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISprite>().spriteName = "einstein/down/shadow";
								gameObject.transform.GetChild(i).GetComponent<UISprite>().MarkAsChanged();
								gameObject.transform.GetChild(i).GetComponent<UISprite>().MakePixelPerfect();

							}
						}
					}
					
					newIndex = PlayerAnimationIndex.IDLE_DOWN;
					break;
				case MoveDirection.LEFT:
				case MoveDirection.RIGHT:
					for(int i=0;i<gameObject.transform.childCount;i++)
					{
						if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>()!=null)
						{
							if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().gameObject.name.Equals("Eye"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().namePrefix = "einstein/side/eye/stand_";
							}
							if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().gameObject.name.Equals("tint"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().namePrefix = "einstein/side/stand_";
							}
							
							if(gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().gameObject.name.Equals("SuperCape"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISpriteAnimation>().namePrefix = "einstein/side/super/cape_";
							}
							gameObject.transform.GetChild(i).GetComponent<UISprite>().MarkAsChanged();
						}
						else if(gameObject.transform.GetChild(i).GetComponent<UISprite>()!=null)
						{
							if(gameObject.transform.GetChild(i).GetComponent<UISprite>().gameObject.name.Equals("Shadow"))
							{
								gameObject.transform.GetChild(i).GetComponent<UISprite>().spriteName = "einstein/side/shadow";
								gameObject.transform.GetChild(i).GetComponent<UISprite>().MarkAsChanged();
								gameObject.transform.GetChild(i).GetComponent<UISprite>().MakePixelPerfect();

							}
						}
					}
					
					newIndex = PlayerAnimationIndex.IDLE_SIDE;
					break;
			}
		}
		
		for (int i = 0; i < spriteIndeces.Length; i++) {
			spriteIndeces[i] = (int)newIndex;
		}

//		#####################
//		 Super Cape
//		#####################
		
		sprites[capeSpriteIndex].gameObject.SetActive(hasSuperPowers);
		// The cape object is shown only with super powers, and its colour cycles through the hue
		// circle while they last.
		if (hasSuperPowers) {
			int spriteCapeIndex	= 0;
			int spriteEyeIndex = 0;
			
			switch (currentMoveDirection) {
				case MoveDirection.UP:
					spriteCapeIndex = 1;
					spriteEyeIndex = 7;
					break;
				case MoveDirection.DOWN:
					spriteCapeIndex = 2;
					spriteEyeIndex = 8;
					break;
				case MoveDirection.LEFT:
					spriteCapeIndex = 0;
					spriteEyeIndex = 6;
					break;
				case MoveDirection.RIGHT:
				default:
					spriteCapeIndex = 0;
					spriteEyeIndex = 6;
					break;
			}
			
			spriteIndeces[capeSpriteIndex] = spriteCapeIndex;
			spriteIndeces[eyeSpriteIndex] = spriteEyeIndex;
			
			// Hue grows by elapsed seconds and wraps to 0 once above 1, so a full colour cycle
			// takes about one second; e.g. at h = 0.98 and a 0.05 s frame, h becomes 1.03 and is
			// reset to 0.
			lastCapeColor.h += Time.deltaTime;
			if (lastCapeColor.h > 1.0f) lastCapeColor.h = 0.0f;
			
			sprites[capeSpriteIndex].color = lastCapeColor.ToColor();
		}
    }
    
    /// <summary>
    /// Returns NOT_ALLOWED for targets outside the map and for any tile type not handled below;
    /// ALLOWED_DEFINITE marks moves that change level state, which Move answers by having
    /// LevelManager take a snapshot before moving.
    /// </summary>
    public override MoveAllowResult IsAllowedToMove(int positionX, int positionY)
    {
	//we start of by not allowing the player to enter the next tile
	    MoveAllowResult result = MoveAllowResult.NOT_ALLOWED;
	    
	    int targetX = positionX;
	    int targetY = positionY;
	    
	    if (this.TileMap.IsIndexInbound (targetX, targetY))
	    {
		    TileObject targetTile = this.TileMap.tileMap [targetX, targetY];
		    
		    //if the targeted tile object is NULL we allow moving
		    if(targetTile == null)
		    {
			    result = MoveAllowResult.ALLOWED;
		    }
		    else
		    {
			    //ok there is a tile...
			    if(hasSuperPowers == false)
			    {
				    switch (targetTile.tileType) 
				    {
					    //the target tile is a key
					    case TileObject.TileType.KEY:
						    
						    //can only pickup if no key has been taken yet                        
						    if (tileColor == KeyLockColor.NONE)
						    {
								result = MoveAllowResult.ALLOWED_DEFINITE;
						    }
						    
						    break;
					    
					    //targeted tile is a lock
					    case TileObject.TileType.LOCK:
						    //allowed if the lock has the same color as the key
						    if (targetTile.tileColor == tileColor) 
						    {
								result = MoveAllowResult.ALLOWED_DEFINITE;
							}                        
						    break;
					    
					    //taget tile is a rock
					    case TileObject.TileType.ROCK:
						    
						    

						    break;
					    
					    //target tile is candy
					    case TileObject.TileType.CANDY:
						    //collecting candys are always allowed
						    result = MoveAllowResult.ALLOWED;                       
						    break;
					
					    //target tile is an exit
					    case TileObject.TileType.EXIT:
						    //you can walk around the exit block
						    result = MoveAllowResult.ALLOWED;                       
						    break;
					    
					    case TileObject.TileType.INACTIVE_BOMB:
						    //allowed to run into it
						    result = MoveAllowResult.ALLOWED;
						    
						    break;
						
					    // Entering a potion is always definite, so a snapshot precedes gaining
					    // super powers.
					    case TileObject.TileType.SUPER_POTION:						    
						    result = MoveAllowResult.ALLOWED_DEFINITE;                       
						    break;
					    
					    case TileObject.TileType.HOLE:
						    
						    // A hole can be entered only when its level is above zero. Example:
						    // level 2 gives ALLOWED_DEFINITE, level 0 gives NOT_ALLOWED_DEFINITE.
						    result = targetTile.level > 0 ? MoveAllowResult.ALLOWED_DEFINITE : MoveAllowResult.NOT_ALLOWED_DEFINITE;
						    
						    break;
				    }
							  
		    	}
		    	else
		    	{
			    	// With super powers only the three wall types block; every other tile is
			    	// ALLOWED, and a bomb is raised to ALLOWED_DEFINITE by the next check. Keys,
			    	// locks and potions are then plain ALLOWED, so no snapshot is taken for them.
			    	if(targetTile.tileType != TileObject.TileType.WALL && targetTile.tileType != TileObject.TileType.WALL_2x2_S && targetTile.tileType != TileObject.TileType.WALL_2x2_S_No)
			    	{
				    	result = MoveAllowResult.ALLOWED;
			    	}
			    	
			    	if(targetTile.tileType == TileObject.TileType.INACTIVE_BOMB)
			    	{
				    	result = MoveAllowResult.ALLOWED_DEFINITE;
			    	}
		    	}
		    }
	    }

	    return result;
    }
        
	/// <summary>
	/// Hands the hole to LevelManager and returns false, so Move leaves the hole tile in the map.
	/// </summary>
	protected bool PassHole(TileObject holeTile)
	{
		// another check to be safe
		if (holeTile.tileType == TileObject.TileType.HOLE)
		{
			LevelManager.GetInstance().PassHole(holeTile);
		}
		
		return false;
	}

	/// <summary>
	/// Starts the collect animation before the type check; StartCoroutine runs it up to its first
	/// yield at once, so it reads the candy's child sprite before the component removal below takes
	/// effect at frame end. Move ignores the returned value, and the map cell is cleared by the
	/// animation once it ends.
	/// </summary>
	protected bool PickupCandy(TileObject candyTile, int newTileX, int newTileY)
	{
		bool result = false;
		
		StartCoroutine(PlayGetCandyAnimation(candyTile, newTileX, newTileY));
		
		if (candyTile.tileType == TileObject.TileType.CANDY) 
		{
			Destroy (candyTile.GetComponent<TileObject> ());    					
			candySound.Play();
			result = true;
			LevelManager.GetInstance().PickupCandy(candyTile);
		}
		
		return result;
	} 
    
	protected bool PickupSuperPotion(TileObject potionTile)
	{
		bool result = false;
		if (potionTile.tileType == TileObject.TileType.SUPER_POTION) 
		{
			result = true;
			GainSuperPowers();
		}
		
		return result;
    }
    
    /// <summary>
    /// Sets the flag, starts the potion loop as looping music, plays the activation sound and fades
    /// the tint to the no-key colour, dropping any key colour held.
    /// </summary>
    public void GainSuperPowers()
   	{
   		hasSuperPowers = true;
		DaldeVel.Manager.DaldeVelMusicManager.Singleton.PlayMusic(potionLoopSound.clip, true);
		activePotionSound.Play();
   		
   		ChangeColor(KeyLockColor.NONE);
   	}
   	
	/// <summary>
	/// Returns true for an inactive bomb, so Move removes it from the map and destroys it after
	/// LevelManager has recorded the pickup.
	/// </summary>
	protected bool PickupBomb(TileObject bombTile)
	{
		bool result = false;
		if(bombTile.tileType == TileObject.TileType.INACTIVE_BOMB)
		{
			result = true; 
			getABombSound.Play();
			LevelManager.GetInstance().PickupBomb(bombTile);			
		}
		
		return result;
	}

	/// <summary>
	/// With super powers a key is taken, and then destroyed by Move, without changing colour.
	/// Otherwise a key is taken only while tileColor is NONE; if a colour is already held it
	/// returns false and the key stays. The ink sound plays for any key tile either way.
	/// </summary>
	protected bool PickupKey(TileObject keyTile)
	{
		bool result = false;
		if (keyTile.tileType == TileObject.TileType.KEY) 
		{
			if (hasSuperPowers)
			{
				result = true;
			}
			else
			{
				//only allowed to pickup key if we don't already have one
				if (tileColor == KeyLockColor.NONE)
				{
					ChangeColor(keyTile.tileColor);
					result = true;
				}
			}
			
			inkSound.Play();
		}
		
		return result;
	}
	
	/// <summary>
	/// Restarts the fade from the current target to newColor; calling it again mid-fade makes
	/// lastColor the target of the unfinished fade, not the blended colour on screen.
	/// </summary>
	public void ChangeColor (KeyLockColor newColor)
	{
		lastColor = tileColor;
		tileColor = newColor;
		currentChangeColorDelta = 0.0f;
	}
    
    protected bool OpenLock(TileObject lockTile, int newTileX, int newTileY)
    {
	    bool result = false;
	    
	    //the player has moved into a lock tile. If the key and lock are of same color we can go on and the key is used.
	    if (lockTile.tileType == TileObject.TileType.LOCK)
	    {
		    GameObject toDestroy	= lockTile.gameObject;
		    
		    // Unity's Destroy takes effect at the end of the frame, so lockTile.tileColor can
		    // still be read below. With super powers any lock opens; otherwise it opens only when
		    // the colours match, which also uses up the key by fading back to NONE. The laser
		    // sound plays for every lock tile.
		    Destroy(lockTile);
		    
		    if (hasSuperPowers)
		    {
				StartCoroutine(PlayGetLockAnimation(toDestroy, newTileX, newTileY));
		    }
		    else
		    {
			    if (tileColor == lockTile.tileColor) 
				{
					ChangeColor(KeyLockColor.NONE);
					StartCoroutine(PlayGetLockAnimation(toDestroy, newTileX, newTileY));
				}
		    }
		    
			laserSound.Play();
	    }
	    
	    return result;
    }
    

    public override void Move(MoveDirection direction, float moveVelocity)
    {
	    // Ignored while a move is running. An ALLOWED_DEFINITE answer makes LevelManager take a
	    // snapshot before any state here changes.
	    if (isMoving == false)
	    {
		    if(CanMove(direction) != MoveAllowResult.NOT_ALLOWED)
		    {
			    //ok we can move... let's do it.
			    if (CanMove(direction) == MoveAllowResult.ALLOWED_DEFINITE)
			    {
					LevelManager.GetInstance().TakeSnapshot();
			    }
			    isMoving = true;
			    currentMoveDirection = direction;
			    currentMoveVelocity = moveVelocity;
			    currentMoveDelta = 0.0f;
			    
			    // UP raises Y and DOWN lowers it, matching the depth sorting in Update where a
			    // higher row draws further back.
			    int newTileX = tileX;
			    int newTileY = tileY;
				
			    //the next tile data depends on where we are moving to
			    switch(direction)
			    {
				    case MoveDirection.UP:
					    newTileY++;
					    break;
					    
					case MoveDirection.DOWN:
						newTileY--;
						break;
					    
						case MoveDirection.LEFT:
						newTileX--;
						break;
						
						case MoveDirection.RIGHT:
						newTileX++;
						break;
			    }

			    // If we make a normal move we should check now if we gain something from our new position
			    if(this.TileMap.tileMap[newTileX, newTileY] != null)
			    {
				    // destroyTile decides whether the target is cleared from the map and destroyed
				    // here; candy and locks clear their cells from their animations instead, and
				    // an exit or hole stays.
				    bool destroyTile = false;
				    TileObject targetTile = this.TileMap.tileMap[newTileX,newTileY];
				    switch(targetTile.tileType)
				    {
					    case TileObject.TileType.KEY:
						    //pickup the key (this makes the player to change the color)
						    destroyTile = PickupKey(targetTile);
						    break;
					    
					    case TileObject.TileType.LOCK:
						    //if the color of the lock is the same as the keys color the key is consumed
						    destroyTile = false;
						    OpenLock(targetTile, newTileX, newTileY);
						    break;
					    
					    case TileObject.TileType.CANDY:
						    destroyTile = false;
						    //collecting candy
						    PickupCandy(targetTile, newTileX, newTileY);
						    break;
					    
					    case TileObject.TileType.EXIT:
						    exitSound.Play();
						    //player is entering the exit gate
						    LevelManager.GetInstance().EnterExit();
						    break;
					    
						case TileObject.TileType.INACTIVE_BOMB:
						    destroyTile = PickupBomb(targetTile);
						    break;
					    
					    case TileObject.TileType.SUPER_POTION:
						    destroyTile = PickupSuperPotion(targetTile);
						    break;
						 
						case TileObject.TileType.HOLE:
						    destroyTile = PassHole(targetTile);
						    break;
				    }
				    
				    if(destroyTile)
				    {
					    this.TileMap.tileMap[newTileX,newTileY] = null;
					    targetTile.DestroySelf();
				    }
			    }
			    
			    //after destroying tile objects it is important to set the new tile position
			    UpdateTilePosition();
		    }
	    }
    }

    /// <summary>
    /// Blends from lastColor to tileColor by the fraction of the fade elapsed. Example: 0.25 s into
    /// a 1 s fade gives factor 0.25, a quarter of the way to the target; Color.Lerp clamps the
    /// factor, so overshooting changeColorTime on the last frame yields the target colour.
    /// </summary>
    protected override Color GetRenderColor ()
    {
        Color targetColor = TranslateRenderColor (tileColor);
        Color sourceColor = TranslateRenderColor (lastColor);

        float factor = currentChangeColorDelta / changeColorTime;

        Color newColor = Color.Lerp (sourceColor, targetColor, factor);

        return newColor;
    }

      /// <summary>
      /// Only NONE is replaced, by a light green; every other colour comes from the base mapping.
      /// </summary>
      protected override Color TranslateRenderColor (KeyLockColor color)
    {    
        Color result = base.TranslateRenderColor (color);
        
        switch (color) {
            case KeyLockColor.NONE:
                result = new Color(0.411f, 1.0f, 0.411f, 1.0f);
                break;                
        } 
   
        return result;
    }
    
     /// <summary>
     /// Plays the candy collect frames by hand: the sprite animation is switched off and each frame
     /// name is set in turn, waiting 0.5 / framesPerSecond seconds, so the sequence runs at twice
     /// the animation's rate; e.g. at 10 fps each frame shows for 0.05 s. The names put a 0 before
     /// the frame number, so they fit frame numbers 0 to 9.
     /// </summary>
     IEnumerator PlayGetCandyAnimation (TileObject candyTile, int newTileX, int newTileY)
	{
		UISprite sprite = candyTile.transform.GetChild (0).GetComponent< UISprite > ();
		UISpriteAnimation spriteAnimation = candyTile.transform.GetChild (0).GetComponent< UISpriteAnimation > ();
		spriteAnimation.enabled = false;
		
		for (int i = 0; i < spriteAnimation.frames; i++) {
			sprite.spriteName = "candy/get_0" + i;
			yield return new WaitForSeconds (0.5f / spriteAnimation.framesPerSecond);
		}
		
		// Clearing the cell only now keeps it occupied until the animation ends; only the sprite
		// and animation components are destroyed, not the candy's game object.
		this.TileMap.tileMap [newTileX, newTileY] = null;
		Destroy(spriteAnimation);
		Destroy(sprite);
	}
	
	/// <summary>
	/// Same frame stepping as the candy animation, over the lock's three children; the frame count
	/// and rate come from the third child's animation, the last one assigned.
	/// </summary>
	IEnumerator PlayGetLockAnimation (GameObject lockTile, int newTileX, int newTileY)
	{
		UISprite sprite			= lockTile.transform.GetChild (0).GetComponent< UISprite > ();
		UISprite sprite2		= lockTile.transform.GetChild (1).GetComponent< UISprite > ();
		UISprite sprite3		= lockTile.transform.GetChild (2).GetComponent< UISprite > ();
		UISpriteAnimation spriteAnimation	= lockTile.transform.GetChild (0).GetComponent< UISpriteAnimation > ();
		spriteAnimation.enabled = false;
		spriteAnimation	= lockTile.transform.GetChild (1).GetComponent< UISpriteAnimation > ();
		spriteAnimation.enabled = false;
		spriteAnimation	= lockTile.transform.GetChild (2).GetComponent< UISpriteAnimation > ();
		spriteAnimation.enabled = false;
		
		for (int i = 0; i < spriteAnimation.frames; i++) {
			// Frame numbers below 10 get a leading 0: frame 3 uses laser_03 and tint_03, frame 12
			// uses laser_12 and tint_12.
			if(i<10)
			{
				sprite2.spriteName = "lock/destroy/laser_0" + i;
				sprite3.spriteName = "lock/destroy/tint_0" + i;
			}
			else
			{
				sprite2.spriteName = "lock/destroy/laser_" + i;
				sprite3.spriteName = "lock/destroy/tint_" + i;
			}
			
			yield return new WaitForSeconds (0.5f / spriteAnimation.framesPerSecond);
		}
		
		// The cell is cleared and the whole lock game object destroyed only after the last frame.
		this.TileMap.tileMap [newTileX, newTileY] = null;
		Destroy (lockTile);
	}
}
