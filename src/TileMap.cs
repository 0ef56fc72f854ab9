/*
 * Builds a Width by Height grid from the TileObject children and counts candy tiles. It also
 * converts between grid indices and world positions, one world unit per tile, offset by this
 * object's position.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class TileMap : MonoBehaviour {
	
	public int Width { get; set; }
	public int Height { get; set; }
	public TileObject[,] tileMap { get; private set; }

	private int totalCandyAmount = 0;
	
	/// <summary>
	/// Width and Height must be set first, since the grid is sized from them; out-of-range tiles
	/// are logged and skipped, and a tile on a used cell is logged and then overwrites that cell.
	/// </summary>
	public void PrepareTiles() {
		//Create a void tile map
		tileMap = new TileObject[Width, Height];
		
		//Find unlinked tile objects
		foreach(TileObject tileObj in GetComponentsInChildren<TileObject>()) {
			//Counts Candy
			if(tileObj.tileType == TileObject.TileType.CANDY) {
				// Counted before the bounds check, so a candy outside the grid still adds to the
				// total.
				totalCandyAmount++;
			}

			//Link
			int tileX = tileObj.tileX;
			int tileY = tileObj.tileY;
			
			//Verify bounds
			if(!IsIndexInbound(tileX, tileY)) {
				Debug.LogError("TileObject out of parent's bound [" + tileX + "," + tileY + "]  " + tileObj.tileType);
				continue;
			}
			if(tileMap[tileX, tileY] != null)
				Debug.LogError("TileObject position is already used [" + tileX + "," + tileY + "]");
			
			//Refresh position
			tileObj.RefreshTransformPosition();
			
			//The player is not stored in the map
			if ( tileObj.tileType != TileObject.TileType.PLAYER )
			{
				tileMap[tileX, tileY] = tileObj;
			}
		}
	}
	
	public bool IsIndexInbound(int x, int y) {
		return x >= 0 && x < Width && y >= 0 && y < Height;
	}
	
	/// <summary>
	/// With the map at (10, 5), index (2, 3) maps to (12, 8).
	/// </summary>
	public Vector2 TranslateIndexToPosition(Vector2 index) {
		return (Vector2) transform.position + index;
	}

	public Vector2 TranslatePositionToIndex(Vector3 pos) {
		return pos - transform.position;
	}

	public int GetTotalCandyAmount() {
		return totalCandyAmount;
	}
}
