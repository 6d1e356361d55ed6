using System;
using System.Collections.Generic;
using UnityEngine;
using Dordevel.IDChecker;

namespace IDCheckerInternalDordevel
{
	public class TokenInformation
	{
		private string _jsonDump;
		public string Id;
		public bool IsCompleted;
		public string ApplicationName;
		public string AmplitudeID;
		public List<TokenData> Data;

		public TokenInformation(){}

		public TokenInformation(string json)
		{
			_jsonDump = json;
		}

		static TokenInformation instance;
		public static TokenInformation CurrentInstance
		{
			get { return instance; }
			set	{ instance = value; }
		}

		public void Write()
		{
			Serialize ().WriteToLocalTokenStorage ();
		}

		public static TokenInformation Read()
		{
			SerializationWrap dump = SerializationWrap.ReadFromLocalStorage();
			if (dump == null) 
			{
				Debug.LogError("Local Token values could not be deserilized. Ad values can't be initialized");
				return null;
			}

			return dump.Deserialize ();
		}

		//deserialize json
		public static TokenInformation ParseJSON(string json)
		{
			Dictionary<string, object> dict = Json.Deserialize(json) as Dictionary<string, object>;						
			// A reply carrying an error key yields null without reading any other field.
			if (dict.ContainsKey("error"))
			{
				return null;
			}

			TokenInformation info = new TokenInformation(json);

			// The id arrives nested as _id.$oid; Serialize writes it back under _id as oid.
			info.Id = ((Dictionary<string,object>)dict ["_id"]) ["$oid"] as string;		
			info.ApplicationName = (string)dict ["applicationName"];
			info.IsCompleted = (bool)dict ["isCompleted"];
			// White space is trimmed: spaces, tabs and line breaks.
			info.AmplitudeID = ((string)dict ["amplitudeId"]).Trim (); 
			List<object> platforms = dict ["data"] as List<object>;
			info.Data = new List<TokenData> ();
			foreach (object platformObject in platforms) 
			{
				info.Data.Add(new TokenData(platformObject));
			}
			// Each successful parse is written out before it is returned.
			info.Write ();
			return info;
		}

		public string ToJSON()
		{
			return JsonUtility.ToJson (Serialize ());
		}

		//serialize object to class of type ScriptableObject to achieve support by unity engine types (eg. enums)
		public SerializationWrap Serialize()
		{
			SerializationWrap obj = new SerializationWrap ();
			obj._id = new SerializationWrapID () { oid = this.Id };
			obj.isCompleted = this.IsCompleted;
			obj.applicationName = this.ApplicationName;
			obj.amplitudeId = this.AmplitudeID;
			obj.data = new List<SerializationWrapData> ();
			// Only the DordeVel, Flurry and Unity tokens and the AdMob list are written;
			// Deserialize rebuilds the two AdMob tokens from that list.
			foreach (TokenData dump in Data) 
			{
				obj.data.Add (new SerializationWrapData 
					{
						bundle = dump.Bundle,
						platformName = dump.PlatformName,
						wazzappAdsToken = dump.Tokens [TokenType.DordeVel], 
						flurryId = dump.Tokens[TokenType.Flurry], 
						unityAdsUnits = dump.Tokens[TokenType.Unity], 
						admobUnits = dump.AdMob
					}
				);
			}
			return obj;
		}

		public static string GetTokenByName(string name)
		{
			// The name must match a TokenType member exactly, case included; any other name gives
			// an empty string.
			if (!Enum.IsDefined (typeof(TokenType), name))
				return string.Empty;
			
			return GetTokenByName ((TokenType)Enum.Parse (typeof(TokenType), name));
		}

		public static string GetTokenByName(TokenType type)
		{
			TokenData data = GetBundleData ();
			if (data != null && data.Tokens.ContainsKey (type))
				return data.Tokens [type];
			else
				return string.Empty;
		}

		public static TokenData GetBundleData()
		{
			// Local storage is loaded on first use; the first entry for the current platform wins,
			// and null means no storage or none matched.
			if (CurrentInstance == null)
				DordevelIDChecker.InitializeLocalTokenStorage ();
			if (CurrentInstance == null)
				return null;
			
			foreach (TokenData data in CurrentInstance.Data) 
			{
				if (data.IsCurrentPlatform)
					return data;
			}
			
			return null;
		}
	}
}

namespace IDCheckerInternalDordevel
{
	[Serializable]
	public class SerializationWrap : ScriptableObject
	{
		public SerializationWrapID _id;
		public bool isCompleted;
		public string applicationName;
		public string amplitudeId;
		public List<SerializationWrapData> data;

		public TokenInformation Deserialize()
		{
			// An asset with no data list yields null, which Read returns as is.
			if (this.data == null)
				return null;

			TokenInformation dump = new TokenInformation ();
			dump.Id = _id.oid;
			dump.IsCompleted = isCompleted;
			dump.ApplicationName = applicationName;
			dump.AmplitudeID = amplitudeId;
			dump.Data = new List<TokenData> ();
			foreach (SerializationWrapData data in this.data)
			{
				TokenData newData = new TokenData {
					Bundle = data.bundle, 
					PlatformName = data.platformName, 
					AdMob = data.admobUnits
				};
				newData.Tokens [Dordevel.IDChecker.TokenType.DordeVel] = data.wazzappAdsToken;
				newData.Tokens [Dordevel.IDChecker.TokenType.Flurry] = data.flurryId;
				newData.Tokens [Dordevel.IDChecker.TokenType.Unity] = data.unityAdsUnits;

				// Index 0 of admobUnits becomes the banner token and index 1 the interstitial
				// token, so each stored entry needs at least two AdMob units.
				newData.Tokens [Dordevel.IDChecker.TokenType.AdMob_Banner] = data.admobUnits [0];
				newData.Tokens [Dordevel.IDChecker.TokenType.AdMob_Interstitial] = data.admobUnits [1];

				dump.Data.Add(newData);
				newData.DeterminePlatform();
			}

			return dump;
		}

		public void WriteToLocalTokenStorage()
		{
#if UNITY_EDITOR
			string path = Dordevel.IDChecker.DordevelIDChecker.LocalTokenStorageFullPath;
			System.IO.Directory.CreateDirectory (System.IO.Path.GetDirectoryName (path));
			UnityEditor.AssetDatabase.CreateAsset (this, path);
			UnityEditor.AssetDatabase.SaveAssets ();
#endif
		}

		public static SerializationWrap ReadFromLocalStorage()
		{
			return Resources.Load (Dordevel.IDChecker.DordevelIDChecker.LocalTokenStoragePath) as SerializationWrap;
		}
	}
}
