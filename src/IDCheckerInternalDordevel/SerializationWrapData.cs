/*
 * Serializable shapes of an ID record: its _id.$oid and one platform entry, with fields named as
 * in the reply's JSON.
 */
using System;
using System.Collections.Generic;

namespace IDCheckerInternalDordevel
{
	[Serializable]
	public class SerializationWrapID
	{
		public string oid;
	}

	[Serializable]
	public class SerializationWrapData
	{
		public string bundle;
		public string platformName;
		public string wazzappAdsToken;
		public string flurryId;
		public string unityAdsUnits;
		public List<string> admobUnits;
	}
}
