// Stand-in for the ads and rating service: RateUs only records and logs the request to open the
// store's rating page; nothing is opened and nothing is reached over a network.
using UnityEngine;

public static class TsAdsManager
{
	public static int rateRequests;

	public static void RateUs()
	{
		rateRequests++;
		Debug.Log ("TsAdsManager: rating page requested");
	}
}
