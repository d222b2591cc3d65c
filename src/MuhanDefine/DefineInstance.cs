/*
 * Holds the client's global settings and the helpers screens use for scene loading, bundle
 * loading, portrait caching, profile images and touch timing, reached through static fields and
 * the lazily made Define.Instance. initialize must run first. It creates the data folder, loads
 * localization text and ExternValue, reads the stored options into static fields and applies the
 * frame rate. Bundle files under dataPath are opened and unloaded on every load, and only
 * portraits stay in memory, in a dictionary that RemoveAllPortraitDictionary clears. Profile
 * images are files in a Profile subfolder, named from their url.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using SytaLin;
using BraveRix;

namespace MuhanDefine
{
	/// <summary>
	/// The client's shared settings, paths and helpers. Options live in PlayerPrefs under their own
	/// field names; asset bundles are read from dataPath.
	/// </summary>
	public class Define
	{
		public enum SocialType
		{
			eFacebook,
		}

		/// <summary>
		/// Mission type 4 is the one left out of the completed-mission count (see UIPanelMain).
		/// </summary>
		public enum missionType
		{
			eConnect = 4,
		}

		public enum eProgressType
		{
			ePrograss_Rewarded = 3,
		}

		/// <summary>
		/// Team sizes: the ranking arena team holds five members, the other two kinds three.
		/// </summary>
		public const int MaxCharacterJoinCount = 3;
		public const int MaxPvPBattleJoinCount = 3;
		public const int MaxCharacterJoinRankingArenaCount = 5;

		public const int client_version = 139;
		/// <summary>
		/// initialize loads it from PlayerPrefs under the key GetPlayerPrefsResourceTag returns,
		/// and it stays 0 when nothing is stored.
		/// </summary>
		public static int resource_version = 0;
		public static bool isReviewServer = false;
		public static eStoreType StoreType = eStoreType.eStoreType_Android;
		public static string GameServerURL = string.Empty;
		public static string CommunityServerURL = string.Empty;
		public static string ChattingServerURL = string.Empty;

		/// <summary>
		/// Set by SubmitScreenRatio to the loaded level's name; it stays empty until some scene
		/// root has called that.
		/// </summary>
		public static string _currentScene = string.Empty;
		public static string _RegDeviceGUID = string.Empty;
		public static bool _isSocialBoast = false;
		public static bool _isEnableBoastTimer = false;

		/// <summary>
		/// Options kept as ints that default to 1, both here and when read_globaldata finds no
		/// stored value.
		/// </summary>
		public static int _isBGMPlay = 1;
		public static int _isSoundEffect = 1;
		public static int _isStayOnScreen = 1;
		public static int _isPushNotificationStaminaFull = 1;
		public static int _isPushNotificationArenaResult = 1;
		public static int _isFreeGiftNotification = 1;
		public static int _isMyPhotoShow = 1;
		public static int _isReceiveKakao = 1;
		public static int _FrameRateIndex = 0;

		/// <summary>
		/// _FrameRateIndex picks the target rate: 0 gives 60 frames per second, 1 gives 45 and 2
		/// gives 30.
		/// </summary>
		static readonly int[] FrameRates = new int[3] { 60, 45, 30 };

		/// <summary>
		/// Built anew on every get. initialize creates the folder, and every bundle and profile
		/// path is formed under it.
		/// </summary>
		public static string dataPath
		{
			get { return Application.persistentDataPath + "/Data"; }
		}

		/// <summary>
		/// A Korean system language selects Korean text and any other falls back to English, so
		/// initialize loads Localization/Korean or Localization/English.
		/// </summary>
		public static string LocalizationLanguage
		{
			get { return (Application.systemLanguage == SystemLanguage.Korean) ? "Korean" : "English"; }
		}

		static Define m_instance;
		/// <summary>
		/// Created on first access with default field values. Nothing is loaded until initialize is
		/// called.
		/// </summary>
		public static Define Instance
		{
			get
			{
				if (m_instance == null)
				{
					m_instance = new Define();
				}
				return m_instance;
			}
		}

		public bool isTestMode = false;
		public int loadingLevel = -1;
		/// <summary>
		/// Also serves as initialize's run-once flag: once it is set, later initialize calls only
		/// recreate the folder.
		/// </summary>
		public KeyTextReader ExternValue;
		public SocialType m_eSocialType = SocialType.eFacebook;

		public int MaxCharacterCount;
		public int MaxEquipmentCount;
		public int MaxRuneInvCount;
		public bool InGameSpeed;
		public bool InGamePlayerAutoBattle;

		/// <summary>
		/// Portrait cache keyed by bundle and file name, for example portraitData.ab/1001.png.
		/// </summary>
		Dictionary<string, Texture> m_dicPortrait = new Dictionary<string, Texture>();
		/// <summary>
		/// Held time per collider, kept by GetCollideTouchTime; an entry stays in the dictionary
		/// once added.
		/// </summary>
		Dictionary<Collider, float> m_dicCollideTouchTime = new Dictionary<Collider, float>();

		/// <summary>
		/// Directory.CreateDirectory does nothing when dataPath already exists, so it runs on every
		/// call. Localization is loaded before ExternValue and the options, and resource_version is
		/// read last.
		/// </summary>
		public void initialize()
		{
			Directory.CreateDirectory(dataPath);
			if (ExternValue == null)
			{
				KeyTextReader.Instance.Load("Localization/" + LocalizationLanguage);
				ExternValue = new KeyTextReader(Resources.Load("ExternValue") as TextAsset);
				read_globaldata();
				resource_version = PlayerPrefs.GetInt(GetPlayerPrefsResourceTag(), 0);
			}
		}

		public void read_globaldata()
		{
			_isBGMPlay = PlayerPrefs.GetInt("_isBGMPlay", 1);
			_isSoundEffect = PlayerPrefs.GetInt("_isSoundEffect", 1);
			_isStayOnScreen = PlayerPrefs.GetInt("_isStayOnScreen", 1);
			_isPushNotificationStaminaFull = PlayerPrefs.GetInt("_isPushNotificationStaminaFull", 1);
			_isPushNotificationArenaResult = PlayerPrefs.GetInt("_isPushNotificationArenaResult", 1);
			_isFreeGiftNotification = PlayerPrefs.GetInt("_isFreeGiftNotification", 1);
			_isMyPhotoShow = PlayerPrefs.GetInt("_isMyPhotoShow", 1);
			_isReceiveKakao = PlayerPrefs.GetInt("_isReceiveKakao", 1);
			_FrameRateIndex = PlayerPrefs.GetInt("_FrameRateIndex", 0);
			// The rate applies at once, so a saved index takes effect as soon as the options are
			// read.
			Application.targetFrameRate = FrameRates[_FrameRateIndex];
		}

		/// <summary>
		/// Fixed key under which initialize reads resource_version.
		/// </summary>
		public string GetPlayerPrefsResourceTag()
		{
			return "ResourceVersion";
		}

		public SystemLanguage GetSystemLanguage()
		{
			return Application.systemLanguage;
		}

		// ----- scenes

		public void LoadSceneLevel(string sceneName)
		{
			Application.LoadLevel(sceneName);
		}

		public void LoadSceneLevelWithFadeOut(string sceneName, float fadeOutTime, float fadeInTime, Color color)
		{
			AutoFadeLevel.LoadLevel(sceneName, fadeOutTime, fadeInTime, color);
		}

		/// <summary>
		/// Letterboxes the cameras to the 960x640 layout the UI is made for. Every scene root calls it in
		/// Awake, so it also records the scene as _currentScene.
		/// </summary>
		public void SubmitScreenRatio(Camera[] cameras)
		{
			_currentScene = Application.loadedLevelName;
			// On a 1920x1080 screen the ratio is 1.78, wider than 1.5, so each camera gets width
			// 1.5/1.78 = 0.84 and x = 0.08, with bars left and right. On a 1024x768 screen the
			// ratio is 1.33, so height becomes 0.89 and y = 0.06, with bars top and bottom. An
			// exact 3:2 screen takes the else branch, with height 1 and y 0.
			float targetRatio = 960.0f / 640.0f;
			float screenRatio = (float)Screen.width / (float)Screen.height;
			Rect rect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
			if (screenRatio > targetRatio)
			{
				rect.width = targetRatio / screenRatio;
				rect.x = (1.0f - rect.width) * 0.5f;
			}
			else
			{
				rect.height = screenRatio / targetRatio;
				rect.y = (1.0f - rect.height) * 0.5f;
			}
			// Every camera gets the same rect, so cameras passed together stay aligned.
			foreach (Camera camera in cameras)
			{
				camera.rect = rect;
			}
		}

		// ----- asset bundles under dataPath

		T LoadFromAssetBundle<T>(string fileName, string bundleName) where T : UnityEngine.Object
		{
			// The bundle file is opened on every call and unloaded right after with false, which
			// releases the bundle but keeps the loaded asset. A missing file returns null, and so
			// does an asset that is absent or not of type T, because of the as cast.
			AssetBundle bundle = AssetBundle.CreateFromFile(dataPath + "/" + bundleName);
			if (bundle == null)
				return null;
			T asset = bundle.Load(fileName) as T;
			bundle.Unload(false);
			return asset;
		}

		public GameObject LoadPrefabFromAssetBundle(string fileName, string bundleName)
		{
			return LoadFromAssetBundle<GameObject>(fileName, bundleName);
		}

		public Texture LoadTextureFromAssetBundle(string fileName, string bundleName)
		{
			return LoadFromAssetBundle<Texture>(fileName, bundleName);
		}

		public Texture[] LoadTexturesFromAssetBundle(string[] fileNames, string bundleName)
		{
			// Opens the bundle once per name. The result has the length and order of fileNames,
			// with null for any file that fails to load.
			return Array.ConvertAll(fileNames, fileName => LoadTextureFromAssetBundle(fileName, bundleName));
		}

		public void LoadAudioClipFromAssetBundle(string fileName, string bundleName, out AudioClip clip)
		{
			clip = LoadFromAssetBundle<AudioClip>(fileName, bundleName);
		}

		public void PlayAudioClipAssetBundle(string fileName)
		{
			AudioClip clip;
			LoadAudioClipFromAssetBundle(fileName, "OutgameSound.ab", out clip);
			AudioManager.Instance.PlayAudioClip(clip);
		}

		public void PlayCharacterSpeech(iCharacterInfo info)
		{
			// Loads the character's appearanceVoice from IngameSound.ab and plays it at the volume
			// in its sound data; nothing plays when the clip cannot be loaded.
			iCharacterSound sound = StaticData.Instance.get_CharacterSound(info.CharID);
			AudioClip clip;
			LoadAudioClipFromAssetBundle(sound.appearanceVoice, "IngameSound.ab", out clip);
			if (clip != null)
			{
				AudioManager.Instance.PlayAudioClip(clip, false, true, sound.appearanceVoiceVolume);
			}
		}

		/// <summary>
		/// Character models, weapons and animator controllers share the bundle "character" + AssetID.
		/// </summary>
		public GameObject CreateObjectFromAssets(string assetID, string name)
		{
			// For assetID 12 the bundle is character12.ab. The loaded prefab is instantiated into
			// the scene and that copy is returned, or null when loading failed.
			GameObject prefab = LoadFromAssetBundle<GameObject>(name, "character" + assetID + ".ab");
			return (prefab == null) ? null : (GameObject)UnityEngine.Object.Instantiate(prefab);
		}

		public GameObject CreateWeaponFromAssets(string assetID, string name)
		{
			return CreateObjectFromAssets(assetID, name);
		}

		/// <summary>
		/// Returns the controller asset itself, not an instance.
		/// </summary>
		public RuntimeAnimatorController CreateCharacterAnimatorController(string assetID, string name)
		{
			return LoadFromAssetBundle<RuntimeAnimatorController>(name, "character" + assetID + ".ab");
		}

		public UIPanel CreateUIPanelPrefabs(Transform parent, GameObject prefab, Vector3 position)
		{
			// Setting transform.parent keeps the world position and scale, so the local position
			// and a unit scale are set afterwards to place the panel in parent space. Returns the
			// UIPanel on the prefab root, or null when it has none.
			GameObject panel = (GameObject)UnityEngine.Object.Instantiate(prefab);
			panel.transform.parent = parent;
			panel.transform.localPosition = position;
			panel.transform.localScale = Vector3.one;
			return panel.GetComponent<UIPanel>();
		}

		public UIPanel CreateUIPanelPrefabs(Transform parent, string path, Vector3 position)
		{
			// Loads from Resources rather than a bundle; the cast needs the asset at path to be a
			// GameObject.
			return CreateUIPanelPrefabs(parent, (GameObject)Resources.Load(path), position);
		}

		public void changeLayersRecursively(GameObject go, int layer)
		{
			// Walks the hierarchy depth first, so every descendant ends on the same layer.
			go.layer = layer;
			foreach (Transform child in go.transform)
			{
				changeLayersRecursively(child.gameObject, layer);
			}
		}

		// ----- portraits and icons

		Texture GetCachedTexture(string fileName, string bundleName)
		{
			// A miss loads from the bundle and stores the result, null included. A missing texture
			// is then not retried until RemoveAllPortraitDictionary clears the cache.
			string key = bundleName + "/" + fileName;
			Texture texture;
			if (m_dicPortrait.TryGetValue(key, out texture) == false)
			{
				texture = LoadTextureFromAssetBundle(fileName, bundleName);
				m_dicPortrait[key] = texture;
			}
			return texture;
		}

		public void RemoveAllPortraitDictionary()
		{
			m_dicPortrait.Clear();
		}

		public Texture GetPortrait(string strCharID)
		{
			// GetPortrait and GetPortraitDeck read different bundles, so one ID has two cache
			// entries, such as portraitData.ab/1001.png and portraitDeckData.ab/1001.png.
			return GetCachedTexture(strCharID + ".png", "portraitData.ab");
		}

		public Texture GetPortraitDeck(string strCharID)
		{
			return GetCachedTexture(strCharID + ".png", "portraitDeckData.ab");
		}

		public string GetCharPortraitName(int grade, string strCharID)
		{
			return strCharID + ".png";
		}

		public Texture GetCharPortrait(int grade, string strCharID, bool isSmall = false)
		{
			// isSmall picks the deck bundle, so these results share cache entries with GetPortrait
			// and GetPortraitDeck.
			return GetCachedTexture(GetCharPortraitName(grade, strCharID), isSmall ? "portraitDeckData.ab" : "portraitData.ab");
		}

		public Texture GetEquipIcon(int id)
		{
			// IDs are zero-padded to four digits, so 37 loads 0037.png. These icons are not
			// cached, and each call opens the bundle again.
			return LoadTextureFromAssetBundle(id.ToString("D4") + ".png", "equipmentData.ab");
		}

		public Texture GetSkillIcon(string iconName)
		{
			return LoadTextureFromAssetBundle(iconName + ".png", "equipmentData.ab");
		}

		public string GetSkillBGImageName(ref iSkillInfo info)
		{
			return info.IconID;
		}

		public string GetSkillBadgeImageName(ref iSkillInfo info, int elementalType)
		{
			return string.Empty;
		}

		public Texture GetSpecialActMainIcon(int assetID)
		{
			// Asset ID 5 loads Act5.png.
			return LoadTextureFromAssetBundle("Act" + assetID + ".png", "specialActMainIcon.ab");
		}

		public Color GetColorCharacterElementType(int elementalType)
		{
			return Color.white;
		}

		/// <summary>
		/// The same colours UIPanelInventoryMain.SetEquipTypeColor gives each equipment type.
		/// </summary>
		public Color GetColorEquipType(int equipType)
		{
			// Pants and accessories share one colour, and any type not listed gets white.
			switch (equipType)
			{
			case (int)SytaLin.EEQUIP_TYPE.eEquipType_Jacket: return new Color(161.0f / 255.0f, 37.0f / 255.0f, 0);
			case (int)SytaLin.EEQUIP_TYPE.eEquipType_Pants:
			case (int)SytaLin.EEQUIP_TYPE.eEquipType_Accessary: return new Color(1.0f / 255.0f, 66.0f / 255.0f, 141.0f / 255.0f);
			case (int)SytaLin.EEQUIP_TYPE.eEquipType_Vehicle: return new Color(40.0f / 255.0f, 111.0f / 255.0f, 0);
			case (int)SytaLin.EEQUIP_TYPE.eEquipType_NightSnack: return new Color(119.0f / 255.0f, 41.0f / 255.0f, 169.0f / 255.0f);
			case (int)SytaLin.EEQUIP_TYPE.eEquipType_Weapon: return new Color(186.0f / 255.0f, 88.0f / 255.0f, 0);
			}
			return Color.white;
		}

		// ----- profile images kept under dataPath/Profile

		string GetProfileImagePath(string url)
		{
			// The file name is the Base64 of the url's UTF-8 bytes, so the same url always maps to
			// the same file. '/' becomes '_' because Base64 output can contain '/', which would
			// otherwise read as a folder.
			return dataPath + "/Profile/" + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(url)).Replace('/', '_');
		}

		Texture2D LoadProfileImage(string url)
		{
			string path = GetProfileImagePath(url);
			if (File.Exists(path) == false)
				return null;
			// The 2x2 size is a placeholder; LoadImage resizes the texture to the stored PNG.
			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(File.ReadAllBytes(path));
			return texture;
		}

		public void saveProfileImageToLocal(string url, Texture2D texture)
		{
			string path = GetProfileImagePath(url);
			// The Profile subfolder is made here because initialize creates only dataPath itself.
			// An existing file for the same url is overwritten.
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, texture.EncodeToPNG());
		}

		/// <summary>
		/// Returns the saved copy, or null after starting the download that ends in onComplete.
		/// </summary>
		public Texture2D GetProfileImageFromLocal(string url, WWWImageManager.CallbackLoadComplete onComplete)
		{
			// A saved file is returned at once, with no download. This method writes nothing to
			// disk, so a later call finds the image only if saveProfileImageToLocal stored it
			// under the same url.
			Texture2D texture = LoadProfileImage(url);
			if (texture == null)
			{
				WWWImageManager.Instance.LoadWWWAsync(url, onComplete);
			}
			return texture;
		}

		public bool GetUserProfileImage(string url, ref UITexture uiTexture)
		{
			// Reads only the saved file and never downloads; on false the UITexture keeps its old
			// texture.
			Texture2D texture = LoadProfileImage(url);
			if (texture == null)
				return false;
			uiTexture.mainTexture = texture;
			return true;
		}

		// ----- NGUI helpers

		public void AddClickEventListener(GameObject button, UIEventListener.VoidDelegate onClick)
		{
			// Assigns rather than adds, so a second call replaces the earlier click handler on
			// that object.
			UIEventListener.Get(button).onClick = onClick;
		}

		public void SetButtonEnable(GameObject button, bool isEnable)
		{
			// Turning off the collider stops taps from reaching the button while the object stays
			// visible.
			button.collider.enabled = isEnable;
		}

		public void SetActiveGameObject(GameObject go, bool isActive)
		{
			go.SetActive(isActive);
		}

		public bool IntersectButtonWithTouch(Camera camera, GameObject button)
		{
			RaycastHit hit;
			// Tests only this button's own collider, along the ray from the current touch
			// position, up to 100000 units away.
			return button.collider.Raycast(camera.ScreenPointToRay(InputHelper.TouchPos), out hit, 100000.0f);
		}

		/// <summary>
		/// Seconds the collider has been held down without a break; 0 once the touch leaves it.
		/// </summary>
		public float GetCollideTouchTime(Collider collider, Camera camera)
		{
			RaycastHit hit;
			float time;
			// A collider not seen before starts at 0, since TryGetValue leaves time at its
			// default.
			m_dicCollideTouchTime.TryGetValue(collider, out time);
			// Each call adds the current frame's deltaTime while the touch is pressed over the
			// collider, so at 30 frames per second, 30 calls sum to about one second. Calling
			// twice in one frame counts that frame twice. A release, or a touch off the collider,
			// resets the time to 0 in the same call.
			time = (InputHelper.IsPress && collider.Raycast(camera.ScreenPointToRay(InputHelper.TouchPos), out hit, 100000.0f)) ? time + Time.deltaTime : 0.0f;
			m_dicCollideTouchTime[collider] = time;
			return time;
		}

		// ----- game values

		/// <summary>
		/// Act IDs read as mode, act and difficulty digits: 1021 is mode 1, act 2, difficulty 1.
		/// </summary>
		public int GetGameMode(int actID)
		{
			// Larger IDs split the same way: 2153 gives mode 2, act 15 and difficulty 3.
			return actID / 1000;
		}

		public int GetGameAct(int actID)
		{
			return actID % 1000 / 10;
		}

		public int GetGameDifficulty(int actID)
		{
			return actID % 10;
		}

		/// <summary>
		/// The value under key is "act,stage"; false when the key is missing or not in that form.
		/// </summary>
		public bool GetActStageNoFromString(KeyTextReader reader, string key, ref int act, ref int stage)
		{
			// The && stops at a missing key, so the value is read only when it is present.
			return reader.isHaveKey(key) && ParseActStage(reader.Get(key), ref act, ref stage);
		}

		/// <summary>
		/// The value under key is a list of "act,stage" pairs split by '|'; true when one matches.
		/// </summary>
		public bool GetActStageNoFromMultiString(KeyTextReader reader, string key, int act, int stage)
		{
			if (reader.isHaveKey(key) == false)
				return false;
			// Pieces are checked in order and a malformed one is skipped, so "1,2|x|3,4" with act
			// 3 and stage 4 returns true at the third piece.
			foreach (string pair in reader.Get(key).Split('|'))
			{
				int pairAct = 0, pairStage = 0;
				if (ParseActStage(pair, ref pairAct, ref pairStage) && pairAct == act && pairStage == stage)
					return true;
			}
			return false;
		}

		static bool ParseActStage(string text, ref int act, ref int stage)
		{
			// Spaces around numbers are trimmed, so " 2 , 7 " gives act 2 and stage 7, and
			// anything but exactly two comma-separated integers fails. TryParse writes its out
			// value even on failure, so act can change when only the stage fails.
			string[] values = text.Split(',');
			return values.Length == 2 && int.TryParse(values[0].Trim(), out act) && int.TryParse(values[1].Trim(), out stage);
		}

		/// <summary>
		/// Recomputes health, attack and defence from level, grade, enhancement and worn equipment.
		/// </summary>
		public void GetCharFormular(ref iCharacterInfo info, out iCharacterInfo result)
		{
			// result starts as info, then its health, attack and defence are replaced by what the
			// getters return when passed true.
			result = info;
			result.HealthPoint = info.GetHealthPoint(true);
			result.AttackPower = info.GetAttPoint(true);
			result.DefencePower = info.GetDefencePoint(true);
		}

		/// <summary>
		/// Rates are stored in hundredths of a percent and cooldowns in milliseconds.
		/// </summary>
		public float GetCriticalValue(int point) { return point / 100.0f; }
		/// <summary>
		/// Worked values: a point of 1550 gives 15.5, and a cooldown point of 2500 through the two
		/// CoolTime methods gives 2.5.
		/// </summary>
		public float GetAttackSpeedValue(int point) { return point / 100.0f; }
		public float GetCounterAttackRateValue(int point) { return point / 100.0f; }
		public float GetAcquireGoldRateValue(int point) { return point / 100.0f; }
		public float GetEquipAcquireExpRateValue(int point) { return point / 100.0f; }
		public float GetEquipAcquireCharRateValue(int point) { return point / 100.0f; }
		public float GetEquipAcquireEquipRateValue(int point) { return point / 100.0f; }
		public float GetEquipAcquireSkillCoolTimeValue(int point) { return point / 1000.0f; }
		public float GetEquipAcquireChangeCoolTimeValue(int point) { return point / 1000.0f; }
		public float GetEquipEffectApplyRateValue(int point) { return point / 100.0f; }
		public float GetEquipEffectResistRateValue(int point) { return point / 100.0f; }
		public float GetEquipCriticalHitDamageRateValue(int point) { return point / 100.0f; }

		/// <summary>
		/// Shop prices are kept in dollars.
		/// </summary>
		public string GetCurrency(bool isSymbol = false)
		{
			// The code form starts with a space so it can follow a number directly, as in 4.99
			// USD; the symbol form is the sign alone.
			return isSymbol ? "$" : " USD";
		}

		public iFriend CreateFriendInfo(CFriendInfo info)
		{
			// Copies the server record field by field, keeping the last login as elapsed seconds
			// in ElapseLastLoginSec.
			iFriend friend = new iFriend();
			friend.i64PID = info.i64PID;
			friend.NickName = info.strNickName;
			friend.CharID = info.i32CharID;
			friend.CharLvl = info.u8CharLvl;
			friend.ElapseLastLoginSec = info.i32ElapseLastLoginTime;
			friend.CharGrade = info.u8CurGrade;
			friend.ReinforceLvl = info.u8ReinforceLvl;
			friend.bIsAwakening = info.bIsAwakening;
			friend.isGameFriend = info.bIsGameFriend;
			return friend;
		}

		/// <summary>
		/// Keeps the slots of the arena offense team, in team order, for this player.
		/// </summary>
		public void SaveArenaOffenseRegister(iCharacterInfo[] chars)
		{
			// Only slot numbers are stored, one per member in the order given: members with slots
			// 7, 2 and 9 save 7, 2, 9 under the key GetPrefsName builds from ArenaOffenseRegister.
			int[] slots = new int[chars.Length];
			for (int i = 0; i < chars.Length; i++)
			{
				slots[i] = chars[i].Slot;
			}
			PlayerPrefsX.SetIntArray(iLogin.Inst.GetPrefsName("ArenaOffenseRegister"), slots);
		}

		// ----- platform hand-offs

		/// <summary>
		/// No analytics service is reached; the hits go to the log.
		/// </summary>
		public void SendGoogleAnalyticsEvent(GAEvent gaEvent)
		{
			// Category, action, label and value are written in that order, separated by spaces.
			Debug.Log("GA event " + gaEvent.Category + " " + gaEvent.Action + " " + gaEvent.Label + " " + gaEvent.Value);
		}

		public void SendGoogleAnalyticsScreen(string screenName)
		{
			Debug.Log("GA screen " + screenName);
		}

		public void SendGoogleAnalyticsEcommerce(TransactionHitBuilder transaction, ItemHitBuilder item)
		{
			Debug.Log("GA transaction " + transaction.TransactionID + " " + transaction.Revenue + " " + transaction.CurrencyCode + " item " + item.SKU);
		}

		public void LoadAppMarket()
		{
			// Opens the store page for this app's own bundle identifier; LoadAppReview goes to the
			// same page.
			Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
		}

		public void LoadAppReview()
		{
			LoadAppMarket();
		}

		public void LoadCommunity()
		{
			Application.OpenURL("http://community.example/");
		}

		/// <summary>
		/// Opens a mail to support; 0 would tell the caller that no mail could be started.
		/// </summary>
		public int LoadSupport()
		{
			Application.OpenURL("mailto:");
			// Always returns 1, since opening the mail link gives no result to check.
			return 1;
		}

		/// <summary>
		/// No other app is reported as installed.
		/// </summary>
		public bool isInstalledApp(string bundleName)
		{
			return false;
		}
	}
}
