using System.IO;
using DaldeVel.Manager;
using DaldeVel.Manager.FSM;
using Prime31;
using Xunit;

// Facebook (login, the player's picture, invites, progress) through the Facebook stand-in's graph,
// and the saga manager's login states.
public class SocialTests
{
	const string Login = "click \"Menu/Camera/Anchor/Panel/FacebookButton\"\n";
	const string ToMap = "click \"Menu/Camera/Anchor/Panel/PlayButton\"\ntype \"Menu/Camera/Anchor/ProfilePopups/Create Profile/Input\" Ada\n" +
		"click \"Menu/Camera/Anchor/ProfilePopups/Create Profile/ConfirmButton\"\n";
	const string Invite = "frames 30\nclick \"SelectWorld/Camera/Anchor/InviteFacebookButton\"\nshow \"SelectWorld/Camera/Popups\"\n";

	// The account's graph; `permissions` are those the player granted the app before.
	static string Graph(string permissions = "\"user_games_activity\", \"friends_games_activity\", \"publish_actions\"")
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, "{\"player\": {\"id\": \"1\", \"name\": \"Ada\"}, \"friends\": [{\"id\": \"2\", \"name\": \"Alan\", \"score\": 1}, " +
			"{\"id\": \"3\", \"name\": \"Grace\", \"score\": 3}], \"permissions\": [" + permissions + "]}");
		return file;
	}

	[Fact]
	public void LoginButtonLogsInWithTheGraphAndAlertsWithout()
	{
		string output = HostRun.Run(Login + "frames 3\nshow Loading\n", null, Graph());
		Assert.Contains("Facebook: logged in as Ada (1)", output);
		Assert.Contains("GetPlayerAvatar Success", output);
		Assert.DoesNotContain("Loading @", output);
		Assert.Contains("\"Login cancelled: no Facebook account on this machine\"", HostRun.Run(Login + "show \"Menu/Camera/Popups\"\n"));
	}

	[Fact]
	public void LoginGoesThroughTheStatesToTheFacebookState()
	{
		Facebook.GraphFile = Graph();
		DaldeVelSagaManager.Singleton.CurrentUser = null;
		DaldeVelSagaManager.Singleton.LoginWithFacebook(null, null);
		Assert.IsType<DaldeVelSagaLoadingFacebookUserDataState>(DaldeVelSagaManager.Singleton.FSM.CurrentState);
		DaldeVelSagaManager.Singleton.Update();
		Assert.IsType<DaldeVelSagaFacebookState>(DaldeVelSagaManager.Singleton.FSM.CurrentState);
		Assert.Equal("Ada", DaldeVelSagaManager.Singleton.CurrentUser.Name);
		Assert.False(DaldeVelPopupManager.Singleton.Loading);
	}

	[Fact]
	public void LoginAsksTheReadPermissionsOnly()
	{
		Facebook.GraphFile = Graph("");
		DaldeVelSagaSocialFacade.Login();
		Assert.True(DaldeVelSagaSocialFacade.HasReadPermissions());
		Assert.False(DaldeVelSagaSocialFacade.HasWritePermissions());
	}

	[Fact]
	public void RefusedLoginFallsBackOfflineWithTheMessage()
	{
		Facebook.GraphFile = null;
		string error = null;
		DaldeVelSagaManager.Singleton.LoginWithFacebook(null, message => error = message);
		Assert.IsType<DaldeVelSagaOfflineState>(DaldeVelSagaManager.Singleton.FSM.CurrentState);
		Assert.Equal("Login cancelled: no Facebook account on this machine", error);
		Assert.False(DaldeVelSagaManager.Singleton.IsLogged);
	}

	[Fact]
	public void MapAsksThePictureAndInviteAnswersTheDialogOrAlerts()
	{
		string output = HostRun.Run(Login + ToMap + Invite, null, Graph());
		Assert.Contains("Facebook: picture of Ada", output);
		Assert.Contains("Facebook: apprequests dialog answered fbconnect://success?request=1&to%5B0%5D=", output);
		Assert.Contains("Analytics event: SocialInviteFriend", output);
		Assert.DoesNotContain("AlertPopup", output);
		Assert.Contains("\"Invite failed\"", HostRun.Run(ToMap + Invite));
	}

	[Fact]
	public void FinishingALevelPostsProgressAndFindsTheFriendBeaten()
	{
		string output = HostRun.Run(Login + ToMap + "click \"SelectWorld/Camera/Anchor/Worlds/Grid/World 1/Unlocked/PlayButton\"\n" +
			"click \"SelectLevel/Camera/Anchor/Levels/Panel/Grid/Page 0/01/Unlocked\"\nmouse 480 320 down\nmouse 480 320 up\n" + GameTests.Keys("RRRRDDDDLLLL"), null, Graph());
		Assert.Contains("Facebook: posted me/scores score=2", output);
		Assert.Contains("Facebook: posted me/candy_maze:complete level=http://www.games.example/dev/games/candy/facebook/completelevel/1.html", output);
		Assert.Contains("{\"user\":{\"id\":\"1\",\"name\":\"Ada\"},\"score\":2}", output);
		Assert.Contains("Beat Friend 1", output);
	}
}
