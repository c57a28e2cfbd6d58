using Facebook.Unity;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class OnlineTests : GameTest
{
	[Fact]
	public void TimeBankShowsTheSavedSecondsAndThePlatformUser()
	{
		Application.internetReachability = NetworkReachability.NotReachable;
		PlayerPrefs.SetFloat("p1TimeBank", 125.5f);
		PlayerPrefs.SetString("NAME", "Alex");
		timebank bank = Make<timebank>();
		Player.Step(0.1f);
		// 125.5 seconds shows as 02 minutes, 05 seconds and 50 hundredths.
		Assert.Equal("Time Bank: 02:05:50", bank.tb.text);
		Assert.Equal("Alex", bank.username.text);
		bank.TestBank();
		Assert.Equal("Time Bank: 05:45:56", bank.tb.text);

		DontDestroy keeper = new GameObject("DontDestroy").AddComponent<DontDestroy>();
		keeper.tb = bank;
		// Authenticating swaps the shown name for the platform user set in GameTest's constructor.
		keeper.checkForAutentication();
		Assert.True(Social.localUser.authenticated);
		Assert.Equal("Time Bank: 05:45:55", bank.tb.text);
		Assert.Equal("Rider", bank.username.text);
	}

	[Fact]
	public void SignInStoresTheServerTokenAndTheFirstName()
	{
		UnityWebRequest.server = new GameServer();
		FB.firstName = "Alex";
		timebank bank = Make<timebank>();
		Run(1.5f);
		Assert.Equal("server-user0", PlayerPrefs.GetString("USERTOKEN"));
		Assert.Equal("user0", PlayerPrefs.GetString("USERID"));
		Assert.Equal("Alex", bank.username.text);
		Assert.Equal("Alex", PlayerPrefs.GetString("NAME"));
	}

	[Fact]
	public void OfflineSignInDoesNothing()
	{
		Application.internetReachability = NetworkReachability.NotReachable;
		UnityWebRequest.server = new GameServer();
		timebank bank = Make<timebank>();
		Run(1.5f);
		Assert.False(FB.IsLoggedIn);
		Assert.Equal("", PlayerPrefs.GetString("USERTOKEN"));
		Assert.Equal("", bank.username.text);
	}

	/// <summary>
	/// Seeds a token, version 3 and a bank of 42, then runs long enough for the upload coroutine to
	/// get its reply.
	/// </summary>
	static timebank Upload(GameServer server)
	{
		UnityWebRequest.server = server;
		PlayerPrefs.SetString("USERTOKEN", "server-user0");
		PlayerPrefs.SetString("version", "3");
		PlayerPrefs.SetFloat("p1TimeBank", 42f);
		timebank bank = Make<timebank>();
		Run(1.5f);
		return bank;
	}

	[Fact]
	public void ScoreUploadSendsTheBankAndKeepsItOnTheCurrentVersion()
	{
		var server = new GameServer { version = "3" };
		Upload(server);
		Assert.Equal("42", server.scores["server-user0"]);
		Assert.Equal(42f, PlayerPrefs.GetFloat("p1TimeBank"));
		Assert.Equal("3", PlayerPrefs.GetString("version"));
	}

	[Fact]
	public void ScoreUploadOnAnOldVersionStoresTheNewOneAndClearsTheBank()
	{
		// A newer server version replaces the saved one and empties the bank, both saved and
		// shown.
		timebank bank = Upload(new GameServer { version = "4" });
		Assert.Equal("4", PlayerPrefs.GetString("version"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("p1TimeBank"));
		Assert.Equal("Time Bank: 00:00:00", bank.tb.text);
	}

	[Fact]
	public void ScoreUploadOnANetworkErrorChangesNothing()
	{
		timebank bank = Upload(null);
		Assert.Equal("3", PlayerPrefs.GetString("version"));
		Assert.Equal(42f, PlayerPrefs.GetFloat("p1TimeBank"));
		Assert.Equal("Time Bank: 00:42:00", bank.tb.text);
	}

	[Fact]
	public void WinFromLevelSixReportsTheTimeBankToTheLeaderboard()
	{
		// Starting from level 5, three laps of Race(6) win the track and raise the level to 6. The
		// single leaderboard score is the saved bank times 1000.
		PlayerPrefs.SetInt("p1level", 5);
		Race(6);
		RideAll(3);
		Assert.Equal(6, PlayerPrefs.GetInt("p1level"));
		long reported = Assert.Single(Social.reportedScores[GoogleIDS.leaderboard_top_riders]);
		Assert.Equal(PlayerPrefs.GetFloat("p1TimeBank") * 1000, reported, 0);
	}
}
