/*
 * Sets this object's Text to show whether ads are enabled, every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsTest : MonoBehaviour
{
	void Update ()
	{
		GetComponent<Text>().text = Ads._.adsEnabled ? "Ads on" : "Ads off";
	}
}
