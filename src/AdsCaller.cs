using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows one interstitial whenever GameManager sets showInterstitial.
/// </summary>
public class AdsCaller : MonoBehaviour
{
	public static bool showInterstitial;
	
	void Update ()
	{
		if (showInterstitial)
		{
			Advertisement.Show("interstitial");
			showInterstitial = false;
		}
	}
}
