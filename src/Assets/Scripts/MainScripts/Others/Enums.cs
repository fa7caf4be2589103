/*
 * Groups the game's enum types with a generic string-to-enum parser.
 */
using UnityEngine;

public class Enums {
	
	
	/// <summary>
	/// Parsing ignores case, so ParseEnum&lt;CoinType&gt;("diamond") yields CoinType.Diamond; an
	/// unknown name throws ArgumentException.
	/// </summary>
	public static T ParseEnum<T> (string value)
	{
		return (T) System.Enum.Parse(typeof(T), value, true);
	}
	public enum Screen{
		Splash,
		MainMenu,
		Weapon,
		WeaponUpgrade,
		WeaponBuy,
		Mission,
		Game
	}
	public enum Action{
		Spawn,
		Walk,
		Run,
		Wait,
		Speak
	}
	public enum CoinType{
		Gold,
		Diamond
	}
	
	public enum Upgrade{
		Muzzle,
		Ammo,
		Body,
		Grip,
		Scope,
		Clip
	}
	public enum GameOverType{
		Escaped,
		Timing,
		CitizenDead
	}
	
}
