/*
 * Holds serializable currency reward entries and totals their amounts.
 */
using UnityEngine;

[System.Serializable]
public struct OfferwallRewards {
	[System.Serializable]
	public struct RewardItem{
		public string currency;
		public int amount;
	}
	public RewardItem[] rewards;


	/// <summary>
	/// Sums every amount regardless of currency; an empty array gives 0.
	/// </summary>
	public int getSumRewards(){
		int sum = 0;
		foreach(RewardItem rewardItem in rewards){
			sum += rewardItem.amount;
		}
		return sum;
	}
}
