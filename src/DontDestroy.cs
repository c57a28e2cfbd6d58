/*
 * Keeps the first instance alive across scene loads and destroys later copies, so a single one
 * persists. Every instance keeps the screen awake and starts a platform sign-in.
 */
using System;
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
	private void Start()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if (!DontDestroy.initialized)
		{
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			DontDestroy.initialized = true;
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		this.autenticateUser();
	}

	private void Update()
	{
	}

	/// <summary>
	/// Sign-in runs asynchronously, so tb refreshes before its result arrives.
	/// </summary>
	public void checkForAutentication()
	{
		this.autenticateUser();
		this.tb.updateTimeAndUserName();
	}

	private void autenticateUser()
	{
		Social.localUser.Authenticate((bool success) => Debug.Log("platform sign-in: " + success));
	}

	public static bool initialized = false;

	public timebank tb;
}
