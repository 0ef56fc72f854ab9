/*
 * Bomb tile on the tile map. Activate arms a bomb, and once explosionTime seconds of Update pass
 * it hits its own tile and the eight around it. Rocks, keys, locks and super potions hit are
 * destroyed and cleared from TileMap, inactive bombs hit are activated so explosions chain, and a
 * player hit loses its key color. The object destroys itself once its first grandchild's sprite
 * animation stops playing.
 */
using UnityEngine;

public class BombTileObject : TileObject {
	
	protected float deltaTime = 0f;
	protected float explosionTime = 0.6f;
	protected bool isExploding = false;
	protected UISprite center;
	
	protected override void Start() {
		base.Start();
	}
	
	public bool IsExploding(){
		return isExploding;
	}
	
	public void Activate() {
		UISprite[] children = this.gameObject.GetComponentsInChildren<UISprite>();
		foreach(UISprite child in children) {
			if(child.transform.parent.gameObject.name.Equals("Center")) {
				center = child;
			} else {
				// Sprites other than the center are pushed back to depth -40.
				child.depth = -40;
			}
		}
		tileType = TileType.ACTIVE_BOMB;
		if(!isExploding) {
			isExploding = true;
		}
	}
	
	protected void OnExplosionComplete(UISprite sprite) {
		GameObject.Destroy(this.gameObject); //destroy own instance
	}
	
	protected override void Update() {
		if(!this.transform.GetChild(0).GetChild(0).GetComponent<UISpriteAnimation>().isPlaying) {
			GameObject.Destroy(this.gameObject); //destroy own instance
		}
		
		if(center != null) {
			// Depth follows the tile's height, so lower tiles draw on top: y = 2 gives depth 0,
			// and y = -4 gives depth 30.
			center.depth = (int)(-5f*(center.transform.parent.parent.localPosition.y))+10;
		}
		if(isExploding) {
			deltaTime = deltaTime + Time.deltaTime;
			if(deltaTime >= explosionTime) {
				Explode();
				// Clearing the flag makes the explosion run only once.
				isExploding = false;
			}
		}
		
		base.Update();
	}
	
	protected void Explode() {
		int pX;
		int pY;
		// i and j each run from -1 to 1, covering the bomb's tile and its eight neighbours.
		for(int i = -1; i <= 1; i++) {
			for(int j = -1; j <= 1; j++) {
				pX = tileX + i;
				pY = tileY + j;
				ExplodeLocation(pX, pY);
			}
		}
	}
	
	protected void ExplodeLocation(int x, int y) {
		if(TileMap.IsIndexInbound(x, y)) {
			TileObject tile = TileMap.tileMap[x, y];
			if(tile != null) {
				bool destroy = false;
				switch(tile.tileType) {
					case TileType.SUPER_POTION:
					case TileType.ROCK:
					case TileType.KEY:
					case TileType.LOCK:
						destroy = true;
						break;
					case TileType.INACTIVE_BOMB:
						BombTileObject boom = (BombTileObject)tile;
						boom.Activate();
						break;
					case TileType.PLAYER:
						PlayerTileObject player = (PlayerTileObject)tile;
						player.ChangeColor(TileObject.KeyLockColor.NONE);
					break;
				}
				if(destroy) {
					tile.DestroySelf();
					TileMap.tileMap[x, y] = (TileObject)null;
				}
			}
		}
	}
}
