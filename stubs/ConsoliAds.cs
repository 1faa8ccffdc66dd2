// Stand-in for the ConsoliAds ad service: it shows no ad. It logs and keeps each slot asked for,
// and hands out its two links as settings.
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds
{
	public static readonly ConsoliAds Instance = new ConsoliAds();

	public string rateUsUrl = "https://example.com/rate-us";
	public string moreFunUrl = "https://example.com/more-fun";
	public readonly List<int> shownSlots = new List<int>();

	public void ShowAd(int slot)
	{
		Debug.Log("ConsoliAds stand-in: no ad shown for slot " + slot);
		shownSlots.Add(slot);
	}

	public string RateUsURL() { return rateUsUrl; }

	public string MoreFunURL() { return moreFunUrl; }
}
