/*
 * Empty classes in the Mobage namespace that serve as parameter and callback types for Moba and
 * MobageManager.
 */
using UnityEngine;

namespace Mobage
{
	public class ServerEnvironment
	{
		
	}

	public class Error
	{
		
	}

	public class ItemData
	{
		
	}

	public class Score
	{
		
	}
	
	public class GameLeaderboard
	{
		
	}	

	public class User
	{
		
	}

	public class Transaction
	{
		
	}
}
