/*
 * Runs a license check through a Java helper object reached by Unity's Android bridge: Start
 * creates the helper, gives it the public key and starts the check, and the other methods poll it
 * for completion, result and messages.
 */
using System;
using UnityEngine;

public class AuLicenseCheck 
{
	private static readonly string	publicKey	= "YOUR_LICENSE_PUBLIC_KEY";

	private AndroidJavaObject	helperObj;

	public AuLicenseCheck()
	{}

	public void Start(){
		try{
			AndroidJavaClass aujava = new AndroidJavaClass("net3ffactory.lib4unity.AuHelper");
			if( aujava != null )
			{
				helperObj = aujava.CallStatic<AndroidJavaObject>("CreateInstance");
				helperObj.Call("SetPublicKey",publicKey);
				helperObj.Call("LicenseCheck");
			}
		}
		catch( Exception e )
		{
			Debug.LogError("AndroidJavaClass failed! " + e );
		}
	}
	
	public bool IsCompleted()
	{
		// Without a helper this reports completed, while IsSucceeded reports false.
		return helperObj == null || helperObj.Call<bool>("IsEnded");
	}

	public bool IsSucceeded()
	{
		return helperObj != null && helperObj.Call<bool>("IsSucceeded");
	}
	
	public string GetUserMessage()
	{
		return helperObj != null ? helperObj.Call<string>("GetUserMessage") : "null";
	}

	public string GetLogMessage()
	{
		return helperObj != null ? helperObj.Call<string>("GetLogMessage") : "null";
	}

	public void Update()
	{
	
	}
}
