using System;
using System.IO;
using System.Linq;
using Xunit;

// The menus driven through the host from MainMenu, and the rules they rest on.
public class MenuTests
{
	const string Menu = "\"Menu/Camera/Anchor/Panel/";
	const string Create = "\"Menu/Camera/Anchor/ProfilePopups/Create Profile/";
	const string Manager = "\"Menu/Camera/Anchor/ProfilePopups/Profile Manager/";
	const string World = "\"SelectWorld/Camera/Anchor/";
	const string Level = "\"SelectLevel/Camera/Anchor/";
	const string Grid = Level + "Levels/Panel/Grid/Page 0/";
	const string NewAda = "click " + Menu + "PlayButton\"\ntype " + Create + "Input\" Ada\nclick " + Create + "ConfirmButton\"\n";

	// A save where Ada has no life left and her last life came `ago` ago.
	static string NoLives(TimeSpan ago)
	{
		string file = Path.GetTempFileName();
		File.WriteAllText(file, "{\"strings\": {\"profiles.names\": \"Ada\", \"profiles.current\": \"Ada\", \"profile[Ada].saga.lifesystem.life\": \"0\", " +
			"\"profile[Ada].saga.lifesystem.lastRecharge\": \"" + (DateTime.Now - ago).Ticks + "\"}}");
		return file;
	}

	[Fact]
	public void StartShowsFirstPanelThenGreetsTheProfile()
	{
		string save = Path.GetTempFileName();
		string first = HostRun.Run("show " + Menu + "Profile\"\nclick " + Menu + "PlayButton\"\nshow \"Menu/Camera/Anchor/ProfilePopups\"\nshow Analytics\n", save);
		Assert.Contains("  First @", first);
		Assert.DoesNotContain("Second", first);
		Assert.Contains("  Create Profile @", first);
		Assert.Contains("Analytics @", first);
		HostRun.Run(NewAda, save);
		Assert.Contains("Ada", HostRun.Run("show " + Menu + "Profile/Second/Label\"\n", save));
	}

	[Fact]
	public void CreateProfileSavesItAndOpensTheWorldMap()
	{
		string output = HostRun.Run(NewAda + "save\n");
		Assert.Contains("ok, scene SelectWorld", output);
		Assert.Contains("profiles.current = Ada", output);
	}

	[Fact]
	public void ProfileManagerListsCreatesIgnoresEmptyAndDeletes()
	{
		string slots = Manager + "Profiles/";
		string output = HostRun.Run(NewAda + "click " + World + "BackButton\"\nclick " + Menu + "ProfileButton\"\nshow " + slots + "1\"\n" +
			"type " + slots + "2/Input\" \"\"\ntype " + slots + "2/Input\" Bob\nsave\nclick " + World + "BackButton\"\nclick " + Menu + "ProfileButton\"\n" +
			"click " + slots + "1/Trash\"\nclick " + slots + "1\"\nclick " + Manager + "CloseButton\"\nsave\n");
		Assert.Contains("\"Ada\"", output);
		Assert.Contains("2/Input\" \"\"\nok\n", output);
		Assert.Contains("profiles.current = Bob", output);
		Assert.Contains("not clicked: Menu/Camera/Anchor/ProfilePopups/Profile Manager/Profiles/1 has its collider disabled", output);
		Assert.Contains("profiles.names = Bob", output);
	}

	[Fact]
	public void LanguageChangesLocalisedStrings()
	{
		string output = HostRun.Run(NewAda + "click " + World + "BackButton\"\nshow " + Menu + "Profile/Second/Label\"\npick " + Menu + "Language\" Spanish\n" +
			"click " + Menu + "PlayButton\"\nclick " + World + "BackButton\"\nshow " + Menu + "Profile/Second/Label\"\n");
		Assert.Contains("Hello, Ada!", output);
		Assert.Contains("¡Hola, Ada!", output);
	}

	[Fact]
	public void RateLikeCreditsAndTheBackKeyQuits()
	{
		string visits = "";
		for (int i = 0; i < 6; i++) visits += "click " + Menu + "CreditsButton\"\nclick \"Credits/Camera/Anchor/BackButton\"\n";
		string output = HostRun.Run(NewAda + "click " + World + "BackButton\"\nclick " + Menu + "RateButton\"\nshow " + Menu + "RateButton\"\n" + visits +
			"click " + Menu + "LikeButton\"\nsave\nkey Escape 1\nshow\n");
		Assert.Contains("OpenURL: ", output);
		Assert.Contains("no object at Menu/Camera/Anchor/Panel/RateButton", output);
		Assert.Contains("ok, scene Credits", output);
		Assert.Contains("profile[Ada].social.facebook.like = True", output);
		Assert.Contains("profile[Ada].saga.lifesystem.life = 7", output);
		Assert.Contains("quit requested", output);
		Assert.EndsWith("ok\nquit requested\n", output);
	}

	[Fact]
	public void WorldMapShowsWorldsAndOpensOnlyUnlockedOnes()
	{
		string output = HostRun.Run(NewAda + "show \"SelectWorld/Camera/Anchor/Worlds/Grid\"\nclick " + World + "Worlds/Grid/World 2/Unlocked/PlayButton\"\n" +
			"click " + World + "Worlds/Grid/World 1/Unlocked/PlayButton\"\nclick " + Level + "BackButton\"\nclick " + World + "BackButton\"\n");
		Assert.Contains("\"0/", output);
		Assert.Contains("not clicked: SelectWorld/Camera/Anchor/Worlds/Grid/World 2/Unlocked/PlayButton is not active", output);
		Assert.Contains("ok, scene SelectLevel", output);
		Assert.Contains("ok, scene MainMenu", output);
	}

	[Fact]
	public void LevelGridShowsTitleProgressAndLocks()
	{
		string output = HostRun.Run(NewAda + "click " + World + "Worlds/Grid/World 1/Unlocked/PlayButton\"\nshow " + Level + "Title\"\nshow " + Level + "Progress\"\n" +
			"click " + Grid + "02/Unlocked\"\nclick " + Level + "BackButton\"\n");
		Assert.Contains("\"1. ", output);
		Assert.Contains("\"0/", output);
		Assert.Contains("not clicked: SelectLevel/Camera/Anchor/Levels/Panel/Grid/Page 0/02/Unlocked is not active", output);
		Assert.Contains("ok, scene SelectWorld", output);
	}

	[Fact]
	public void TimeLimitLevelHasTheTimeButtonAndOpensThroughTheLivesGate()
	{
		string save = Path.GetTempFileName();
		File.WriteAllText(save, "{\"strings\": {\"profiles.names\": \"Ada\", \"profiles.current\": \"Ada\", \"profile[Ada].player.lastLevelPlayed\": \"7\", " +
			"\"profile[Ada].worlds.world_1.level_0.unlocked\": \"True\", \"profile[Ada].worlds.world_1.level_1.unlocked\": \"True\"}}");
		string output = HostRun.Run("click " + Menu + "PlayButton\"\nclick " + World + "Worlds/Grid/World 2/Unlocked/PlayButton\"\nshow " + Grid + "01\"\n" +
			"show " + Grid + "02\"\nclick " + Grid + "02/Unlocked\"\n", save);
		Assert.Single(output.Split("Time @").Skip(1));
		Assert.Contains("Friend(Clone) @140,0", output);
		Assert.Contains("ok, scene Game", output);
	}

	[Fact]
	public void NoLifeShowsTheLifePopup()
	{
		string output = HostRun.Run("click " + Menu + "PlayButton\"\nclick " + World + "Worlds/Grid/World 1/Unlocked/PlayButton\"\nclick " + Grid + "01/Unlocked\"\n" +
			"show \"SelectLevel/Camera/Popups\"\n", NoLives(TimeSpan.Zero));
		Assert.Contains("LifePopup", output);
		Assert.DoesNotContain("scene Cutscene", output);
	}

	[Fact]
	public void CutsceneLeavesForGameOnATap()
	{
		string output = HostRun.Run(NewAda + "click " + World + "Worlds/Grid/World 1/Unlocked/PlayButton\"\nclick " + Grid + "01/Unlocked\"\nmouse 480 320 down\n");
		Assert.Contains("ok, scene Cutscene", output);
		Assert.Contains("ok, scene Game", output);
	}

	[Fact]
	public void LivesRechargeByTime()
	{
		string output = HostRun.Run("click " + Menu + "PlayButton\"\nclick " + World + "Worlds/Grid/World 1/Unlocked/PlayButton\"\nclick " + Grid + "01/Unlocked\"\n",
			NoLives(TimeSpan.FromDays(1)));
		Assert.Contains("ok, scene Cutscene", output);
	}
}
