using System;
using UnityEngine;
using IDCheckerInternalDordevel;

namespace Dordevel.IDChecker
{
	public class DordevelIDChecker
	{
		public static string LocalTokenStoragePath = "Dordevel/tokens";
		
		public static string LocalTokenStorageFullPath
		{
			// For example "Assets/Resources/Dordevel/tokens.asset", the asset that Resources.Load
			// finds by the shorter path.
			get { return "Assets/Resources/" + LocalTokenStoragePath + ".asset";}
		}

		public static void InitializeLocalTokenStorage()
		{
			IDCheckerInternalDordevel.TokenInformation.CurrentInstance = IDCheckerInternalDordevel.TokenInformation.Read ();
		}

		//for runtime
		private static string GetTokenByName(string name)
		{
			return IDCheckerInternalDordevel.TokenInformation.GetTokenByName (name);
		}

		//for runtime
		public static string GetTokenByType(TokenType type)
		{
			return IDCheckerInternalDordevel.TokenInformation.GetTokenByName (type);
		}	

		public void GetVersion()
		{
			
		}

		public static bool IsValid()
		{
			if (IDCheckerInternalDordevel.TokenInformation.CurrentInstance == null)
				InitializeLocalTokenStorage ();
			if (IDCheckerInternalDordevel.TokenInformation.CurrentInstance == null)
				return false;
			
			string json = IDCheckerInternalDordevel.TokenInformation.CurrentInstance.ToJSON ();
			// Adds a space after every comma and colon that stands outside strings, and renames oid
			// to $oid, the key ParseJSON reads.
			// A match of one character is a comma or colon; a longer one is a whole string.
			json = System.Text.RegularExpressions.Regex.Replace (json, "\"(\\\\.|[^\"\\\\])*\"|[,:]", m => m.Length == 1 ? m.Value + " " : m.Value);
			json = json.Replace ("\"oid\"", "\"$oid\"");
			string response = IDCheckerInternalDordevel.Request.Post_ID_JSON (json);
			var dict = IDCheckerInternalDordevel.Json.Deserialize (response) as System.Collections.Generic.Dictionary<string, object>;
			// No reply, one that is not JSON or one without a result key counts as invalid.
			if (dict != null && dict.ContainsKey("result"))
			{
				return (bool)dict["result"];
			}
			else
				return false;
		}
	}
}
