/*
 * Static facade for the Mobage session, shop, leaderboard and cloud-save calls, plus helpers that
 * pack a save string into keyed slots. State lives in static fields shared by every caller, and
 * MobageManager.Awake sets Manager and clears HasLoginRequest. Several calls settle at once
 * through one callback: executeLogin fails with a new Error, IsGuestUser calls fail,
 * GetGeneralLeaderboard fails with "Offline", and StartSession and IsSessionValid report success.
 * The other session, shop and save methods return without invoking callbacks. SplitData and
 * GetKeys build parallel lists that GenerateHashtableFromList zips into a table, and JoinData
 * reads it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Mobage;
using System.Text;
using GALBENO;

using UnityEngine;

namespace GALBENO
{
	public class Moba
	{	
        /// <summary>
        /// SplitData appends this as the last value, and it lines up with the "Version" key.
        /// </summary>
        private const int SAVE_VERSION = 2;
        
		public static event Action BalanceTextureChanged;
		static private string Version;
		static private string ConsumerKey;
		static private string ConsumerSecret;
		static private bool hasLoginRequest;
		static private MobageManager manager;
		static private Action logoutEvent;
		static private string AppID 			= null;
		static private string balanceTexturePath;
		static private bool isShowingMobage;
		static public bool userLogged;
		static private bool loginLocker;
		static private bool showBalance;
		static private bool isBalanceActive;

		static public string Prefix{
			get
			{
				string prefix;
				prefix = "";
				return prefix;
			}
		}

		static public bool HasLoginRequest{
			get
			{
				return hasLoginRequest;
			}
			set
			{
				hasLoginRequest = value;
			}
		}

		static public bool ShowBalance
		{
			get
			{
				return showBalance;
			}
		}

		static public bool IsBalanceActive
		{
			get
			{
				return isBalanceActive;
			}
		}

		static public MobageManager Manager
		{
			get
			{
				return manager;
			}
			set
			{
				manager = value;
			}
		}

		static public Action LogoutEvent
		{
			get
			{
				return logoutEvent;
			}
			set
			{
				logoutEvent = value;
			}
		}

		static public bool IsShowingMobage
		{
			get
			{
				return isShowingMobage;
			}
			set
			{
				isShowingMobage = value;
			}
		}

		static public string BalanceTexturePath
		{
			get
			{
				return balanceTexturePath;
			}
		}

		#region INITIALIZATION
        public static void Initialize(ServerEnvironment serverEnvironment, string appID, string version, string consumerKey, string consumerSecret)
		{
		}
		#endregion

		#region SESSION
		public static void executeLogin(Action loginSuccess=null, Action<Error> fail=null, Action cancelled=null)
		{
			if(fail != null)
			{
				// fail is optional here and is the only callback ever invoked, so callers always
				// see a failed login.
				fail(new Error());
			}
		}

		public static void logout()
		{
		}
		#endregion



		#region MobageMethods
		public static void openDashboard()
		{
		}

		public static void ShopGetItemData(string id, Action<Mobage.ItemData> succeeded, Action failed)
		{
			Debug.Log("Moba Get Item "+id);
		}

		public static void SetPlayerHighscore(int highscore, Action<Score, GameLeaderboard> success=null, Action<string> fail = null)
		{
		}

		public static void GetLeaderboardScore(GameLeaderboard leaderboard, Action<Score, GameLeaderboard> success = null, Action<string> fail = null)
		{

		}

		public static void GetUserInfo(string id, Action<User> success, Action fail)
		{

		}

		public static void IsGuestUser(Action isRegistred, Action isGuest, Action fail)
		{
			// fail is invoked without a null check, so it must be non-null; isRegistred and
			// isGuest are never called.
			fail();
		}
        



		#endregion

		#region BALANCE BANK
		public static void ShowBalancingBank(RelativeXPosition relativeX = RelativeXPosition.Right, RelativeYPosition relativeY = RelativeYPosition.Bottom, int gapX = 160, int gapY = 5)
		{
			isBalanceActive = true;
		}

		public static void HideBalanceBank()
		{
			isBalanceActive = false;

			showBalance = false;
		}

		public static void RefreshBalancingButton()
		{

		}
		#endregion
		

		#region BUY

		public static void BuyItem(ItemData itemData, Action success, Action<string> fail, bool loading = true)
		{
			
		}

		public static void CloseTransaction(Transaction transaction, int count = 0)
		{

		}

        #endregion
		
		#region LEADERBOARD
		public static void GetGeneralLeaderboard(Score score, GameLeaderboard leaderboard, Action<Score, List<Score>> success, Action<string> fail)
		{
			fail("Offline");
		}

		private static void FormatLeaderBoard(Score currentScore, List<Score> friendsScore, Action<Score, List<Score>> success)
		{

		}
		#endregion
		
		#region CLOUD SAVE

		public static void StartSession(Action success = null, Action<Error> fail = null)
		{
			if(success != null)
			{
				success ();
			}
		}
		
		public static void IsSessionValid(Action sessionValid, Action sessionOtherDevice, Action<Error> sessionInvalid)
		{
			// sessionValid must be non-null; it is called every time and the other two callbacks
			// never are.
			sessionValid();
		}

		public static void CheckHasDataServer(Action<Hashtable> hasData, System.Action noData, Action<Error> fail)
		{
			
		}

		public static void LoadData(Action<Hashtable> success, Action<Error> fail)
		{

		}
		
		public static void SaveData(Hashtable data, Action success, Action<Error> fail)
		{

		}
		#endregion

		#region USER

		public static void CheckIsUserLogged(Action success, Action fail)
		{

		}

		public static void UpgradeAccount(Action success = null, Action fail=null, Action cancel=null)
		{
		}
        #endregion
		
		#region UTIL
		/// <summary>
		/// Returns 21 keys, "0" through "19" and then "Version", lining up index by index with the
		/// 21 values from SplitData.
		/// </summary>
		public static List<string> GetKeys()
		{
			List<string> keys = new List<string>();
			
			for(int i = 0; i < 20; i++)
			{
				keys.Add(i.ToString());
			}

			keys.Add("Version");

			return keys;
		}
		
		public static List<string> SplitData(string data)
		{
			// Chunk size is at least 1000 and grows to length/20, rounded up, past 20000
			// characters, so there are never more than 20 chunks. For example, 2500 characters
			// give 1000, 1000 and 500, and 30000 give 20 chunks of 1500. data must not be null.
			List<string> values = Split(data, Math.Max(1000, (data.Length + 19) / 20));
			
			// Pads to exactly 20 slots with single-space entries. An empty string yields 20 such
			// entries, followed by the version, for 21 values in all.
			for( int i = 0; i < 20; i++)
			{
				if( i < values.Count)
				{
					if( string.IsNullOrEmpty(values[i]) == true)
					{
						values[i] = " ";
					}
				}
				else
				{
					values.Add(" ");
				}
			}

			values.Add(SAVE_VERSION.ToString());
			
			return values;
		}
		
		public static string JoinData( Hashtable data)
		{
			StringBuilder dataTotal = new StringBuilder();
			
			for( int i = 0; i < 20; i++)
			{

				// Reads slots "0" to "19" in order and skips absent ones, without reading
				// "Version". Each value present is appended through ToString, so a null value
				// would throw.
				if(data.Contains(i.ToString()))
				{
					dataTotal.Append( data[i.ToString()].ToString());
				}
			}
			
			return dataTotal.ToString();
		}
		
		public static Hashtable GenerateHashtableFromList( List<string> keys, List<string> values)
		{
			Hashtable hs = new Hashtable();
			
			for(int i = 0; i < keys.Count; i++)
			{
				// values must be at least as long as keys. Extra values are ignored, and a
				// repeated key keeps the later value.
				hs[keys[i]] = values[i];
			}
			
			return hs;
		}
		
		private static List<string> Split(string str, int chunkSize)
		{
			List<string> list = new List<string>();
			for (int i = 0; i < str.Length; i += chunkSize)
				list.Add(str.Substring(i, Math.Min(chunkSize, str.Length - i)));
			return list;
		}
		#endregion

        #region Handlers
        public static void CommunityErrorHandler(Mobage.Error error)
        {
        }

        public static void LeaderboardErrorHandler(Mobage.Error error)
        {
        }

        public static void StoreErrorHandler(Mobage.Error error)
        {
        }

        #endregion

		static public void reportEvent(string json)
		{
				
		}
	}
}
