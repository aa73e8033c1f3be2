/*
 * Provides static response getters for login, registration and password reset. Each call returns a
 * new empty dictionary, so callers find no keys in it.
 */
using UnityEngine;

using System.Collections.Generic;


public class APIs : MonoBehaviour
{





	public static Dictionary<string,string> GetLoginResponse()
	{
	return new Dictionary<string, string> ();

	}
	public static Dictionary<string,string> GetRegisterResponse()
	{
		return new Dictionary<string, string> ();
	}
	public static Dictionary<string,string> GetPasswordResetResponse()
	{
		return new Dictionary<string, string> ();
	}

}
