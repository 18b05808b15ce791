/*
 * Holds the string keys for stored player data and keeps encrypted copies of coins, cells, bought
 * games and skins in CryptoPlayerPrefs alongside the plain Save/Load values. Awake seeds the
 * encrypted store once and upgrades a version-1 store. loadPrefsFromKeychain copies encrypted
 * values over the plain ones. The update methods copy plain values back into the encrypted store.
 * Game and skin keys are built by appending an index to a prefix, so those prefixes and the
 * numbered keys must stay in step.
 */
using UnityEngine;

public class settings : MonoBehaviour {

	/// <summary>
	/// Store имеет 4 значения: 
		/// Unknown - приложение не играет на рынке., 
		/// AppleAppStore - приложение настроено на использование в iOS,
		/// GooglePlay - приложение настроено на использование в рынке Google play для Android,
		/// AmazonStore - приложение настроено на использование для Amazon магазина Android устройств.
	/// </summary>
	public enum Store
	{
		Unknown,
	    AppleAppStore,
	    GooglePlay,
	    AmazonStore
	}
	/// <summary>
	/// Получает значение Store для текущей платформы
	/// </summary>
	public static Store targetStore {
		// Only iPhone and Android players map to a store. Every other platform, including the
		// editor, gets Unknown, and this getter never returns AmazonStore.
		get {
			if(Application.platform == RuntimePlatform.IPhonePlayer) {
				return Store.AppleAppStore;
			} else if(Application.platform == RuntimePlatform.Android) {
				return Store.GooglePlay;
			} else {
				return Store.Unknown;
			}
			
		}
	}

	//Ключ, хранящий версию. Записываем в него curentVersion. Сделано для того, что если будет изменена структура записи инфы(обычные playerPrefs или в keychain.
	public static string keyVersion = "curentVer";
	/// <summary>
	/// Written under keyVersion. Awake raises a stored version of 1 to this value after moving the
	/// cell count into the encrypted store.
	/// </summary>
	public static int curentVersion = 2;
	public static string 		skinName			= "enderman_map";								//ключ для сохранения скина.
	/// <summary>
	/// playerProperties reads this flag to tell a first launch, which seeds default stats, from a
	/// later launch, which loads them.
	/// </summary>
	public static string		bilZapuskKey		= "bilZapuskKey";								// ключ "Этот залуск", сбрасывается при ламповом старте игры.
	#region keyCash and coins ключи для покупки и валюты.
	public static string		keyKolCoins			= "keyKolCoins";
	#endregion
	
	public static string		keyTonus			= "keyTonus";
	public static string		keyRadost			= "keyRadost";
	public static string		keySitost			= "keySitost";
	public static string		keyMyLevel			= "keyMyLevel";
	public static string		keyMyOpit			= "keyMyOpit";
	public static string		keyDirty			= "keyDirty";
	public static string		keyFromMiniGame		= "keyFromMiniGame";							// для того чтобы отследить с какой мини-игры пришел да))
	/// <summary>
	/// Holds the pause time as an invariant-culture string. It is parsed on launch or resume to get
	/// the minutes spent offline.
	/// </summary>
	public static string		keyQuitDateTime		= "keyQuitDateTime";
	/// <summary>
	/// Notification ids joined with ';'. Empty entries are skipped when the string is split back
	/// into ints.
	/// </summary>
	public static string		keyNotificationIds	= "keyNotificationIds";
	
	#region Games and skins data keys
	public static string		keyBuyGame			= "keyBuyGame";
	public static string		keyBuyGame1			= "keyBuyGame0";								// Catch.
	public static string		keyBuyGame2			= "keyBuyGame1";								// Kamasutra.
	public static string		keyBuyGame3			= "keyBuyGame2";								// Memory.
	public static string		keyBuyGame4			= "keyBuyGame3";								// Puzzle.
	//ключи для покупки скинов
	public static string		keySkin				= "Skin_";										// Просто скин.
	public static string		keySkin_0			= "Skin_0";
	public static string		keySkin_1			= "Skin_1";
	public static string		keySkin_2			= "Skin_2";
	public static string		keySkin_3			= "Skin_3";
	public static string		keySkin_4			= "Skin_4";
	public static string		keySkin_5			= "Skin_5";
	public static string		keySkin_6			= "Skin_6";
	public static string		keySkin_7			= "Skin_7";
	public static string		keySkin_8			= "Skin_8";
	public static string		keySkin_9			= "Skin_9";
	public static string		keySkin_10			= "Skin_10";
	public static string		keySkin_11			= "Skin_11";
	public static string		keySkin_12			= "Skin_12";
	public static string		keySkin_13			= "Skin_13";
	public static string		keySkin_14			= "Skin_14";
	#endregion
	
	public static string		curentRoom			= "curentRoom";
	
	public static string		keyIsPorogTonusa 	= "keyIsPorogTonusa";
	
	public static string		keyIsPorogRadosti  = "keyIsPorogRadosti";
	
	public static string		keyIsPorogSitosti  = "keyIsPorogSitosti";

	public static string		keyIsSleeping		= "keyIsSleeping";
	
	#region Record keys
	public static string		keyMaxScoreMemoryGame		= "keyMaxScoreMemoryGame";
	public static string		keyMaxHight					= "keyMaxHight";
	public static string		keyMinTimePuzzle			= "keyMinTimePuzzle";
	public static string		keyMaxScorePuzzle			= "keyMaxScorePuzzle";
	#endregion
	
	#region Keychain keys
	public static string		keyKeychainKolCoins			= "keyKeychainKolCoins";
	
	/// <summary>
	/// Prefix only: the game loops append 1 to 4, which produces keyKeychainGame1 to
	/// keyKeychainGame4.
	/// </summary>
	public static string		keyKeychainGame				= "keyKeychainGame";
	public static string		keyKeychainGame1			= "keyKeychainGame1";
	public static string		keyKeychainGame2			= "keyKeychainGame2";
	public static string		keyKeychainGame3			= "keyKeychainGame3";
	public static string		keyKeychainGame4			= "keyKeychainGame4";
	//ключи для покупки скинов
	public static string		keychainKeySkin_		= "KeychainSkin_";										// Просто скин.
	public static string		keychainKeySkin_0	= "KeychainSkin_0";
	public static string		keychainKeySkin_1	= "KeychainSkin_1";
	public static string		keychainKeySkin_2	= "KeychainSkin_2";
	public static string		keychainKeySkin_3	= "KeychainSkin_3";
	public static string		keychainKeySkin_4	= "KeychainSkin_4";
	public static string		keychainKeySkin_5	= "KeychainSkin_5";
	public static string		keychainKeySkin_6	= "KeychainSkin_6";
	public static string		keychainKeySkin_7	= "KeychainSkin_7";
	public static string		keychainKeySkin_8	= "KeychainSkin_8";
	public static string		keychainKeySkin_9	= "KeychainSkin_9";
	public static string		keychainKeySkin_10	= "KeychainSkin_10";
	public static string		keychainKeySkin_11	= "KeychainSkin_11";
	public static string		keychainKeySkin_12	= "KeychainSkin_12";
	public static string		keychainKeySkin_13	= "KeychainSkin_13";
	public static string		keychainKeySkin_14	= "KeychainSkin_14";
	
	//Деньги Эндерика
	public static string		keychainKeyCells	= "keychainKeyCells";
	#endregion 
	
	/// <summary>
	/// The first branch runs only when no version key exists, and it writes curentVersion. So on a
	/// fresh install the version-1 check that follows is false and does not run.
	/// </summary>
	void Awake() {
		if(!CryptoPlayerPrefs.HasKey(keyVersion)) {
			//если ключа версии не существует, то изначально делаем обнуление информации в Keychain.
			CryptoPlayerPrefs.SetInt(keyVersion, curentVersion);
			// Fresh defaults: 100 coins, game 1 owned, games 2 to 4 not owned, skins 0 to 3 owned
			// and the rest locked.
			CryptoPlayerPrefs.SetInt(keyKeychainKolCoins, 100);
			CryptoPlayerPrefs.SetInt(keyKeychainGame1, 1);
			CryptoPlayerPrefs.SetInt(keyKeychainGame2, 0);
			CryptoPlayerPrefs.SetInt(keyKeychainGame3, 0);
			CryptoPlayerPrefs.SetInt(keyKeychainGame4, 0);
			CryptoPlayerPrefs.SetInt(keychainKeySkin_0, 1);
			CryptoPlayerPrefs.SetInt(keychainKeySkin_1, 1);
			CryptoPlayerPrefs.SetInt(keychainKeySkin_2, 1);
			CryptoPlayerPrefs.SetInt(keychainKeySkin_3, 1);
			CryptoPlayerPrefs.SetInt(keychainKeySkin_4, 0);
			CryptoPlayerPrefs.SetInt(keychainKeySkin_5, 0);
			CryptoPlayerPrefs.SetInt(keychainKeySkin_6, 0);
			CryptoPlayerPrefs.SetInt(keychainKeySkin_7, 0);
			CryptoPlayerPrefs.SetInt(keychainKeySkin_8, 0);
			CryptoPlayerPrefs.SetInt(keychainKeySkin_9, 0);
			CryptoPlayerPrefs.SetInt(keychainKeySkin_10, 0);
			CryptoPlayerPrefs.SetInt(keychainKeySkin_11, 0);
			CryptoPlayerPrefs.SetInt(keychainKeySkin_12, 0);
			CryptoPlayerPrefs.SetInt(keychainKeySkin_13, 0);
			CryptoPlayerPrefs.SetInt(keychainKeySkin_14, 0);
			CryptoPlayerPrefs.SetInt(keychainKeyCells, 1); //Задаем отключенному записи эндерика значение 1 только если записей в keychain ещё не было.
		}
		// Only a store marked version 1 gets here. Its cell count is taken from the plain
		// "UserCels" value before plain data is next overwritten from the encrypted store.
		if(CryptoPlayerPrefs.GetInt(keyVersion) == 1) {
			//Устанавливаем метку версии
			CryptoPlayerPrefs.SetInt(keyVersion, curentVersion);
			//Получаем число кеша из обычного хранилища и записываем его в keychain
			CryptoPlayerPrefs.SetInt(keychainKeyCells, Load.LoadInt("UserCels"));
		}
	}
	
	#region Load&Save
	public static void loadPrefsFromKeychain() {
		// The encrypted values overwrite the plain ones, so the encrypted store decides coins and
		// ownership. playerProperties calls this before it reads kolMonet. Any nonzero ownership
		// value counts as owned.
		Save.SaveInt(keyKolCoins, CryptoPlayerPrefs.GetInt(keyKeychainKolCoins));
		Save.SaveInt("UserCels", CryptoPlayerPrefs.GetInt(keychainKeyCells));
		for(int i=1; i<5; i++) {
			if(CryptoPlayerPrefs.GetInt(keyKeychainGame + i) == 0) {
				Save.SaveBool(keyBuyGame + i, false);
			} else {
				Save.SaveBool(keyBuyGame + i, true);
			}
		}
		
		for(int i = 0; i < 15; i++) {
			if(CryptoPlayerPrefs.GetInt(keychainKeySkin_ + i) == 0 ) {
				Save.SaveBool(keySkin + i, false); 
			} else {
				Save.SaveBool(keySkin + i, true);
			}
		}
	}
	/// <summary>
	/// Copies the plain "UserCels" value into the encrypted store. This is the reverse direction of
	/// loadPrefsFromKeychain.
	/// </summary>
	public static void updateKeychainCels() {
		CryptoPlayerPrefs.SetInt(keychainKeyCells, Load.LoadInt("UserCels"));
	}
	/// <summary>
	/// Reads the coin count back from plain storage, not from memory. Callers must save keyKolCoins
	/// first, as playerProperties does before each call.
	/// </summary>
	public static void updateKeychainCoins() {
		CryptoPlayerPrefs.SetInt(keyKeychainKolCoins, Load.LoadInt(keyKolCoins));
	}
	
	/// <summary>
	/// Writes 1 for a bought game and 0 otherwise, which matches how loadPrefsFromKeychain reads
	/// these values.
	/// </summary>
	public static void updateKeychainAllGame() {
		for(int i=1; i<5; i++) {
			if(Load.LoadBool(keyBuyGame + i)) {
				CryptoPlayerPrefs.SetInt(keyKeychainGame + i, 1);
			} else {
				CryptoPlayerPrefs.SetInt(keyKeychainGame + i, 0);
			}
		}
		
	}
	
	/// <summary>
	/// Same 1/0 mapping for all 15 skins, indexes 0 to 14.
	/// </summary>
	public static void updateKeychainAllSkin() {
		for(int i=0; i<15; i++) {
			if(Load.LoadBool(keySkin + i)) {
				CryptoPlayerPrefs.SetInt(keychainKeySkin_ + i, 1);
			} else {
				CryptoPlayerPrefs.SetInt(keychainKeySkin_ + i, 0);
			}
		}
	}
 #endregion
}
