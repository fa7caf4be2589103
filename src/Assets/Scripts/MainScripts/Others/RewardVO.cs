/*
 * Serializable pair of coin and energy amounts granted as a mission reward.
 */
using UnityEngine;

[System.Serializable]
public class RewardVO
{
	public int Coin;
	public int Energy;
}
