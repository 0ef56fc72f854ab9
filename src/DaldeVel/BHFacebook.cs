/*
 * Wraps the Prime31 Facebook plugin behind one lazily created instance. That instance remembers
 * the app id given to Initialize and forwards login, reauthorization, dialogs, graph requests and
 * permission checks to Facebook.instance. Most methods switch Prime31 JSON to its simple mode
 * before touching the plugin. Dialog results come back through handlers stored on the shared
 * plugin instance, so the latest dialog call decides who is notified. The invite flow chains a
 * friends graph request, a random pick of friend ids and an apprequests dialog whose returned URL
 * decides the outcome.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Prime31;

namespace DaldeVel {
	public class BHFacebook
	{	
		static BHFacebook singleton;
		/// <summary>
		/// Set only by Initialize, and sent as app_id by InviteSpecificFriends, so invites carry an
		/// empty id until Initialize has run.
		/// </summary>
		public string appId = string.Empty;

		public BHFacebook ()
		{
			
		}


		public static BHFacebook Singleton
		{
			get
			{
				if (singleton == null)
				{
					singleton = new BHFacebook();
				}
				return singleton;
			}
		}

	#region Setup and Session

		public void Initialize (string appId)
		{
			Prime31.Json.useSimpleJson = true;
			this.appId = appId;
		}


		/// <summary>
		/// Only a non-null access token is tested. Its expiry and permissions are not looked at.
		/// </summary>
		public bool isSessionValid ()
		{
			Prime31.Json.useSimpleJson = true;
			return Facebook.instance.accessToken != null;
		}


		public string getAccessToken ()
		{
			Prime31.Json.useSimpleJson = true;
			return Facebook.instance.accessToken;
		}

	#endregion


	#region Login

		/// <summary>
		/// Logs in with an empty permission array. The plugin reports the result through the two
		/// callbacks.
		/// </summary>
		public void login (Action loginSucceededEvent, Action<string> loginFailedEvent)
		{
			Prime31.Json.useSimpleJson = true;
			this.loginAux(new string[0], loginSucceededEvent, loginFailedEvent);
		}


		public void loginWithRequestedPermissions (string[] permissions, Action loginSucceededEvent, Action<string> loginFailedEvent)
		{
			Prime31.Json.useSimpleJson = true;
			this.loginAux(permissions, loginSucceededEvent, loginFailedEvent);
		}


		public void loginWithRequestedPermissions (string[] permissions, string urlSchemeSuffix, Action loginSucceededEvent, Action<string> loginFailedEvent)
		{
			Prime31.Json.useSimpleJson = true;
			this.loginAux(permissions, loginSucceededEvent, loginFailedEvent);
		}


		public void logout ()
		{
			Facebook.instance.logout();
		}

	#endregion


		#region Dialog

		/// <summary>
		/// Registers the handlers, then opens the feed dialog with the five values as options.
		/// Unlike showDialog, it does not test the session first.
		/// </summary>
		public void showPostMessageDialog (string link, string name, string id, string description, string picture, Action<string> dialogCompleteEvent, Action<string> dialogFailedEvent)
		{
			Prime31.Json.useSimpleJson = true;
			
			this.dialogAux(dialogCompleteEvent, dialogFailedEvent);
			
			var options = new Dictionary<string, string>() {
				{ "link", link },
				{ "name", name },
				{ "app_id", id},
				{ "description", description},
				{ "picture", picture}
			};
			Facebook.instance.showDialog("feed", options);
		}
		
		
		/// <summary>
		/// Without an access token, the failure handler is called at once with "No active session"
		/// and no dialog opens.
		/// </summary>
		public void showDialog (string dialogType, Dictionary<string, string> options, Action<string> dialogCompleteEvent, Action<string> dialogFailedEvent)
		{
			Prime31.Json.useSimpleJson = true;
			if( isSessionValid() )
			{
				this.dialogAux(dialogCompleteEvent, dialogFailedEvent);
				Facebook.instance.showDialog(dialogType, options);
			}
			else
			{
				dialogFailedEvent("No active session");
			}
		}

		public void LikeFacebookPage (string nameTag, Action<string> success, Action<string> failed)
		{
			Prime31.Json.useSimpleJson = true;
		}

		public void CheckLike (string likeTag, Action<string> success, Action<string> failed)
		{
			Prime31.Json.useSimpleJson = true;
		}


		public void AnalyticsFacebook (Action<bool> flurryUserGetGender, Action<string, Dictionary<string, string>, bool> flurryUserLogEvent, Action<string, string> playtomicCustomMetric)
		{
			Prime31.Json.useSimpleJson = true;
		}


		public void getScore (string userId, Action<string,object> onComplete)
		{
			Prime31.Json.useSimpleJson = true;
		}

		public void postScore (string userId, int score, Action<bool> completionHandler)
		{
			Prime31.Json.useSimpleJson = true;
		}
		
		public void SendScore (int score, Action success, Action failure = null)
		{
			Prime31.Json.useSimpleJson = true;
		}
		
		public void GetLeaderboard (Action<object> success, Action<string> failure = null)
		{
			Prime31.Json.useSimpleJson = true;
		}


		void getGenderToAnalytics (Action<bool> flurryUserGetGender)
		{
			Prime31.Json.useSimpleJson = true;
		}

		void getLikesToAnalytics (Action<string, Dictionary<string, string>, bool> flurryUserLogEvent, Action<string, string> playtomicCustomMetric)
		{
			Prime31.Json.useSimpleJson = true;
		}


		void getAboutMe (Action<string,object> completionHandler)
		{
			Prime31.Json.useSimpleJson = true;
		}
		

			
		void getLikes (Action<string,object> completionHandler)
		{
			Prime31.Json.useSimpleJson = true;
		}

	#endregion


	#region Shared Code

		void loginAux (string[] permissions, Action loginSucceededEvent, Action<string> loginFailedEvent)
		{
			Prime31.Json.useSimpleJson = true;
			Facebook.instance.login(permissions, loginSucceededEvent, loginFailedEvent);
		}


		/// <summary>
		/// Overwrites the plugin-wide handlers. A dialog still open from an earlier call will
		/// therefore report to the handlers passed in the most recent call.
		/// </summary>
		void dialogAux (Action<string> dialogCompletedEvent, Action<string> dialogFailedEvent)
		{
			Prime31.Json.useSimpleJson = true;
			Facebook.instance.dialogCompletedWithUrlEvent = dialogCompletedEvent;
			Facebook.instance.dialogFailedEvent = dialogFailedEvent;
		}


		public void ReauthorizeReadApp(string[] permissions, Action success, Action<string> fail)
		{
			Prime31.Json.useSimpleJson = true;
			UnityEngine.Debug.Log ("Authorize App");
			Facebook.instance.reauthorize(permissions, success, fail);
		}

		/// <summary>
		/// Both reauthorize methods below forward the same arguments to the plugin's reauthorize
		/// call.
		/// </summary>
		public void ReauthorizePublishApp(string[] permissions, Action success, Action<string> fail)
		{
			Prime31.Json.useSimpleJson = true;
			Facebook.instance.reauthorize(permissions, success, fail);
		}

		public void ReopenSessionWithActivePermission(string[] permissions, Action success, Action<string> fail)
		{
			Prime31.Json.useSimpleJson = true;
			Facebook.instance.reauthorize(permissions, success, fail);
		}


	#endregion



		/// <summary>
		/// Requests me/friends and builds one offline avatar with score -1 for each entry in the
		/// reply's "data" list. Success receives a fresh copy of the list, so callers may change it
		/// freely. On error, only fail runs, with the plugin's error text.
		/// </summary>
		public static void GetListFriends(Action<List<DaldeVelAvatar>> success, Action<string> fail)
		{
			Json.useSimpleJson = true;
			UnityEngine.Debug.Log ("Get Friends");
			Facebook.instance.graphRequest ("me/friends", delegate(string e, object o) {
				UnityEngine.Debug.Log("Social 2 ");
				if (e == null) {
					UnityEngine.Debug.Log ("Social 3 ");
					var ht = o as Dictionary<string, object>;	
					var data = ht ["data"] as List<object>;
					var list = new List<DaldeVelAvatar>();
					// Every entry must be a Dictionary<string, object>; any other entry makes the
					// cast throw InvalidCastException.
					foreach(Dictionary<string, object> friend in data){
						var avatar = new DaldeVelAvatar();
						avatar.Name = friend.GetElement<string>("name");
						avatar.Id = friend.GetElement<string>("id");
						avatar.IsOnline = false;
						var score = (int)-1;
						avatar.Score = score;
						list.Add(avatar);
					}
					
					if(success!=null)success(new List<DaldeVelAvatar>(list));
				}else{
					UnityEngine.Debug.Log ("Social 4 " + e);
					if(fail!=null)fail(e);
				}
			});
		}

		/// <summary>
		/// Picks a random target size, invites up to that many randomly chosen friends through an
		/// apprequests dialog, and reports the target size on success.
		/// </summary>
		public static void InviteSpecificFriends(Action<int> success, Action<string> fail)
		{
			Json.useSimpleJson = true;
			var bucket = new int[]{5,10,15,25,50};
			// Random.Range with int bounds excludes the upper bound, so the index is 0 to 4.
			// Math.Min keeps it inside the array in any case.
			var bucketIndex = UnityEngine.Random.Range(0,bucket.Length);
			bucketIndex = Math.Min(bucketIndex, bucket.Length - 1);
			var currentBucket = bucket[bucketIndex];
			GetListFriends(friends=>{
				var builder = new StringBuilder();
				int numInvited = 0;
				bool first = true;
				// Picks friends at random and removes each pick so no id repeats. It stops when
				// the bucket is full or no friends remain. Example: a bucket of 10 with friends a,
				// b, c yields all three ids in random order, such as "b,a,c".
				while(friends.Count>0 && numInvited < currentBucket)
				{
					if(!first)builder.Append(",");
					int randomIndex = UnityEngine.Random.Range(0,friends.Count);
					builder.Append(friends[randomIndex].Id);
					friends.RemoveAt(randomIndex);
					first = false;
					numInvited ++;
				}
				var options = new Dictionary<string, string> () {
					{"app_id", Singleton.appId},
					{"message", "facebook.invite.message".Localize()},
					{"title", "facebook.invite.title".Localize()},
					{"to", builder.ToString()}
				};
				// The completion URL counts as a sent request when it holds at least one '&'. A
				// URL without any '&' goes to fail. Success reports the bucket size, not the
				// number of ids actually sent.
				Singleton.showDialog("apprequests",options,message=>{
					var splited = message;
					int splitCount = 0;
						for(int i=0;i< splited.Length;i++){
							var c = splited[i];
						if(c=='&')
							splitCount++;
						}
					if(splitCount>0)
					{
						UnityEngine.Debug.Log("Success Invite "+splitCount);
						if(success!=null)success(currentBucket);
					}else{
						UnityEngine.Debug.Log("Fail Invite "+currentBucket);
						if(fail!=null)fail(message);
					}
				},
				message=>{
						UnityEngine.Debug.Log("Fail Invite "+currentBucket + " " + message);
						if(fail!=null)fail(message);
				});
			},message=>{
				UnityEngine.Debug.Log("Invite fail "+message);
				if(fail!=null)
					fail(message);
			});
		}

		public void GetUserPicture (Action<string> success, Action<string> failure)
		{
			Json.useSimpleJson = true;
			this.GetPicture("me",success,failure);
		}
		/// <summary>
		/// Requests id/picture with redirect=false and passes success the value GetElement returns
		/// for the path "data.url". On a graph error, failure gets the error text.
		/// </summary>
		public void GetPicture (string id, Action<string> success, Action<string> failure)
		{
			Json.useSimpleJson = true;
			Facebook.instance.graphRequest (id + "/picture?redirect=false", delegate(string e, object o) {
				if (e == null) success((o as Dictionary<string, object>).GetElement<string>("data.url"));
				else failure(e);
			});
		}

		public List<object> GetFacebookPermissions()
		{
			Json.useSimpleJson = true;
			return Facebook.instance.getSessionPermissions();
		}
		
		/// <summary>
		/// GetFacebookPermissions runs once, when the method group is formed. Each required name
		/// must then appear in that list, compared by object equality, which is value equality for
		/// strings. An empty array returns true.
		/// </summary>
		public bool HasPermissions(string[] requiredPermissions)
		{
			Json.useSimpleJson = true;
			return Array.TrueForAll(requiredPermissions, GetFacebookPermissions().Contains);
		}


	}


}
