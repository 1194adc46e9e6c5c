/*
 * Callbacks an ads bridge invokes when interstitial or rewarded video ads finish.
 */
using UnityEngine;

namespace TeltaNix.Bridge
{
	public interface AdsResponse
	{
        void OnInterstitialAdDismissed();

        void OnRewardedVideoAdDidRewardUser();

        void OnRewardedVideoAdDismissed();
	}
}
