/*
 * Base behaviour for a grid tile. It keeps integer tile coordinates, tints its sprites by key-lock
 * color, and animates a one-tile step lasting currentMoveVelocity seconds. Move starts a step only
 * when the target cell is in the map and empty, without changing the stored coordinates.
 * GetTilePosition reads those coordinates as the step's end point. Update advances the step timer
 * and snaps the transform to the grid through RefreshTransformPosition, which also sets sprite
 * names and draw depths per tile type. Hole tiles follow the player tile every frame to pick their
 * trap sprite.
 */
using UnityEngine;
using System;

[ExecuteInEditMode()]
public class TileObject : MonoBehaviour {
	
	public enum TileType {
		WALL,
		WALL_2x2_S,
		WALL_2x2_S_No,
		KEY,
		LOCK,
		ROCK,
		PLAYER,
		CANDY,
		EXIT,
		INACTIVE_BOMB,
		ACTIVE_BOMB,
		SUPER_POTION,
		HOLE
	}
	
	public enum MoveDirection {
		NONE = -1,
		UP = 0,
		DOWN = 1,
		LEFT = 2,
		RIGHT = 3
	}
	
	/// <summary>
	/// NOT_ALLOWED and NOT_ALLOWED_DEFINITE share the value 0, so any check against NOT_ALLOWED
	/// matches both.
	/// </summary>
	public enum MoveAllowResult {
		NOT_ALLOWED = 0,
		NOT_ALLOWED_DEFINITE = 0,
		ALLOWED = 1,
		ALLOWED_DEFINITE = 2
	}

	public enum KeyLockColor {
		NONE = -1,
		BLUE = 0,
		PURPLE = 1,
		RED = 2,
		YELLOW = 3,
		DARK_BLUE = 4,
		ORANGE = 5
	}
	
	//Inspector
	public int tileX = -1;
	public int tileY = -1;
	public float moveVelocity = 1.0f;
	public int level = 3;
	public KeyLockColor tileColor = KeyLockColor.NONE;
	
	[HideInInspector()]
	public MoveDirection currentMoveDirection = MoveDirection.DOWN;
	
	//Control
	private TileMap tileMap;
	private PlayerTileObject playerTile;

	protected bool isMoving = false;
	/// <summary>
	/// Holds the seconds elapsed in the current step, and the next field holds the step's total
	/// length; a step ends once the first reaches the second.
	/// </summary>
	protected float currentMoveDelta = 0.0f;
	protected float currentMoveVelocity = 1.0f;
	
	public TileType tileType = TileType.WALL;
	protected UISprite sprite;
	
	protected UISprite sprite2;
	//-
	
	//Public properties
	public TileMap TileMap {
		// Looked up lazily under the root's GameBasics/TileMap path on first access, unless a map
		// was assigned beforehand.
		get {
			if(tileMap == null)
				tileMap = transform.root.Find("GameBasics/TileMap").GetComponent<TileMap>();
			return tileMap;
		}
		set {
			tileMap = value;
		}
	}
	
	//Functions
	protected virtual void Start() {
		// Takes the first PlayerTileObject found under the parent; hole tiles read it every
		// Update.
		playerTile = gameObject.transform.parent.GetComponentInChildren<PlayerTileObject>();
		//Bind tint sprites
		foreach(UISprite child in GetComponentsInChildren<UISprite>()) {
			if(child.tag == "tint")
				sprite = child;
			if(child.tag == "tint2")
				sprite2 = child;
		}
		//Try our own
		if(sprite == null)
			sprite = GetComponent<UISprite>();
		
		//Reset position
		if( Application.isPlaying )
		{
			// Flattens z only in play mode, since ExecuteInEditMode makes this code run in the
			// editor as well.
			Vector3 tempPosition = transform.localPosition;
			tempPosition.z = 0;
			transform.localPosition = tempPosition;
		
			UISprite[] shadow = GetComponentsInChildren<UISprite>();
		}
		
		//refresh color
		UpdateColor();
	}
	
	/// <summary>
	/// Teleports the tile: clears any step in progress and sets the local position straight from
	/// the indices, with no map offset.
	/// </summary>
	public void SetTilePosition(int x, int y) {
		tileX = x;
		tileY = y;
		
		//Reset internal movement
		isMoving = false;
		currentMoveDelta = 0.0f;
		currentMoveDirection = MoveDirection.DOWN;
		
		transform.localPosition = new Vector3(tileX, tileY);
	}
	
	public virtual void DestroySelf() {
		Destroy(gameObject);
	}
	
	protected virtual Color GetRenderColor() {
		return TranslateRenderColor(tileColor);
	}
	
	protected virtual Color TranslateRenderColor(KeyLockColor color) {
		switch(color) {
			
		case KeyLockColor.RED:
			return Color.red;
			
		case KeyLockColor.BLUE:
			return Color.cyan;
			
		case KeyLockColor.YELLOW:
			return Color.yellow;
			
		case KeyLockColor.PURPLE:
			return new Color(0.886f, 0.0f, 1);
			
		case KeyLockColor.DARK_BLUE:
			return new Color(0.05f, 0.31f, 0.76f);
			
		case KeyLockColor.ORANGE:
			return new Color(1, 0.5f, 0.0f);
			
		}
		return Color.white;
	}

	protected void UpdateColor() {
		if( sprite )		sprite.color = GetRenderColor();
		if( sprite2 )		sprite2.color = GetRenderColor();
	}	
	
	public bool IsMoving(){ return isMoving; }
	
	protected virtual void Update() {
		UpdateColor();
		
		if(tileType == TileType.HOLE)
		{
			// While the player is elsewhere, the hole writes itself back into its grid cell, so
			// IsAllowedToMove treats that cell as blocked.
			if(playerTile.GetTilePosition() != GetTilePosition() )
			{
				TileObject tileObj = tileMap.tileMap[tileX, tileY];
				tileMap.tileMap[tileX, tileY] = this;
			}
			
			// Shows the frame one lower while the player is within a tile of the hole, or is
			// moving toward it from a neighbouring cell; at level 3 that is trap/0 instead of
			// trap/1, and level 4 or more gives trap/0 either way.
			if(playerNearTile(playerTile.GetTilePosition(), GetTilePosition()) ||  ( playerMoveDirectionAnimationHole(playerTile,GetTilePosition()) && playerTile.IsMoving()) )
				sprite.spriteName = String.Format("trap/{0}", Mathf.Max(4-level - 1, 0));
			else
				sprite.spriteName = String.Format("trap/{0}", Mathf.Max(4-level, 0));
		}
		
		if(isMoving) {
			//Transalte animation - Set external position based on internal one
			currentMoveDelta += Time.deltaTime;
			// Once the elapsed time reaches the step length, the step ends; the refresh below then
			// snaps the tile to a whole cell.
			if(currentMoveDelta >= currentMoveVelocity) {
				currentMoveDelta = 0.0f;
				isMoving = false;
			} 
			RefreshTransformPosition();
		}
	}
	
	private bool playerMoveDirectionAnimationHole(PlayerTileObject player, Vector2 tile)
	{
		// True only when the player stands exactly on a neighbouring cell and faces this tile, as
		// with the player at (2, 4) facing RIGHT and the tile at (3, 4).
		if(player.GetTilePosition().y == tile.y )
		{
			if( player.GetTilePosition().x + 1 == tile.x && player.currentMoveDirection == MoveDirection.RIGHT)
				return true;
			else if(player.GetTilePosition().x - 1 == tile.x && player.currentMoveDirection == MoveDirection.LEFT)
				return true;
		}
		
		if(player.GetTilePosition().x == tile.x )
		{
			if( player.GetTilePosition().y + 1 == tile.y && player.currentMoveDirection == MoveDirection.UP)
				return true;
			else if(player.GetTilePosition().y - 1 == tile.y && player.currentMoveDirection == MoveDirection.DOWN)
				return true;
		}
		return false;
	}
	
	private bool playerNearTile(Vector2 player, Vector2 tile)
	{
		// The strict comparisons catch a player partway between cells: at (2.5, 4) it is near a
		// tile at (3, 4), but at (2, 4) it is not, because 2 + 1 > 3 fails; an exact match also
		// counts.
		if(player.y == tile.y )
		{
			if(player.x > tile.x && player.x - 1 < tile.x )
				return true;
			if( player.x < tile.x && player.x + 1 > tile.x )
				return true;
		}
		
		if(player.x == tile.x )
		{
			if(player.y > tile.y && player.y - 1 < tile.y )
				return true;
			if( player.y < tile.y && player.y + 1 > tile.y )
				return true;
		}
		if(player == tile)
			return true;
		
		return false;
	}
	
	
	public void RefreshTransformPosition() {
		// Does nothing until the tileMap field is set, either by the property's lookup or by its
		// setter; the current world z is kept.
		if(tileMap != null)
		{
			Vector3 pos = TileMap.TranslateIndexToPosition(GetTilePosition());
			pos.z = transform.position.z;
			transform.position = pos;
			if(tileType == TileType.WALL)
				transform.GetChild(0).GetComponent<UISprite>().spriteName = String.Format("tiles/{0}", GameManager.GetInstance().GetSelectedWorld());
			
			if(tileType == TileType.WALL_2x2_S)
				transform.GetChild(0).GetComponent<UISprite>().spriteName = String.Format("tiles/{0}_4", GameManager.GetInstance().GetSelectedWorld());
			
			// Walls and candies get depth -5 per world row, so tiles further up get lower depth:
			// world y 3 gives -15.
			if(tileType == TileType.WALL || tileType == TileType.CANDY || tileType == TileType.WALL_2x2_S )
				transform.GetChild(0).GetComponent<UISprite>().depth = -5 * (int)pos.y;
			else if(tileType == TileType.EXIT)
			{
				transform.GetChild(0).GetComponent<UISprite>().depth = -35;
				transform.GetChild(1).GetComponent<UISprite>().depth = -5 * (int)pos.y + 4;
			}
			else if(tileType == TileType.HOLE)
			{
				transform.GetChild(0).GetComponent<UISprite>().depth = -80;
			}
			else if(tileType == TileType.KEY)
			{
				transform.GetChild(0).GetComponent<UISprite>().depth += -5 * (int)pos.y;
				transform.GetChild(1).GetComponent<UISprite>().depth += -5 * (int)pos.y;
			}
			else if(tileType == TileType.LOCK)
			{
				transform.FindChild("Shadow").GetComponent<UISprite>().depth += -5 * (int)pos.y;
				transform.FindChild("UncoloredSprite").GetComponent<UISprite>().depth += -5 * (int)pos.y;
			}
			
			// Facing left mirrors the tile by making the x scale negative; any other direction
			// forces it positive.
			if(currentMoveDirection == MoveDirection.LEFT) {
				transform.localScale = new Vector3(-1.0f* Mathf.Abs(transform.localScale.x) , 1.0f * transform.localScale.y, 1.0f * transform.localScale.z);
			} else {
				transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), 1.0f * transform.localScale.y, 1.0f * transform.localScale.z);
			}
		}
	}
	
	protected void UpdateTilePosition() {
		//Update position
		int oldX = tileX;
		int oldY = tileY;
		switch(currentMoveDirection) {
		case MoveDirection.UP: tileY += 1; break;
		case MoveDirection.DOWN: tileY -= 1; break;
		case MoveDirection.LEFT: tileX -= 1; break;
		case MoveDirection.RIGHT: tileX += 1; break;
		}
		
		// Only logs a warning for an out-of-range step; the new indices are kept.
		if(!TileMap.IsIndexInbound(oldX, oldY) || !TileMap.IsIndexInbound(tileX, tileY)) {
			Debug.LogWarning("TileObject invalid move " + oldX + "," + oldY + " to " + tileX + "," + tileY);
		}
		
	}
	
	public Vector2 GetTilePosition() {
		Vector2 position = new Vector2(tileX, tileY);
		if(isMoving) {
			// Treats the stored tile as the step's end: with tileX 3, moving RIGHT at velocity 1
			// and 0.25 seconds in, x is 3 + (0.25 - 1) = 2.25.
			position = position + TranslateDirection(currentMoveDirection) * ((currentMoveDelta / currentMoveVelocity) - 1.0f);
		}
		
		return position;
	}
	
	private Vector2 TranslateDirection(MoveDirection direction) {
		Vector2 translatedDir = Vector2.zero;
		switch(direction) {
		case MoveDirection.UP:
			translatedDir = new Vector2(0, 1);
			break;
		case MoveDirection.DOWN:
			translatedDir = new Vector2(0, -1);
			break;
		case MoveDirection.LEFT:
			translatedDir = new Vector2(-1, 0);
			break;
		case MoveDirection.RIGHT:
			translatedDir = new Vector2(1, 0);
			break;
		}
		return translatedDir;
	}

	/// <summary>
	/// Any empty cell inside the grid is ALLOWED; because the player is never stored in the grid,
	/// its cell counts as empty.
	/// </summary>
	public virtual MoveAllowResult IsAllowedToMove(int positionX, int positionY) {
		MoveAllowResult res = MoveAllowResult.NOT_ALLOWED;
		//Eval positions - Block by default
		//Eval inbounds
		if(TileMap.IsIndexInbound(positionX, positionY)) {
			if(TileMap.tileMap[positionX, positionY] == null) {
				res = MoveAllowResult.ALLOWED;
			}
		}
		
		
		return res;
	}
	
	public virtual MoveAllowResult CanMove(MoveDirection direction) {
		//Translate the desired direction
		//Predict new position
		int testX = tileX;
		int testY = tileY;
		switch(direction) {
		case MoveDirection.UP: testY += 1; break;
		case MoveDirection.DOWN: testY -= 1; break;
		case MoveDirection.LEFT: testX -= 1; break;
		case MoveDirection.RIGHT: testX += 1; break;
		}
		
		return IsAllowedToMove(testX, testY);
	}
	
	public virtual void Move(MoveDirection direction, float moveVelocity) {
		//Translate move operation
		if(!isMoving && CanMove(direction) != MoveAllowResult.NOT_ALLOWED) {
			isMoving = true;
			currentMoveDirection = direction;
			currentMoveVelocity = moveVelocity;
			currentMoveDelta = 0.0f;
		}
	}
	
	public void Move(MoveDirection direction) {
		Move(direction, moveVelocity);
	}
}
