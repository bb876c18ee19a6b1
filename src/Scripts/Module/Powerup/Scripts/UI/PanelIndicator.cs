/*
 * Shows whether one tier is unlocked; exactly one of its two child objects is active after each
 * call.
 */
using UnityEngine;
using Alrenix.Framework;

public class PanelIndicator : MonoBehaviour
{

	public GameObject IndicatorEmpty;
	public GameObject IndicatorFull;

	public void SetIndictator(bool full)
	{
		if (full)
		{
			IndicatorEmpty.SetActive(false);
			IndicatorFull.SetActive(true);
		} else
		{
			IndicatorEmpty.SetActive(true);
			IndicatorFull.SetActive(false);
		}
	}
}
