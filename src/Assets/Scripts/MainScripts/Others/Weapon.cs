/*
 * Extends the base weapon with upgrade levels and per-level bonus tables, and exposes each stat as
 * a computed property. Every getter starts from its Base value. For each upgrade type, it adds the
 * bonuses of all levels up to and including that type's current level. The sum is rebuilt on every
 * read.
 */
using System.Collections.Generic;

[System.Serializable]
public class Weapon : BaseWeapon
{
	/// <summary>
	/// Current level per upgrade type; it must hold every key of WeaponUpgrades, or the stat
	/// getters throw KeyNotFoundException.
	/// </summary>
	public Dictionary<Enums.Upgrade, int> UpgradeLevels;
	/// <summary>
	/// Upgrade type to a table of level number and the bonus granted at that level.
	/// </summary>
	public Dictionary<Enums.Upgrade, Dictionary<int, WeaponUpgrade>> WeaponUpgrades;


	/// <summary>
	/// Bonuses accumulate: with BaseDamage 10, Muzzle bonuses {1: +2, 2: +3, 3: +5} and Muzzle at
	/// level 2, levels 1 and 2 qualify and Damage is 15.
	/// </summary>
	public int Damage {
		get {
			var damage = BaseDamage;
			foreach (KeyValuePair<Enums.Upgrade, Dictionary<int, WeaponUpgrade>> item in WeaponUpgrades) {
				foreach (KeyValuePair<int, WeaponUpgrade> item1 in item.Value) {
					damage += (UpgradeLevels [item.Key] >= item1.Key) ? item1.Value.Damage : 0;
				}
			}
			return damage;
		}
	}	

	public int Range {
		get {
			var range = BaseRange;
			foreach (KeyValuePair<Enums.Upgrade, Dictionary<int, WeaponUpgrade>> item in WeaponUpgrades) {
				foreach (KeyValuePair<int, WeaponUpgrade> item1 in item.Value) {
					range += (UpgradeLevels [item.Key] >= item1.Key) ? item1.Value.Range : 0;
				}
			}
			return range;
		}
	}	

	public int Stability {
		get {
			var stability = BaseStability;
			foreach (KeyValuePair<Enums.Upgrade, Dictionary<int, WeaponUpgrade>> item in WeaponUpgrades) {
				foreach (KeyValuePair<int, WeaponUpgrade> item1 in item.Value) {
					stability += (UpgradeLevels [item.Key] >= item1.Key) ? item1.Value.Stability : 0;
				}
			}
			return stability;
		}
	}	

	public int MaxZoom {
		get {
			var maxZoom = BaseMaxZoom;
			foreach (KeyValuePair<Enums.Upgrade, Dictionary<int, WeaponUpgrade>> item in WeaponUpgrades) {
				foreach (KeyValuePair<int, WeaponUpgrade> item1 in item.Value) {
					maxZoom += (UpgradeLevels [item.Key] >= item1.Key) ? item1.Value.MaxZoom : 0;
				}
			}
			return maxZoom;
		}
	}	

	public int ClipSize {
		get {
			var clipSize = BaseClipSize;
			foreach (KeyValuePair<Enums.Upgrade, Dictionary<int, WeaponUpgrade>> item in WeaponUpgrades) {
				foreach (KeyValuePair<int, WeaponUpgrade> item1 in item.Value) {
					clipSize += (UpgradeLevels [item.Key] >= item1.Key) ? item1.Value.ClipSize : 0;
				}
			}
			return clipSize;
		}
	}	

	public float ReloadTime {
		get {
			var reloadTime = BaseReloadTime;
			foreach (KeyValuePair<Enums.Upgrade, Dictionary<int, WeaponUpgrade>> item in WeaponUpgrades) {
				foreach (KeyValuePair<int, WeaponUpgrade> item1 in item.Value) {
					reloadTime += (UpgradeLevels [item.Key] >= item1.Key) ? item1.Value.ReloadTime : 0;
				}
			}
			return reloadTime;
		}
	}	
}
