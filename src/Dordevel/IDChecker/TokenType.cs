/*
 * Names the five ad tokens that TokenData fills from each platform entry.
 */
namespace Dordevel.IDChecker
{
	public enum TokenType
	{
		DordeVel,
		Flurry,
		Unity,
		AdMob_Banner,
		AdMob_Interstitial
	}
}
