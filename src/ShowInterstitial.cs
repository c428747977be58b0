/*
 * Each time this object is enabled, it asks AdsManager.Instance to show the next interstitial.
 */
using UnityEngine;

public class ShowInterstitial : MonoBehaviour {

    private void OnEnable()
    {
			AdsManager.Instance.showInterstatial();
		
        
    }
}
