using System;
using System.Collections.Generic;
using System.Linq;
using Dordevel.IDChecker;

namespace IDCheckerInternalDordevel
{
	public class TokenData
	{
		public string Bundle;
		public string PlatformName;
		public List<string> AdMob;
		public Dictionary<TokenType, string> Tokens = new Dictionary<TokenType, string> ();
		public bool IsCurrentPlatform;

		public TokenData(){}

		//one entry of the ID server reply's "data" list
		public TokenData(object platformObject)
		{
			Dictionary<string, object> dict = (Dictionary<string, object>)platformObject;
			Bundle = (string)dict ["bundle"];
			PlatformName = (string)dict ["platformName"];
			AdMob = ((List<object>)dict ["admobUnits"]).Cast<string> ().ToList ();
			Tokens [TokenType.DordeVel] = (string)dict ["wazzappAdsToken"];
			Tokens [TokenType.Flurry] = (string)dict ["flurryId"];
			Tokens [TokenType.Unity] = (string)dict ["unityAdsUnits"];
			Tokens [TokenType.AdMob_Banner] = AdMob [0];
			Tokens [TokenType.AdMob_Interstitial] = AdMob [1];
			DeterminePlatform ();
		}

		//true when PlatformName names the platform the game is built for
		public void DeterminePlatform()
		{
#if UNITY_ANDROID
			IsCurrentPlatform = string.Equals (PlatformName, "android", StringComparison.OrdinalIgnoreCase);
#elif UNITY_IOS
			IsCurrentPlatform = string.Equals (PlatformName, "ios", StringComparison.OrdinalIgnoreCase);
#endif
		}
	}
}
