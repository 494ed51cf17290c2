/*
 * Reads and writes saved progress through PlayerPrefs: purchases, equipped items, the selected
 * player, the level, cash and one-way flags. When a key has never been saved, each getter returns
 * its own default. Most getters default to 0, while outfit, current player and level default to 1
 * and cash defaults to 100. Clothing, mask, weapon, remove-ads, weapon-equipped and combo setters
 * can only write 1, so nothing here clears those flags.
 */
using UnityEngine;

public class GameData : MonoBehaviour {

	/// <summary>
	/// The string values are the keys stored on the device, so changing one makes earlier saved
	/// data unreachable under the new key.
	/// </summary>
	public const string currentLevel = "currentLevel";
	public const string TotalReward = "TotalReward";
	public const string rateUs = "rateUs";
	public const string RemoveAds = "RemoveAds";
	public const string weaponEquipped = "weaponEquipped";
	public const string specialBtn = "specialBtn";
	public const string rifleEquipped = "rifleEquipped";
	public const string pistolEquipped = "pistolEquipped";
	public const string bazookaEquipped = "bazookaEquipped";
	public const string batEquipped = "batEquipped";
	public const string riflePurchased = "riflePurchased";
	public const string pistolPurchased = "pistolPurchased";
	public const string bazookaPurchased = "bazookaPurchased";
	public const string batPurchased = "batPurchased";
	public const string totalCash = "totalCash";
	/// <summary>
	/// The stored key is "_player", not the constant's own name.
	/// </summary>
	public const string PlayerInPlay = "_player";
	public const string OutfitPurchased = "outfitPurchased";
	public const string MaskPurchased = "maskPurchased";
	public const string OutfitEquipped = "OutfitEquipped";
	public const string MaskEquipped = "MaskEquipped";


	/// <summary>
	/// Clothing and mask flags use literal key strings rather than the constants above. Each getter
	/// reads 1 once its item is bought and 0 before that.
	/// </summary>
	public static void SetJacket() => PlayerPrefs.SetInt("JacketPurchased", 1);

	public static int GetJacket() => PlayerPrefs.GetInt("JacketPurchased", 0);

	public static void SetBlueShirt() => PlayerPrefs.SetInt("BlueShirtPurchased", 1);

	public static int GetBlueShirt() => PlayerPrefs.GetInt("BlueShirtPurchased", 0);

	public static void SetOpenShirt() => PlayerPrefs.SetInt("OpenShirtPurchased", 1);

	public static int GetOpenShirt() => PlayerPrefs.GetInt("OpenShirtPurchased", 0);

	public static void SetFloralShirt() => PlayerPrefs.SetInt("FloralShirtPurchased", 1);

	public static int GetFloralShirt() => PlayerPrefs.GetInt("FloralShirtPurchased", 0);

	public static void SetCatMask() => PlayerPrefs.SetInt("CatMaskPurchased", 1);

	public static int GetCatMask() => PlayerPrefs.GetInt("CatMaskPurchased", 0);

	public static void SetBuddhaMask() => PlayerPrefs.SetInt("BuddhaMaskPurchased", 1);

	public static int GetBuddhaMask() => PlayerPrefs.GetInt("BuddhaMaskPurchased", 0);

	public static void SetSawMask() => PlayerPrefs.SetInt("SawMaskPurchased", 1);

	public static int GetSawMask() => PlayerPrefs.GetInt("SawMaskPurchased", 0);

	public static void SetJokerMask() => PlayerPrefs.SetInt("JokerMaskPurchased", 1);

	public static int GetJokerMask() => PlayerPrefs.GetInt("JokerMaskPurchased", 0);

	public static void SetSkullMask() => PlayerPrefs.SetInt("SkullMaskPurchased", 1);

	public static int GetSkullMask() => PlayerPrefs.GetInt("SkullMaskPurchased", 0);

	public static void SetDevilMask() => PlayerPrefs.SetInt("DevilMaskPurchased", 1);

	public static int GetDevilMask() => PlayerPrefs.GetInt("DevilMaskPurchased", 0);

	/// <summary>
	/// On a fresh save, outfit 1 and mask 0 are reported as equipped.
	/// </summary>
	public static void SetOutfitEquipped(int value) => PlayerPrefs.SetInt(OutfitEquipped, value);

	public static int GetOutfitEquipped() => PlayerPrefs.GetInt(OutfitEquipped, 1);

	public static void SetMaskEquipped(int value) => PlayerPrefs.SetInt(MaskEquipped, value);

	public static int GetMaskEquipped() => PlayerPrefs.GetInt(MaskEquipped, 0);

	/// <summary>
	/// The current player defaults to 1. The three character purchase setters below accept any int
	/// rather than only 1.
	/// </summary>
	public static void SetCurrentPlayer(int value) => PlayerPrefs.SetInt(PlayerInPlay, value);

	public static int GetCurrentPlayer() => PlayerPrefs.GetInt(PlayerInPlay, 1);

	public static void SetMichealPurchaseStatus(int value) => PlayerPrefs.SetInt("MichealPurchased", value);

	public static int GetMichealPurchaseStatus() => PlayerPrefs.GetInt("MichealPurchased", 0);

	public static void SetTrevorPurchaseStatus(int value) => PlayerPrefs.SetInt("TrevorPurchased", value);

	public static int GetTrevorPurchaseStatus() => PlayerPrefs.GetInt("TrevorPurchased", 0);

	public static void SetFranklinPurchaseStatus(int value) => PlayerPrefs.SetInt("FranklinPurchased", value);

	public static int GetFranklinPurchaseStatus() => PlayerPrefs.GetInt("FranklinPurchased", 0);

	/// <summary>
	/// Each weapon has its own purchase flag and its own equipped flag. Because the equipped flags
	/// are independent, several weapons can read as equipped at the same time.
	/// </summary>
	public static void SetRifleStatus() => PlayerPrefs.SetInt(riflePurchased, 1);

	public static int GetRifleStatus() => PlayerPrefs.GetInt(riflePurchased, 0);

	public static void SetPistolStatus() => PlayerPrefs.SetInt(pistolPurchased, 1);

	public static int GetPistolStatus() => PlayerPrefs.GetInt(pistolPurchased, 0);

	public static void SetBatStatus() => PlayerPrefs.SetInt(batPurchased, 1);

	public static int GetBatStatus() => PlayerPrefs.GetInt(batPurchased, 0);

	public static void SetBazookaStatus() => PlayerPrefs.SetInt(bazookaPurchased, 1);

	public static int GetBazookaStatus() => PlayerPrefs.GetInt(bazookaPurchased, 0);

	public static void SetRifleEquipped() => PlayerPrefs.SetInt(rifleEquipped, 1);

	public static int GetRifleEquipped() => PlayerPrefs.GetInt(rifleEquipped, 0);

	public static void SetPistolEquipped() => PlayerPrefs.SetInt(pistolEquipped, 1);

	public static int GetPistolEquipped() => PlayerPrefs.GetInt(pistolEquipped, 0);

	public static void SetBatEquipped() => PlayerPrefs.SetInt(batEquipped, 1);

	public static int GetBatEquipped() => PlayerPrefs.GetInt(batEquipped, 0);

	public static void SetBazookaEquipped() => PlayerPrefs.SetInt(bazookaEquipped, 1);

	public static int GetBazookaEquipped() => PlayerPrefs.GetInt(bazookaEquipped, 0);

	public static int GetCurrentLevel() => PlayerPrefs.GetInt(currentLevel, 1);

	public static void SetCurrentLevel(int value)
	{
		// Values above 10 are dropped without notice; for example, SetCurrentLevel(11) leaves the
		// stored level unchanged. Values of 10 or less, including zero and negatives, are written.
		if (value <= 10)
			PlayerPrefs.SetInt(currentLevel, value);
	}

	public static int GetCash() => PlayerPrefs.GetInt(totalCash, 100);

	public static void SetCash(int value) => PlayerPrefs.SetInt(totalCash, value);

	public static int GetRateUsStatus() => PlayerPrefs.GetInt(rateUs, 0);

	/// <summary>
	/// Unlike the other setters, this writes through Preferences.Instance.RateUs rather than
	/// calling PlayerPrefs directly.
	/// </summary>
	public static void SetRateUs() => Preferences.Instance.RateUs = 1;

	public static int GetRemoveAdsStatus() => PlayerPrefs.GetInt(RemoveAds, 0);

	public static void SetRemoveAdsStatus() => PlayerPrefs.SetInt(RemoveAds, 1);

	public static int GetWeaponEquipped() => PlayerPrefs.GetInt(weaponEquipped, 0);

	public static void SetWeaponEquipped() => PlayerPrefs.SetInt(weaponEquipped, 1);

	public static int GetComboButton() => PlayerPrefs.GetInt(specialBtn, 0);

	public static void SetComboButton() => PlayerPrefs.SetInt(specialBtn, 1);
}
