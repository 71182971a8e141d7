/*
 * Player that keeps every base default, so it declines all trade offers.
 */
using UnityEngine;

public class OnlinePlayer : AbstractPlayer
{
	public OnlinePlayer ()
	{
	}
}
