/*
 * Lazily created singleton that reports the current world and level from the save manager, each
 * increased by one; a stored world 0 is reported as 1.
 */
using DaldeVel.Manager;

public class GameManager
{
	protected static GameManager instance;

	private GameManager()
	{
		GameManager.instance = this;
	}

	public static GameManager GetInstance()
	{
		return (GameManager.instance != null) ? GameManager.instance : new GameManager();
	}

	public int GetSelectedWorld()
	{
		return DaldeVelLoadSaveManager.Singleton.GetCurrentWorld() + 1;
	}

	public int GetSelectedLevel()
	{
		return DaldeVelLoadSaveManager.Singleton.GetCurrentLevel() + 1;
	}
}
