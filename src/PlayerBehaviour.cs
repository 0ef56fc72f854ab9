/*
 * Turns mouse drags into a queue of orthogonally adjacent grid steps for the player's tile object,
 * and separately lets the player drag a bomb onto an empty tile. Each frame, Update runs the bomb
 * drag and refreshes the move highlight around the path's end. It then grows or truncates the
 * queue from the cursor's grid cell and, whenever the tile object is idle, takes the first queued
 * step. Each step added to the queue gets a footprint object stored in footprintMap at its
 * destination cell, and each removal destroys that footprint. Start must run before Update,
 * because it creates the queue, the footprint grid and the highlight references.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent (typeof(PlayerTileObject))]
public class PlayerBehaviour : MonoBehaviour
{
	private PlayerTileObject tileObject;
	private bool isCreatingMovementPath = false;
	private bool isDraggingBomb = false;
	/// <summary>
	/// Planned steps in grid coordinates; the first is adjacent to the player's tile and each later
	/// one is adjacent to the step before it.
	/// </summary>
	private LinkedList<Vector2> movementQueue;
	/// <summary>
	/// Sized to the tile map in Start and indexed by the destination cell of each queued step, so
	/// removing a step can find its footprint.
	/// </summary>
	private GameObject[,] footprintMap;
	/// <summary>
	/// When true, placing a bomb does not call LevelManager.UseBomb, so a bomb is placed without
	/// consuming one.
	/// </summary>
	public bool BombTutorial = false;
	private	MoveHighlightManager moveHighlight;
	private	BombHighlightManager bombHighlight;
	private AudioSource bombExplosionSound;

	#region Singleton
	/// <summary>
	/// Assigned in Start and OnEnable, and cleared to null in OnDisable.
	/// </summary>
	public static PlayerBehaviour Instance {get; private set;}
	#endregion

	public void StartPotionEffect ()
	{
		tileObject.GainSuperPowers ();
	}
	
	private void Start ()
	{
		Instance = this;
		bombExplosionSound = transform.Find ("Sound/BombExploding").audio;
		movementQueue = new LinkedList<Vector2>();
		tileObject = GetComponent<PlayerTileObject>();
		footprintMap = new GameObject[tileObject.TileMap.Width, tileObject.TileMap.Height];
		moveHighlight = transform.root.FindChild ("MoveHighlight").GetComponent<MoveHighlightManager>();
		bombHighlight = transform.root.FindChild ("BombHighlight").GetComponent<BombHighlightManager>();
	}

	void OnEnable ()
	{
		Instance = this;
	}

	void OnDisable ()
	{
		Instance = null;
	}

	/// <summary>
	/// Also cancels path drawing; UpdateBombDrag then follows the cursor until the left button is
	/// released.
	/// </summary>
	public void StartBombDrag ()
	{
		isDraggingBomb = true;
		isCreatingMovementPath = false;
	}

	private void UpdateBombDrag ()
	{
		if (isDraggingBomb) {
			bombHighlight.SetDragActive (true);
			TileMap tileMap = tileObject.TileMap;
			Vector3 bombPosition = Vector3.zero;
			if (Camera.main != null) {
				bombPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			}
			Vector2 gridPosition = tileMap.TranslatePositionToIndex (bombPosition);
			// Adding 0.5 before the int cast rounds non-negative values to the nearest cell, e.g.
			// 2.6 gives 3 and 2.4 gives 2; the cast truncates toward zero, so -0.7 becomes 0.
			int gridPositionX = (int) (gridPosition.x + 0.5f);
			int gridPositionY = (int) (gridPosition.y + 0.5f);
			Vector2 gridPositionVectorInt = new Vector2 (gridPositionX, gridPositionY);
			bool	isMouseInbound = tileMap.IsIndexInbound (gridPositionX, gridPositionY);
			// The bounds check comes first so the short-circuit keeps an out-of-range cursor from
			// indexing the tileMap array.
			bool	isOk = isMouseInbound && tileMap.tileMap [gridPositionX, gridPositionY] == null;
			if (isOk) {
				bombPosition = tileObject.TileMap.TranslateIndexToPosition (gridPositionVectorInt);
				bombHighlight.SetRightPosition (true);
			}
			else {
				bombHighlight.SetRightPosition (false);
			}
			// Keeps the highlight's own depth while moving it to the snapped cell or to the raw
			// cursor position.
			bombPosition.z = bombHighlight.transform.position.z;
			bombHighlight.transform.position = bombPosition;
			// Releasing the button ends the drag; a bomb is placed only if the release cell is in
			// bounds and empty.
			if (!Input.GetMouseButton(0)) {
				isDraggingBomb = false;
				if (isOk) {
					if (!BombTutorial) {
						LevelManager.GetInstance().UseBomb ();
					}
					BombTileObject bomb = (Instantiate (LevelManager.GetInstance ().InactiveBombPrefab) as GameObject).GetComponent<BombTileObject>();
					bomb.transform.parent = tileMap.transform;
					bomb.TileMap = tileMap;
					bomb.SetTilePosition (gridPositionX, gridPositionY);
					// Registering the bomb in the grid makes the cell count as occupied for later
					// placement and movement checks.
					tileMap.tileMap [gridPositionX, gridPositionY] = bomb;
					bomb.RefreshTransformPosition ();

					bomb.Activate ();
					bombExplosionSound.Play ();
				}
			}
		}
		else {
			bombHighlight.SetDragActive (false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// While paused nothing here runs, including bomb dragging, path editing and arrow keys.
		if (LevelManager.GetInstance().OnPauseStatus) {
			return;
		}
		UpdateBombDrag ();
		UpdateMoveHighlight ();
		bool isAboveGUI = GamePlayRegionBehaviour.Hover;
		// mouse check
		TileMap	tileMap = tileObject.TileMap;
		Vector3 mousePosition = Vector3.zero;
		if (Camera.mainCamera != null) {
			mousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		}
		Vector2 gridPosition = tileMap.TranslatePositionToIndex (mousePosition);
		int gridPositionX = (int) (gridPosition.x + 0.5f);
		int gridPositionY = (int) (gridPosition.y + 0.5f);
		Vector2 gridPositionVectorInt = new Vector2 (gridPositionX, gridPositionY);
		Vector2	lastQueuedPosition;
		// The path's current end: the last queued step, or the player's tile when the queue is
		// empty.
		if (movementQueue.Count > 0) {
			lastQueuedPosition = movementQueue.Last.Value;
		}
		else {
			lastQueuedPosition = new Vector2 (tileObject.tileX, tileObject.tileY);
		}
		int	dx = Mathf.Abs (gridPositionX - (int)lastQueuedPosition.x);
		int dy = Mathf.Abs (gridPositionY - (int)lastQueuedPosition.y);
		isAboveGUI = false;
		if (!isDraggingBomb && Input.GetMouseButton (0) && !isAboveGUI) {
			// Pressing on a cell already in the path cuts the path back to that cell; only
			// otherwise is a stop or a new drag considered.
			if (!TryToClearMovementAfterPosition (gridPositionVectorInt)) {
				bool	positionReached = false;
				if (movementQueue.Count > 0 && tileObject.IsMoving ()) {
					// Uses the unrounded cursor position, so pressing within 0.7 tiles of the
					// walking player discards the remaining path.
					if ((gridPosition - tileObject.GetTilePosition()).magnitude < 0.7f) {
						positionReached = true;
						ClearMovementPath ();
					}
				}
				// Drawing starts only if the press is within Manhattan distance 2 of the path end,
				// e.g. end (4,4) with cursor (5,5) gives 2 and starts, while (6,5) gives 3 and
				// does not.
				if (!isCreatingMovementPath && !positionReached && dx + dy < 3) {
					isCreatingMovementPath = true;
				}
			}
		}
		if (isCreatingMovementPath) {
			if (Input.GetMouseButtonUp(0)) {
				isCreatingMovementPath = false;
			}
			else if (!isAboveGUI && !TryToClearMovementAfterPosition (gridPositionVectorInt)) {
				// Dragging back onto the player's own tile discards the whole path.
				if (gridPositionX == tileObject.tileX && gridPositionY == tileObject.tileY) {
					ClearMovementPath ();
				}
				else {
					// pick an axis that is the most sensible, in order to not make diagonal movement
					if (movementQueue.Count > 0) {
						lastQueuedPosition = movementQueue.Last.Value;
					}
					else {
						lastQueuedPosition = new Vector2 (tileObject.tileX, tileObject.tileY);
					}
					dx = Mathf.Abs (gridPositionX - (int)lastQueuedPosition.x);
					dy = Mathf.Abs (gridPositionY - (int)lastQueuedPosition.y);
					// When the cursor is more than one step away, the target is replaced by a
					// single step along one axis. Example: end (2,2), cursor (5,3) gives dx 3, dy
					// 1, so X is preferred and the target becomes (3,2) if that cell is allowed,
					// else (2,3). On a tie X is not preferred, so the vertical step is tried
					// first. If neither step is allowed, the target stays far away and the
					// adjacency test below rejects it.
					if (dx + dy > 1) {
						int	signx = (int)Mathf.Sign (gridPositionX - lastQueuedPosition.x);
						int	signy = (int)Mathf.Sign (gridPositionY - lastQueuedPosition.y);
						bool prioritizeX = false;
						prioritizeX = dx > dy;
						if (dy > 0) {
							if (!prioritizeX || tileObject.IsAllowedToMove ((int)lastQueuedPosition.x + signx, (int)lastQueuedPosition.y) == TileObject.MoveAllowResult.NOT_ALLOWED) {
								if (tileObject.IsAllowedToMove ((int)lastQueuedPosition.x, (int)lastQueuedPosition.y + signy) != TileObject.MoveAllowResult.NOT_ALLOWED) {
									gridPositionX = (int)lastQueuedPosition.x;
									gridPositionY = (int)lastQueuedPosition.y + signy;
								}
							}
						}
						// Runs after the Y block, so when X is preferred and allowed it overwrites
						// any Y choice.
						if (dx > 0) {
							if (prioritizeX || tileObject.IsAllowedToMove ((int)lastQueuedPosition.x, (int)lastQueuedPosition.y + signy) == TileObject.MoveAllowResult.NOT_ALLOWED) {
								if (tileObject.IsAllowedToMove ((int)lastQueuedPosition.x + signx, (int)lastQueuedPosition.y) != TileObject.MoveAllowResult.NOT_ALLOWED) {
									gridPositionX = (int)lastQueuedPosition.x + signx;
									gridPositionY = (int)lastQueuedPosition.y;
								}
							}
						}
					}
					gridPositionVectorInt.x = gridPositionX;
					gridPositionVectorInt.y = gridPositionY;
					if (tileMap.IsIndexInbound (gridPositionX, gridPositionY)) {
						if (gridPositionX == tileObject.tileX && gridPositionY == tileObject.tileY) {
							ClearMovementPath ();
						}
						else if (!TryToClearMovementAfterPosition (gridPositionVectorInt)) {
							// Once the last step is ALLOWED_DEFINITE, the path cannot be extended
							// further.
							if (!IsLastMoveDefinite()) {
								dx = Mathf.Abs (gridPositionX - (int)lastQueuedPosition.x);
								dy = Mathf.Abs (gridPositionY - (int)lastQueuedPosition.y);
								// Requires exactly one step from the path end, which also rejects
								// far targets left over when neither axis step was allowed.
								if (dx + dy == 1 && tileObject.IsAllowedToMove (gridPositionX, gridPositionY) != TileObject.MoveAllowResult.NOT_ALLOWED) {
									movementQueue.AddLast (gridPositionVectorInt);
									GameObject footprint = CreateFootprint ((int)lastQueuedPosition.x, (int)lastQueuedPosition.y, gridPositionX, gridPositionY);
									footprintMap [gridPositionX, gridPositionY] = footprint;
									footprintMap [gridPositionX, gridPositionY].transform.parent = tileMap.transform;
								}
							}
						}
					}
				}
			}
		}
		// Steps are consumed unless the player is still drawing a path whose only step is a
		// definite move; that one step waits until the button is released.
		if (movementQueue.Count > 0 && (!isCreatingMovementPath || movementQueue.Count != 1 || !IsLastMoveDefinite())) {
			if (!tileObject.IsMoving ()) {
				Vector2	moveTarget = movementQueue.First.Value;
				TileObject.MoveDirection direction = TranslateMoveDirection (tileObject.tileX, tileObject.tileY, (int)moveTarget.x, (int)moveTarget.y);
				// If the next step is refused, the whole remaining path is discarded instead of
				// being retried.
				if (tileObject.CanMove (direction) != TileObject.MoveAllowResult.NOT_ALLOWED) {
					tileObject.Move (direction);
					Destroy (footprintMap [(int)moveTarget.x, (int)moveTarget.y]);
					footprintMap [(int)moveTarget.x, (int)moveTarget.y] = null;
					movementQueue.RemoveFirst ();
				}
				else {
					ClearMovementPath ();
				}
			}
		}
		// Arrow keys call Move directly each frame they are held, bypassing the queue; only one
		// direction applies per frame, in the order up, down, left, right.
		if (Input.GetKey (KeyCode.UpArrow)) {
			tileObject.Move (TileObject.MoveDirection.UP);
		}
		else if (Input.GetKey (KeyCode.DownArrow)) {
			tileObject.Move (TileObject.MoveDirection.DOWN);
		}
		else if (Input.GetKey (KeyCode.LeftArrow)) {
			tileObject.Move (TileObject.MoveDirection.LEFT);
		}
		else if (Input.GetKey (KeyCode.RightArrow)) {
			tileObject.Move (TileObject.MoveDirection.RIGHT);
		}
	}

	/// <summary>
	/// False for an empty queue; otherwise checks whether the last queued cell is an
	/// ALLOWED_DEFINITE move.
	/// </summary>
	private bool IsLastMoveDefinite ()
	{
		bool	lastMoveIsDefinite = false;
		if (movementQueue.Count > 0) {
			Vector2 lastMovement = movementQueue.Last.Value;
			lastMoveIsDefinite = tileObject.IsAllowedToMove ((int)lastMovement.x, (int)lastMovement.y) == TileObject.MoveAllowResult.ALLOWED_DEFINITE;
		}
		return lastMoveIsDefinite;
	}

	/// <summary>
	/// Matches cells by Vector2 equality. Example: queue A,B,C,D with position B removes C and D
	/// along with their footprints and returns true; position D or a cell not in the queue changes
	/// nothing and returns false.
	/// </summary>
	private bool TryToClearMovementAfterPosition (Vector2 position)
	{
		bool clearedSomething = false;
		LinkedListNode<Vector2> node = movementQueue.FindLast(position);
		if (node != null && node != movementQueue.Last) {
			clearedSomething = true;
			while (node.Next != null) {
				Destroy (footprintMap [(int)node.Next.Value.x, (int)node.Next.Value.y]);
				footprintMap [(int)node.Next.Value.x, (int)node.Next.Value.y] = null;
				movementQueue.Remove (node.Next);
			}
		}
		return clearedSomething;
	}

	/// <summary>
	/// Empties the queue from the front, destroying and nulling each step's footprint.
	/// </summary>
	public void ClearMovementPath ()
	{
		while (movementQueue.First != null) {
			Destroy (footprintMap[(int)movementQueue.First.Value.x, (int)movementQueue.First.Value.y]);
			footprintMap[(int)movementQueue.First.Value.x, (int)movementQueue.First.Value.y] = null;
			movementQueue.RemoveFirst();
		}
	}

	/// <summary>
	/// True only when no path is being drawn and either steps remain or the tile object is still
	/// moving.
	/// </summary>
	private bool IsMoving() {
		return !isCreatingMovementPath && (movementQueue.Count > 0 || tileObject.IsMoving());
	}

	/// <summary>
	/// Later checks override earlier ones, so a unit step maps to its single direction; a diagonal
	/// such as (2,2) to (3,3) yields UP, and an offset with no component of ±1 yields NONE. A dy of
	/// +1 maps to UP.
	/// </summary>
	private TileObject.MoveDirection	TranslateMoveDirection (int x, int y, int nx, int ny) {
		TileObject.MoveDirection direction = TileObject.MoveDirection.NONE;
		int	dx = nx - x;
		int dy = ny - y;
		if (dx == 1) {
			direction = TileObject.MoveDirection.RIGHT;
		}
		if (dx == -1) {
			direction = TileObject.MoveDirection.LEFT;
		}
		if (dy == -1) {
			direction = TileObject.MoveDirection.DOWN;
		}
		if (dy == 1) {
			direction = TileObject.MoveDirection.UP;
		}
		return direction;
	}

	/// <summary>
	/// Places the highlight at the path end, or at the player's tile when the queue is empty. The
	/// direction passed on is that of the last queued step, or the tile object's current direction
	/// while it moves with no queue.
	/// </summary>
	private void UpdateMoveHighlight() {
		TileObject.MoveDirection lastmovementDirection = TileObject.MoveDirection.NONE;
		int	targetX;
		int targetY;
		if (movementQueue.Count > 0) {
			targetX = (int)movementQueue.Last.Value.x;
			targetY = (int)movementQueue.Last.Value.y;
			int	previousX;
			int	previousY;
			if (movementQueue.Count > 1) {
				previousX = (int)movementQueue.Last.Previous.Value.x;
				previousY = (int)movementQueue.Last.Previous.Value.y;
			}
			else {
				previousX = tileObject.tileX;
				previousY = tileObject.tileY;
			}
			lastmovementDirection = TranslateMoveDirection (previousX, previousY, targetX, targetY);
		}
		else {
			if (tileObject.IsMoving()) {
				lastmovementDirection = tileObject.currentMoveDirection;
			}
			targetX = tileObject.tileX;
			targetY = tileObject.tileY;
		}
		int	downShow = 0;
		int upShow = 0;
		int leftShow = 0;
		int rightShow = 0;
		// While a bomb is being dragged, all four neighbor flags stay 0.
		if (!isDraggingBomb) {
			downShow = ShouldShowMoveHighlight (targetX, targetY + 1);
			upShow = ShouldShowMoveHighlight (targetX, targetY - 1);
			leftShow = ShouldShowMoveHighlight (targetX - 1, targetY);
			rightShow = ShouldShowMoveHighlight (targetX + 1, targetY);
		}
		Vector3 highlightPosition = tileObject.TileMap.TranslateIndexToPosition(new Vector2 (targetX, targetY));
		highlightPosition.z = moveHighlight.transform.position.z;
		moveHighlight.transform.position = highlightPosition;
		moveHighlight.UpdateHighlights (IsLastMoveDefinite(), lastmovementDirection, downShow, upShow, leftShow, rightShow);
	}

	/// <summary>
	/// Returns 0 when the cell is the player's tile, already in the path, or not allowed; it
	/// returns 1 for an allowed empty cell and 2 for an allowed cell holding a tile object.
	/// </summary>
	private int		ShouldShowMoveHighlight (int positionX, int positionY) {
		int	moveType = 0;
		Vector2	position = new Vector2 (positionX, positionY);
		// position must be valid
		if (tileObject.tileX != positionX || tileObject.tileY != positionY) {
			// position must not be a part of the movement yet
			LinkedListNode<Vector2> node = movementQueue.FindLast(position);
			if (node == null && tileObject.IsAllowedToMove (positionX, positionY) != TileObject.MoveAllowResult.NOT_ALLOWED) {
				if (tileObject.TileMap.tileMap [positionX, positionY] == null) {
					moveType = 1;
				}
				else {
					moveType = 2;
				}
			}
		}
		return moveType;
	}

	/// <summary>
	/// Placed at the midpoint between the two cells, e.g. a step from (2,3) to (3,3) uses index
	/// (2.5,3); a NONE direction falls through to the up footprint prefab.
	/// </summary>
	private GameObject	CreateFootprint(int fromX, int fromY, int toX, int toY) {
		GameObject	footprintPrefab;
		TileObject.MoveDirection	direction = TranslateMoveDirection (fromX, fromY, toX, toY);
		switch (direction) {
		case TileObject.MoveDirection.UP:
		default:
			footprintPrefab = LevelManager.GetInstance ().upFootprintPrefab;
			break;
		case TileObject.MoveDirection.DOWN:
			footprintPrefab = LevelManager.GetInstance ().downFootprintPrefab;
			break;
		case TileObject.MoveDirection.LEFT:
			footprintPrefab = LevelManager.GetInstance ().leftFootprintPrefab;
			break;
		case TileObject.MoveDirection.RIGHT:
			footprintPrefab = LevelManager.GetInstance ().rightFootprintPrefab;
			break;
		}
		Vector3	middlePosition = tileObject.TileMap.TranslateIndexToPosition(new Vector2((fromX + toX) * 0.5f, (fromY + toY) * 0.5f));
		// The footprint takes its depth from the prefab rather than from the tile map.
		middlePosition.z = footprintPrefab.transform.position.z;
		GameObject	footprint = Instantiate (footprintPrefab) as GameObject;
		footprint.transform.position = middlePosition;
		return footprint;
	}
}
