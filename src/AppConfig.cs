/// <summary>
/// Holds game-wide static settings that the UI classes read: camera positions and offsets, level
/// and prop counts, background and button colours, store and share links, and analytics category
/// strings. Most fields are mutable statics rather than constants, so any caller can change them at
/// run time and every later reader sees the new value.
/// </summary>
public class AppConfig
{
	public static UnityEngine.Vector3 CameraDefaultPosition = new UnityEngine.Vector3 (0f, 36f, -21.5f);
	public static UnityEngine.Vector3 CameraSwitchAbbreviatedWorldSingle = new UnityEngine.Vector3 (0f, 58f, -33.5f);
	public static UnityEngine.Vector3 CameraSwitchAbbreviatedWorldDouble = new UnityEngine.Vector3 (0f, 66f, -39.5f);
	
	public static float CameraSwitchAbbreviatedLeft = 25f;
	public static float CameraSwitchAbbreviatedRight = -25f;
	public static float CameraSwitchAbbreviatedUp = -45f;
	public static float CameraSwitchAbbreviatedDown = 20f;
	
	/// <summary>
	/// Total level count. ShareUI uses it as the upper bound of the top achievement tier, and
	/// ShareUI's percentage formula reaches exactly 100 at this value because 120 * 5 / 12 + 1 =
	/// 51.
	/// </summary>
	public static int GameLevelCount = 120;
	public static int GetFreeResumeProps = 3;
	/// <summary>
	/// PurchaseUI passes this as the first argument to Statistices.StatisticesSkipMatch when a paid
	/// skip completes the current level.
	/// </summary>
	public static int SkipLevel = 1;
	public static int FinishLevel = 0;

	public static UnityEngine.Color BackGroundGreen = new UnityEngine.Color (0.6392157f, 0.8901961f, 0.88235295f, 1.0f);
	public static UnityEngine.Color BackGroundRed = new UnityEngine.Color (0.8f, 0.6f, 0.8f, 1.0f);
	public static UnityEngine.Color BackGroundPurple = new UnityEngine.Color (0.5294118f, 0.45490196f, 0.8784314f, 1.0f);
	public static UnityEngine.Color BackGroundBlue = new UnityEngine.Color (0.75686276f, 0.75686276f, 1.0f, 1.0f);
	
	public static UnityEngine.Color ButtonGreen = new UnityEngine.Color (0.5686275f, 0.91764706f, 0.9098039f, 1.0f);
	public static UnityEngine.Color ButtonRed = new UnityEngine.Color (0.654902f, 0.32941177f, 0.654902f, 1.0f);
	public static UnityEngine.Color ButtonPurple = new UnityEngine.Color (0.4f, 0.2f, 0.6f, 1.0f);
	public static UnityEngine.Color ButtonBlue = new UnityEngine.Color (0.2f, 0.4f, 0.6f, 1.0f);

	public const string leaderboardID = "LEADERBOARD_ID_PLACEHOLDER";
	
	// Platform
	public const string AppIdentifier = "com.beltedor.JellyCube";
	public static string m_AppIOSDownLoadUrl = "https://play.google.com/store/apps/details?id=com.beltedor.JellyCube";

	/// <summary>
	/// SettingUI's more-games button opens this page when no promotion data has loaded.
	/// </summary>
	public const string CompanyHome = "https://play.google.com/store/apps/developer?id=Example+Studio";

	/// <summary>
	/// Both share paths in SettingUI attach this link.
	/// </summary>
	public const string AppUrl= "https://play.google.com/store/apps/details?id=com.beltedor.JellyCube";

	public static string Dc101SubCategoryFinish = "play_levelCompelete";
	
	public static string Dc101SubCategoryCount = "play_count";
	
	public static string Dc101SubCategorySkip = "play_skip";
	
	public static string Dc101Category = "GameLevel";
}
