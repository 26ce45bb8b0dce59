using UnityEngine;

/// <summary>
/// Talks to the ad network and the store's billing for the menu, on the object tagged ads_obj.
/// </summary>
public class ads_calling : MonoBehaviour {

	public string video_placement = "video";
	public string reward_placement = "rewardedVideo";
	public string remove_ads_product = "remove_ads";

	GameObject reward_receiver;

	public bool is_reward_avail()
	{
		return Advertisement.IsReady(reward_placement);
	}

	/// <summary>
	/// A finished rewarded video calls give_the_coins on the receiver.
	/// </summary>
	public void show_reward(GameObject receiver)
	{
		reward_receiver = receiver;
		ShowOptions options = new ShowOptions();
		options.resultCallback = reward_result;
		Advertisement.Show(reward_placement, options);
	}

	void reward_result(ShowResult result)
	{
		if (result == ShowResult.Finished)
			reward_receiver.SendMessage("give_the_coins");
	}

	public void start_ad_dev()
	{
		if (PlayerPrefs.GetInt(remove_ads_product) == 0 && Advertisement.IsReady(video_placement))
			Advertisement.Show(video_placement, null);
	}

	public void buy_remove_ads()
	{
		Billing.Purchase(remove_ads_product, remove_ads_result);
	}

	void remove_ads_result(bool paid)
	{
		if (paid)
			PlayerPrefs.SetInt(remove_ads_product, 1);
	}
}
