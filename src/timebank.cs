/*
 * Shows the player's time bank and name, and syncs them with a game server. Start copies the Text
 * into a static field so the static setTimeBank can redraw it, tries a Facebook login, and posts
 * the time bank as a score when a server token is already stored. A successful login trades the
 * Facebook access token for a server token and user id kept in PlayerPrefs, and fetches the first
 * name, which becomes the NAME key used for best time lookups. A 304 reply to the score post
 * stores the server's version header and zeroes the local time bank.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Text;
using Facebook.Unity;
using System.Collections.Generic;

public class timebank : MonoBehaviour {

    /// <summary>
    /// Fields are matched to JSON keys by name, so _id, nickname and token must keep the server's
    /// spelling.
    /// </summary>
    private struct FromJsonOBtoken
    {
        public string _id;
        public string nickname;
        public string token;
    }

		public Text tb;
		public Text username;
		public TrackSelector trackSelector;
		/// <summary>
		/// Set from tb in Start; setTimeBank writes through it, so it depends on Start having run.
		/// </summary>
		public static Text _tb;

		public void TestBank()
		{
						// Writes a fixed sample value and redraws it; 345.56 shows as 05:45:56.
						PlayerPrefs.SetFloat (GameSettings.timebankstring, 345.56f);
						setTimeBank ();
				}

		public static void setTimeBank()
		{
				Debug.Log("IN START METHOD");
				float timebank = PlayerPrefs.GetFloat (GameSettings.timebankstring);
				Debug.Log ("timebank "+timebank);
				int seconds = ((int)timebank%60);
				int minutes = ((int)timebank/60);
				Debug.Log("milliseconds "+ Mathf.RoundToInt(((timebank * 100) % 100)));
				// This rounds the hundredths while updateTimeAndUserName truncates them; for
				// example, 10.678 gives 68 here and 67 there.
				int miliseconds = Mathf.RoundToInt((timebank * 100) % 100);
				_tb.text = "Time Bank: " + minutes.ToString("00") + ":" + seconds.ToString("00") + ":" + miliseconds.ToString("00");
		}

    IEnumerator SubmitScore()
    {


		string postScoreURL ="https://game-server.example/api/v2/plays";

        WWWForm form = new WWWForm();
        // Posts the whole stored time bank, along with the version string last saved from a 304
        // reply.
        form.AddField("score", PlayerPrefs.GetFloat(GameSettings.timebankstring).ToString());
		form.AddField("version", PlayerPrefs.GetString("version"));


        string token = PlayerPrefs.GetString("USERTOKEN");
        UnityWebRequest w = UnityWebRequest.Post(postScoreURL,form);
        // The stored server token is sent as is, unlike GetUserToken, which adds a Bearer prefix.
        w.SetRequestHeader("authorization", token);
        w.SetRequestHeader("content-type", "application/x-www-form-urlencoded");
        yield return w.SendWebRequest(); //   returns when the request is complete.

        yield return new WaitForSeconds(1);

        Debug.Log(w);

		if(w.isNetworkError)
			{
				Debug.Log("Network Error");
			}
        else {


            Debug.Log("Response code: " + w.responseCode);



            // Only 200, 204 and 304 are handled; other codes are only logged.
            if (w.responseCode == 200 || w.responseCode == 204 || w.responseCode == 304)
            {

                try
                {
					// A 304 zeroes the local time bank and records the server's version header,
					// which the next post then sends.
					if (w.responseCode == 304)
					{
						    
					    Debug.Log("<<< leaderboard was not loaded >>>");
						// If the version header is absent, the lookup throws before the reset, and
						// the empty catch ends the attempt without changes.
						PlayerPrefs.SetString("version", w.GetResponseHeaders()["version"]);
						PlayerPrefs.SetFloat (GameSettings.timebankstring, 0);
						setTimeBank();
					
						
					}
					else
					{
					    Debug.Log("<<< game is in the correct version >>>");
					    
					}				
					
					
					Debug.Log(" = ============= version : " + w.GetResponseHeaders()["version"]);

                }
				catch(Exception)
				{
					
				}

            }
        }

        w.Dispose();
    }


    // Use this for initialization
    void Start () {
		// Must come before setTimeBank, which writes through the static field.
		_tb = tb;
		setTimeBank ();
		
		// A saved name shows at once, and the Facebook lookup can replace it later.
		if (PlayerPrefs.GetString ("NAME").Length > 0) {
				username.text = PlayerPrefs.GetString ("NAME");
		}
		Debug.Log("GETTING USERNAME: " + PlayerPrefs.GetString ("NAME"));
		
		InitialLogin();
		
		// Posting needs a server token saved by an earlier successful GetUserToken.
		if (PlayerPrefs.GetString("USERTOKEN").Length > 0)
		{
            StartCoroutine(SubmitScore()); //submitting the time to Time Bank Server

        }


    }


    void GetUserInfo()
    {
        if (FB.IsLoggedIn)
        {
            // Asks only for first_name, which DisplayUserName reads.
            FB.API("/me?fields=first_name", HttpMethod.GET, DisplayUserName);
        }
        else
        {
            Debug.Log("Oh no");
        }
    }



    public void InitialLogin()
    {
        // With no network, no login or name lookup is attempted.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }

        if (!FB.IsLoggedIn)
        {
            var permissions = new List<string> { "public_profile" };
            FB.LogInWithReadPermissions(permissions, LoginCallBack);
        }

        else
        {
            GetUserInfo();

        }
    }


    void LoginCallBack(IResult result)
    {
        // Needs both an error-free result and a current access token; otherwise nothing happens.
        if (result.Error == null && AccessToken.CurrentAccessToken != null)
        {
            StartCoroutine(GetUserToken(AccessToken.CurrentAccessToken.TokenString));
            GetUserInfo();
        }
    }

    IEnumerator GetUserToken(string token)
    {

		string userTokenURL = "https://game-server.example/api/v2/users/auth/facebook";

        WWWForm form = new WWWForm();
        UnityWebRequest w = UnityWebRequest.Post(userTokenURL, form);
        w.SetRequestHeader("content-type", "application/json");
        // The Facebook access token goes in a Bearer header, and the form body is empty.
        w.SetRequestHeader("authorization", "Bearer " + token);
        yield return w.SendWebRequest(); //   returns when the request is complete.

        yield return new WaitForSeconds(1);

        if (w.isNetworkError)
        {
            
        }
        else
        {
           
            if (w.responseCode == 200)
            {

                try
                {
                    Debug.Log("here");
                    // A body that fails to parse throws, and the empty catch leaves the stored
                    // token and id unchanged.
                    FromJsonOBtoken fb = (FromJsonOBtoken)JsonUtility.FromJson(w.downloadHandler.text, typeof(FromJsonOBtoken));
                    string userToken = fb.token;

                    string userId = fb._id;

                    // USERTOKEN is what Start checks and SubmitScore sends on later runs.
                    PlayerPrefs.SetString("USERTOKEN", userToken);
                    PlayerPrefs.SetString("USERID", userId);

                    print(userId);

                }

                catch (Exception)
                {

                }
            }

        }
        w.Dispose();
    }

    void DisplayUserName(IResult result)
    {
        if(result.Error == null)
        {
            username.text = result.ResultDictionary["first_name"].ToString();
            Debug.Log("=================================");
            Debug.Log(result.ResultDictionary["first_name"].ToString());
            Debug.Log("=================================");

            
            // This name prefixes the best time keys in TrackSelector and TypeSelect, so a
            // different name finds different saved times.
            PlayerPrefs.SetString("NAME", username.text);
                
        }

    }

    // Update is called once per frame
    void Update () {
	}

	/// <summary>
	/// Redraws the time bank with truncated hundredths and shows the social platform's user name
	/// instead of the stored NAME.
	/// </summary>
	public void updateTimeAndUserName()
	{
		float timebank = PlayerPrefs.GetFloat (GameSettings.timebankstring);
		
		int seconds = ((int)timebank%60);
		int minutes = ((int)timebank/60);
		// Truncates instead of rounding; for example, 10.678 gives 67.
		int miliseconds = (int) ( (timebank - (int) timebank) * 100);
		
		tb.text = "Time Bank: " + minutes.ToString("00") + ":" + seconds.ToString("00") + ":" + miliseconds.ToString("00");
		username.text = Social.localUser.userName;
	}
}
