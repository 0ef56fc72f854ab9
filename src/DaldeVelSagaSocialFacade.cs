/*
 * Wraps the Facebook plugin calls for a level-based saga game: login and permission requests,
 * Graph reads of the app's score list, friend lists and profile data, and posts of scores, Open
 * Graph actions, achievements and notifications. Every method is static and shares state through
 * the BHFacebook, Facebook, DaldeVelSagaManager and DaldeVelConstantsManager singletons, and
 * nearly every one sets the global Json.useSimpleJson flag before calling the plugin. A player's
 * progress is stored online as one integer score, and ConvertWorldLevelToScore and
 * ConvertScoreToWorldLevel map it to and from a world and level using the level tables in the
 * "levels" constants. Many results are not invoked inside the request callback but queued on
 * DaldeVelSagaManager.Singleton.Callbacks. Methods guarded by a session, login or permission check
 * return without calling either callback when the check fails.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DaldeVel.Manager;
using DaldeVel;
using Prime31;
using MOBA.JSONParser;

/// <summary>
/// Static facade; holds no per-instance state, only the two permission arrays shared by the login
/// and permission checks.
/// </summary>
public class DaldeVelSagaSocialFacade {
	/// <summary>
	/// Read permissions requested at login and tested by HasReadPermissions; the array is public
	/// and mutable, so changing it changes both uses.
	/// </summary>
	public static string[] READ_PERMISSIONS = {"user_games_activity", "friends_games_activity"};
	public static string[] WRITE_PERMISSIONS = {"publish_actions"};
	
	public static bool SessionValid() {
		Json.useSimpleJson = true;
		return BHFacebook.Singleton.isSessionValid ();
	}
	
	/// <summary>
	/// Unlike AuthorizeApp, the success and failure callbacks here are invoked directly from the
	/// plugin callback rather than queued on the manager's Callbacks list.
	/// </summary>
	public static void Login(Action success = null, Action<string> fail = null) {
		Json.useSimpleJson = true;
		BHFacebook.Singleton.loginWithRequestedPermissions(READ_PERMISSIONS, () => {
			if(success != null) {
				success ();
			}
		}, (message) => {
			if(fail != null) {
				fail (message);
			}
		});
	}

	/// <summary>
	/// Requests publish permission and defers either outcome by adding it to the manager's
	/// Callbacks list, so the caller's delegate runs whenever that list is processed, not inside
	/// the plugin callback.
	/// </summary>
	public static void AuthorizeApp(Action success = null, Action<string> fail = null) {
		Json.useSimpleJson = true;
		BHFacebook.Singleton.ReauthorizePublishApp (WRITE_PERMISSIONS, () => {
			DaldeVelSagaManager.Singleton.Callbacks.Add(() => {
				if(success != null) {
					success ();
				}
			});
		}, (message) => {
			DaldeVelSagaManager.Singleton.Callbacks.Add(() => {
				if(fail != null) {
					fail (message);
				}
			});
		});
	}

	/// <summary>
	/// Same check as SessionValid.
	/// </summary>
	public static bool CheckSessionValid() {
		Json.useSimpleJson = true;
		return BHFacebook.Singleton.isSessionValid ();
	}
	
	/// <summary>
	/// Builds one avatar list per world, sized from the "worlds" array in the levels constants, and
	/// sorts each entry of the app's score list into the list at avatar.World, which is read after
	/// Score is set. If HasReadPermissions is false neither callback runs.
	/// </summary>
	public static void GetWorldFriends(Action<List<List<DaldeVelAvatar>>> success, Action<string> fail) {
		if(HasReadPermissions()) {
			Json.useSimpleJson = true;
			Facebook.instance.graphRequest(BHFacebook.Singleton.appId + "/scores?fields=score,user", (e, o) => {
			if(e == null) {
				List<List<DaldeVelAvatar>> avatars = new List<List<DaldeVelAvatar>>();
				for(int i = 0;i < DaldeVelConstantsManager.Singleton.GetElement<ArrayList>("levels", "worlds").Count;i++) {
					avatars.Add(new List<DaldeVelAvatar>());
				}				
				// The Graph result is re-serialized and parsed into a Hashtable so that dotted
				// paths such as "user.name" can be read with GetElement.
				Hashtable results = MiniJsonExtensions.hashtableFromJson((o as Dictionary<string, object>).toJson());
				ArrayList data = results.GetElement<ArrayList>("data");
				foreach(Hashtable friend in data) {
					DaldeVelAvatar avatar = new DaldeVelAvatar();
					avatar.Name = friend.GetElement<string>("user.name");
					avatar.Id = friend.GetElement<string>("user.id");
					avatar.IsOnline = true;
					int score = friend.GetElement<int>("score");
					avatar.Score = score;
					// Skips the player's own entry; IsPlayerID also returns true when there is no
					// current user, in which case every entry is skipped and all lists come back
					// empty.
					if(!IsPlayerID(avatar.Id)) {
						avatars[avatar.World].Add(avatar);
					}
				}
				if(success != null) {
					success(avatars);
				}
			} else {
				if(fail != null) {
					fail(e);
				}
			}
			});
		}
	}

	/// <summary>
	/// Same score query as GetWorldFriends but only for one world: one list per level of
	/// worlds.{world}.levels, and only avatars whose World equals the argument are added, indexed
	/// by avatar.Level.
	/// </summary>
	public static void GetLevelFriends(int world, Action<List<List<DaldeVelAvatar>>> success, Action<string> fail) {
		Json.useSimpleJson = true;
		Debug.Log ("GetLevelFriends 1");
		if(HasReadPermissions()) {
			Debug.Log ("GetLevelFriends 2");
			Facebook.instance.graphRequest(BHFacebook.Singleton.appId + "/scores?fields=score,user", (e, o) => {
				Debug.Log ("GetLevelFriends 3");
                if(e == null) {
					Debug.Log ("GetLevelFriends 4");
					List<List<DaldeVelAvatar>> avatars = new List<List<DaldeVelAvatar>>();
					for(int i = 0;i < DaldeVelConstantsManager.Singleton.GetElement<ArrayList>("levels", "worlds." + world + ".levels").Count;i++) {
						avatars.Add(new List<DaldeVelAvatar>());
					}				
					Hashtable results = MiniJsonExtensions.hashtableFromJson((o as Dictionary<string, object>).toJson());
					ArrayList data = results.GetElement<ArrayList>("data");
					foreach(Hashtable friend in data) {
						DaldeVelAvatar avatar = new DaldeVelAvatar();
						avatar.Name = friend.GetElement<string>("user.name");
						avatar.Id = friend.GetElement<string>("user.id");
						avatar.IsOnline = true;
						int score = friend.GetElement<int>("score");
						avatar.Score = score;
						if(avatar.World == world && !IsPlayerID(avatar.Id)) {
							avatars[avatar.Level].Add(avatar);
						}
					}
					
					if(success != null) {
						success(avatars);
					}
			} else {
					Debug.Log ("GetLevelFriends 5 " + e);
				if(fail != null) {
					fail(e);
				}
			}
			});
		}
	}

	/// <summary>
	/// redirect=false makes the Graph API return JSON with the picture address under data.url
	/// instead of the image itself; the result is delivered through the Callbacks queue.
	/// </summary>
	public static void GetPictureURL(Action<string> success, Action<string> fail) {
		Json.useSimpleJson = true;
		Facebook.instance.graphRequest("me/picture?redirect=false", (e, o) => {
			DaldeVelSagaManager.Singleton.Callbacks.Add(() => {
			if(e == null) {
				if(success != null) {
					success((o as Dictionary<string, object>).GetElement<string>("data.url"));
				}
			} else {
				if(fail != null) {
					fail(e);
				}
			}
			});	
		});
	}	
	
	/// <summary>
	/// Offline avatar built without any network call: empty id and name, not online, and the
	/// locally saved last level as its score.
	/// </summary>
	public static DaldeVelAvatar GetLocalPlayerAvatar() {
		Json.useSimpleJson = true;
		DaldeVelAvatar avatar = new DaldeVelAvatar();
		avatar.Id = string.Empty;					
		avatar.Name = string.Empty;					
		avatar.IsOnline = false;
		int lastLevel = DaldeVelLoadSaveManager.Singleton.GetLastLevel();
		avatar.Score = lastLevel;
		return avatar;
	}

	/// <summary>
	/// Fetches the player's name and id and pairs them with the local last level as score; when the
	/// session is invalid nothing is requested and neither callback runs.
	/// </summary>
	public static void GetPlayerAvatar(Action<DaldeVelAvatar> success, Action<string> fail) {
		Debug.Log ("GetPlayerAvatar Call");
		Json.useSimpleJson = true;
		if(BHFacebook.Singleton.isSessionValid ()) {
			Facebook.instance.graphRequest("me?fields=name,id", (e, o) => {
				DaldeVelSagaManager.Singleton.Callbacks.Add(() => {
				if(e == null) {
					Debug.Log ("GetPlayerAvatar Success " + o);
					Dictionary<string, object> friend = o as Dictionary<string, object>;
					DaldeVelAvatar avatar = new DaldeVelAvatar();
					avatar.Name = friend.GetElement<string>("name");
					avatar.Id = friend.GetElement<string>("id");
					avatar.IsOnline = true;
					int lastLevel = DaldeVelLoadSaveManager.Singleton.GetLastLevel();
					avatar.Score = lastLevel;
					if(success != null) {
						success(avatar);
					}
				} else {
						Debug.Log ("GetPlayerAvatar Fail");
					if(fail != null) {
						fail(e);
					}
				}
				});	
			});
		}
	}

	/// <summary>
	/// Posts lastLevel as the player's score; count is the retry counter and callers leave it at 0.
	/// </summary>
	public static void SaveLastLevel(int lastLevel, int count = 0) {
		Json.useSimpleJson = true;
		if(HasReadPermissions()) {
			Dictionary<string, object> parameters = new Dictionary<string, object>() {
				{ "score", lastLevel.ToString() },
				{ "app_access_token", Facebook.instance.appAccessToken },
				{ "access_token", Facebook.instance.accessToken }
			};
			Facebook.instance.post("me/scores", parameters, (e, o) => {
					DaldeVelSagaManager.Singleton.Callbacks.Add(() => {
				// Success needs no action; only the failure branch does work.
				if(string.IsNullOrEmpty(e)) {
					} else {
						Debug.Log ("Save Last Error 2 " + e);
						// Retries while count is below 10, so one call can post at most 11 times;
						// each retry re-checks read permission and is queued again through
						// Callbacks.
						if(count < 10) {
							SaveLastLevel(lastLevel, ++count);
						}
					}
				});	
			});
		}
	}

	public static int[] GetCurrentWorldLevel() {
		Json.useSimpleJson = true;
		int level = DaldeVelLoadSaveManager.Singleton.GetLastLevel();
        return ConvertScoreToWorldLevel(level);
	}

	/// <summary>
	/// Score is the total number of levels in all earlier worlds plus the zero-based level plus
	/// one. Example: worlds of 10 and 15 levels, world 1 level 3 gives 10 + 3 + 1 = 14.
	/// </summary>
	public static int ConvertWorldLevelToScore(int world, int level) {
		Json.useSimpleJson = true;
		int score = 0;
		for(int i = 0;i < world;i++) {
			score += DaldeVelConstantsManager.Singleton.GetElement<ArrayList>("levels", "worlds." + i + ".levels").Count;
		}
		score += level;
        return score + 1;
	}

    /// <summary>
    /// Inverse of ConvertWorldLevelToScore, returning {world, level} with a zero-based level.
    /// Scores of 0 and 1 both map to {0, 0}.
    /// </summary>
    public static int[] ConvertScoreToWorldLevel(int score) {
		Json.useSimpleJson = true;
        // Undo the +1 offset; Max keeps a zero or negative score from going below 0.
        score = Mathf.Max(score - 1, 0);
        int world = 0;
        int count = DaldeVelConstantsManager.Singleton.GetElement<ArrayList>("levels", "worlds").Count;
        foreach(Hashtable collection in DaldeVelConstantsManager.Singleton.GetElement<ArrayList>("levels", "worlds")) {
            int levels = collection.GetElement<ArrayList>("levels").Count;
            // Subtract each world's level count until the remainder fits. Example with 10 and 15
            // levels: score 14 becomes 13, 13 >= 10 leaves 3 in world 1, 3 < 15 stops, result {1,
            // 3}.
            if(score >= levels) {
                score -= levels;
                ++world;
                // Past the last world the result is pinned to the last level of the last world.
                // Example: score 30 becomes 29, then 19 in world 1, then 4 with world 2 == count,
                // so the result becomes {1, 14}.
                if(world == count) {
                    world = count - 1;
                    score = levels - 1;
                }
            } else {
                break;
            }
        }
        return new int[]{world, score};
    }


	/// <summary>
	/// Only for a logged-in player: obtains publish permission, then opens a share dialog whose
	/// caption and description show level + 1 and the localized world name. Both dialog outcomes
	/// are only logged.
	/// </summary>
	public static void PostScoreFacebook(int score, int world, int level) {
		Json.useSimpleJson = true;
		if(DaldeVelSagaManager.Singleton.IsLogged) {
			GrantPublishPermission(() => {
				DaldeVelSagaManager.Singleton.Callbacks.Add(() => {
					string name = DaldeVelConstantsManager.Singleton.GetElement<string>("levels", "worlds." + world + ".name").Localize();
					string link = DaldeVelConstantsManager.Singleton.GetElement<string>("plugins", "Facebook.Feed.Link");
					BHFacebook.Singleton.showPostMessageDialog(
						link, 
						"Alien Jump",
						string.Format("social.share.score.caption".Localize(), level + 1, name), 
						string.Format("social.share.score.description".Localize(), score, level + 1, name), 
						"http://files.example/game/Icon.png", 
						(message) => {
							Debug.Log ("Facebook Dialog Score Error: " + message);
						}, (message) => {
							Debug.Log ("Facebook Dialog Score Error: " + message);
						});
				});
			} , (message) => {
				DaldeVelSagaManager.Singleton.Callbacks.Add(() => {
					Debug.Log ("Facebook Grant Permissions Error: " + message);
				});
			});
		}
	}

	/// <summary>
	/// Requests up to 50 friends and, when more than one is returned, picks three at random with
	/// replacement, so the same friend can appear more than once; with zero or one friend the list
	/// passed to success is empty.
	/// </summary>
	public static void GetRandomPlayerFriends(Action<List<DaldeVelAvatar>> success, Action<string> fail = null) {
		Json.useSimpleJson = true;
		if(DaldeVelSagaManager.Singleton.IsLogged) {
			Facebook.instance.graphRequest("me?fields=friends.limit(50)", HTTPVerb.GET, (e, o) => {
					DaldeVelSagaManager.Singleton.Callbacks.Add(() => {
			if(e == null) {
				if(success != null) {
					List<DaldeVelAvatar> friends = new List<DaldeVelAvatar>();
					int currentSelection = 0;
					List<object> data =  (o as Dictionary<string, object>).GetElement<List<object>>("friends.data");
					if(data.Count > 1) {
						for(int friendSize = 0;friendSize < 3;friendSize++) {
							Dictionary<string, object> friend = data[UnityEngine.Random.Range(0, data.Count)] as Dictionary<string, object>;
							DaldeVelAvatar avatar = new DaldeVelAvatar();
							avatar.Id = friend.GetElement<string>("id");
							avatar.Name = friend.GetElement<string>("name");
							friends.Add(avatar);
						}
					}
					success(friends);
				}
			} else {
				if(fail != null) {
					fail(e);
				}
			}
					});	
			});
		}		
	}
	
	/// <summary>
	/// Opens the generic app request dialog without preset recipients; the dialog's message is only
	/// logged.
	/// </summary>
	public static void InviteFriends(Action success, Action fail) {
		Json.useSimpleJson = true;
		Dictionary<string, string> parameters = new Dictionary<string, string>() {
			{ "message",  "facebook.invite.message".Localize() },
			{ "title", "facebook.invite.title".Localize() }
		};

		BHFacebook.Singleton.showDialog("apprequests", parameters, (message) => {
			Debug.Log ("Invite Success " + message);
			if(success != null) {
				success();
			}
		}, (message) => {
			Debug.Log ("Invite fail " + message);
			if(fail != null) {
				fail();
			}
		});
	}

	/// <summary>
	/// Random.Range with integers excludes its upper bound, so the index is 0 to 4 and Min only
	/// clamps; the chosen number is the most friends invited.
	/// </summary>
	public static void InviteSpecificFriends(Action<int> success, Action<string> fail) {
		int[] bucket1 = new int[]{ 5, 10, 15, 25, 50 };
		int bucketSelection = Math.Min(UnityEngine.Random.Range (0, bucket1.Length), bucket1.Length - 1);
		int currentBucket = bucket1[bucketSelection];

		GetListFriends((List<DaldeVelAvatar> friends) => {
			StringBuilder sbuilder = new StringBuilder ();
			int curInvited = 0;
			bool first = true;
			// Picks friends without replacement by removing each chosen one, joining their ids
			// with commas. Example: three friends and a bucket of 10 stop after three ids. The
			// list is the copy made by GetListFriends.
			while(friends.Count > 0 && curInvited < currentBucket) {
				if(!first) {
					sbuilder.Append (",");
				}
				int value = UnityEngine.Random.Range (0, friends.Count);
				sbuilder.Append (friends[value].Id);
				friends.RemoveAt (value);
				first = false;
				++curInvited;
			}

			Dictionary<string, string> parameters = new Dictionary<string, string>() {
				{ "app_id", BHFacebook.Singleton.appId },
				{ "message",  "facebook.invite.message".Localize() },
				{ "title", "facebook.invite.title".Localize() },
				{ "to", sbuilder.ToString() }
			};
			BHFacebook.Singleton.showDialog("apprequests", parameters, (message) => {

				// The dialog's returned text counts as a success when it contains at least one
				// '&'; success receives the bucket size, not that count or the number of ids sent.
				int count = 0;
				for(int i = 0;i < message.Length;i++) {
					if(message[i] == '&') {
						++count;
					}
				}
				if(count > 0) {
					Debug.Log ("Success Invite " + count);
					if(success != null) {
						success (currentBucket);
					}
				} else {
					Debug.Log ("Fail Invite " + currentBucket);
					if(fail != null) {
						fail (message);
					}
				}
			}, (message) => {
				Debug.Log ("Fail Invite " + currentBucket);
				Debug.Log ("Invite fail " + message);
				if(fail != null) {
					fail (message);
				}
			});
		}, (message) => {
			Debug.Log ("Invite fail " + message);
			if(fail != null) {
				fail (message);
			}
		});
	}

	/// <summary>
	/// Unlike most methods here, results are delivered straight from the request callback, not
	/// through the Callbacks queue, and no permission check is made.
	/// </summary>
	public static void GetListFriends(Action<List<DaldeVelAvatar>> success, Action<string> fail) {
		Json.useSimpleJson = true;
		Debug.Log ("Get Friends");
		Facebook.instance.graphRequest("me/friends", (e, o) => {
			Debug.Log ("Social 2 ");
			if(e == null) {
				Debug.Log ("Social 3 ");
             	Dictionary<string, object> results = o as Dictionary<string, object>;
             	List<object> data =  results["data"] as List<object>;
             	List<DaldeVelAvatar> friends = new List<DaldeVelAvatar>();
				foreach(Dictionary<string, object> f in data) {
					DaldeVelAvatar friend = new DaldeVelAvatar();
					friend.Name = f.GetElement<string>("name");
					friend.Id = f.GetElement<string>("id");
					friend.IsOnline = false;
					// -1 marks a friend whose score is not known from this request.
					int score = -1;
					friend.Score = score;
					friends.Add(friend);
				}
				if(success != null) {
					// Hands over a new list so the caller can modify it, as InviteSpecificFriends
					// does, without touching the one built here.
					success(new List<DaldeVelAvatar>(friends));
				}
			} else {
				Debug.Log ("Social 4 " + e);
				if(fail != null) {
					fail(e);
				}
			}
		});
	}

	/// <summary>
	/// Publishes an Open Graph complete action whose object is a per-level page; the result is only
	/// logged.
	/// </summary>
	public static void FeedBeatLevel(int level) {
		Json.useSimpleJson = true;
		if(HasWritePermissions()) {
			string url = string.Format("http://www.games.example/dev/games/candy/facebook/completelevel/{0}.html", level);
			Debug.Log ("Feed A " + url);
			Dictionary<string, object> parameters = new Dictionary<string, object>() {
				{ "level", url },
				{ "app_access_token", Facebook.instance.appAccessToken },
				{ "access_token", Facebook.instance.accessToken }
			};
			Debug.Log ("Feed B");
			Facebook.instance.post("me/candy_maze:complete", parameters, (e, o) => {
					DaldeVelSagaManager.Singleton.Callbacks.Add(() => {
				if(string.IsNullOrEmpty(e)) {
					Debug.Log ("Feed Success");
				} else {
						Debug.Log ("Feed Fail: " + e);
				}
				});	
			});
		}
	}

	/// <summary>
	/// Reads the app's score list and keeps only friends whose score equals level exactly and whose
	/// id differs from the current user. It is gated on write permission, not read permission.
	/// </summary>
	public static void RequestBeatFriends(int level, Action<List<DaldeVelAvatar>> success = null, Action<string> fail = null) {
		Json.useSimpleJson = true;
		Debug.Log ("Request Beat Friends 1");
		if(HasWritePermissions()) {
			Debug.Log ("Request Beat Friends 2");
			Json.useSimpleJson = true;
			Facebook.instance.graphRequest(BHFacebook.Singleton.appId + "/scores?fields=score,user", (e, o) => {
				DaldeVelSagaManager.Singleton.Callbacks.Add(() => {
				Debug.Log ("Request Beat Friends 3");
                if(e == null) {
					Debug.Log ("Request Beat Friends 4 " + (o as Dictionary<string, object>).toJson());
					List<DaldeVelAvatar> avatars = new List<DaldeVelAvatar>();				
					// o is replaced by a Hashtable parse of the same data so dotted paths can be
					// read below.
					o = MiniJsonExtensions.hashtableFromJson((o as Dictionary<string, object>).toJson());
					ArrayList data = (o as Hashtable).GetElement<ArrayList>("data");
					foreach(Hashtable friend in data) {
						DaldeVelAvatar avatar = new DaldeVelAvatar();
						avatar.Name = friend.GetElement<string>("user.name");
						avatar.Id = friend.GetElement<string>("user.id");
						avatar.IsOnline = true;
						int score = friend.GetElement<int>("score");
						avatar.Score = score;
							Debug.Log ("A " + avatar.Score + " " + DaldeVelLoadSaveManager.Singleton.GetLastLevel());
						if(avatar.Score == level && avatar.Id != DaldeVelSagaManager.Singleton.CurrentUser.Id) {
							avatars.Add(avatar);
						}
					}
					if(success != null) {
						success(avatars);
					}
			} else {
				if(fail != null) {
						Debug.Log ("Request Beat Friends Fail " + e);
						fail(e);
				}
			}
				});	
			});
		}
	}
	
	/// <summary>
	/// Publishes a beat action naming the friend's profile; fb:explicitly_shared marks the post as
	/// shared by the user.
	/// </summary>
	public static void FeedBeatFriend(DaldeVelAvatar friend, Action success = null, Action<string> fail = null) {
		Json.useSimpleJson = true;
		if(HasWritePermissions()) {
			Dictionary<string, object> parameters = new Dictionary<string, object>() {
					{ "profile", friend.Id },
					{ "app_access_token", Facebook.instance.appAccessToken },
					{ "access_token", Facebook.instance.accessToken },
					{ "fb:explicitly_shared", "true" }
			};
			Debug.Log ("Feed Beat");
			Facebook.instance.post("me/candy_maze:beat", parameters, (e, o) => {
				DaldeVelSagaManager.Singleton.Callbacks.Add(() => {
				if(string.IsNullOrEmpty(e)) {
					Debug.Log ("Feed Beat Success");
					if(success != null) {
						success();
					}
				} else {
					Debug.Log ("Feed Beat Fail: " + e);
					if(fail != null) {
							fail(e);
					}
				}
				});	
			});
		}
	}
	
	/// <summary>
	/// Posts an achievement identified by a per-id page address; the result is only logged.
	/// </summary>
	public static void FeedAchievement(string id) {
		Json.useSimpleJson = true;
		Debug.Log ("Feed Achievement 1 " + id);
		if(HasWritePermissions()) {
			string url = string.Format("http://www.games.example/dev/games/alien/facebook/achievement/{0}.html", id);
		
			Dictionary<string, object> parameters = new Dictionary<string, object>() {
					{ "achievement", url },
					{ "app_access_token", Facebook.instance.appAccessToken },
					{ "access_token", Facebook.instance.accessToken }
			};
				Debug.Log ("Feed Achievement 2 " + url);
			Facebook.instance.post("me/achievements", parameters, (e, o) => {
				DaldeVelSagaManager.Singleton.Callbacks.Add(() => {
				if(string.IsNullOrEmpty(e)) {
					Debug.Log ("Feed Achievement Success");
				} else {
					Debug.Log ("Feed Achievement Fail: " + e);
				}
				});	
			});
		}
	}

	/// <summary>
	/// Sends a notification to the friend's id; the template text carries the current user's id in
	/// brackets, and href is the value returned to the app when it is opened.
	/// </summary>
	public static void NotifyBeatFriend(DaldeVelAvatar friend) {
		Json.useSimpleJson = true;
		if(HasWritePermissions()) {
			string text = string.Format("[{0}] just passed you. Click here to beat him.", DaldeVelSagaManager.Singleton.CurrentUser.Id);
			Dictionary<string, object> parameters = new Dictionary<string, object>() {
				{ "template", text },
				{ "href", "beatscore" },
				{ "app_access_token", Facebook.instance.appAccessToken },
				{ "access_token", Facebook.instance.accessToken }
			};
			Debug.Log ("Feed Notification Beat");
			Facebook.instance.post(friend.Id + "/notifications", parameters, (e, o) => {
				DaldeVelSagaManager.Singleton.Callbacks.Add(() => {
				if(string.IsNullOrEmpty(e)) {
					Debug.Log ("Feed Notification Beat Success");
				} else {
					Debug.Log ("Feed Notification Beat Fail: " + e);
				}
				});	
			});
		}
	}
	
	/// <summary>
	/// Requests publish permission only when it is missing. When it is already held, success runs
	/// immediately and synchronously instead of through the Callbacks queue; when the player is not
	/// logged in, neither callback runs.
	/// </summary>
	public static void GrantPublishPermission(Action success, Action<string> fail) {
		Json.useSimpleJson = true;
		if(DaldeVelSagaManager.Singleton.IsLogged) {
			if(!HasWritePermissions()) {
				BHFacebook.Singleton.ReauthorizePublishApp(WRITE_PERMISSIONS, () => {
					DaldeVelSagaManager.Singleton.Callbacks.Add(() => {
						if(success != null) {
							success ();
						}
					});
				}, (message) => {
				DaldeVelSagaManager.Singleton.Callbacks.Add(() => {
						if(fail != null) {
							fail (message);
						}
					});
				});
			} else {
				if(success != null) {
					success ();
				}
			}
		}
	}

    public static bool HasReadPermissions() {
        return CheckPermission(READ_PERMISSIONS);
    }

    public static bool HasWritePermissions() {
        return CheckPermission(WRITE_PERMISSIONS);
    }

    /// <summary>
    /// All permission checks pass through here and set the JSON flag first.
    /// </summary>
    public static bool CheckPermission(string[] permissions) {
		Json.useSimpleJson = true;
        return BHFacebook.Singleton.HasPermissions(permissions);
    }

    /// <summary>
    /// Returns true when there is no current user as well as when the id matches, so callers that
    /// filter out the player drop every entry in that case.
    /// </summary>
    private static bool IsPlayerID(string id) {
		Json.useSimpleJson = true;
        return (DaldeVelSagaManager.Singleton.CurrentUser == null || (DaldeVelSagaManager.Singleton.CurrentUser != null && id.Equals(DaldeVelSagaManager.Singleton.CurrentUser.Id)));
    }
}
