using System.Linq.Expressions;
using UnityEngine;

using Utils;

public class GlobalAppInfoData : ScriptableObjectManager<GlobalAppInfoData>
{
	#region Public vars

	/// <summary>
	/// Gets the name of the game.
	/// </summary>
	/// <value>The name of the game.</value>
	public static string GameName
	{
		get
		{
			return Instance.gameName;
		}
	}

	/// <summary>
	/// Gets the onelink URL that points to all stores.
	/// </summary>
	/// <value>The onelink URL.</value>
	public static string OneLink
	{
		get
		{
			return Instance.onelink;
		}
	}
	
	/// <summary>
	/// Gets the link to the image used for the facebook share.
	/// </summary>
	/// <value>The facebook image link.</value>
	public static string FacebookImage
	{
		get
		{
			return Instance.facebookImage;
		}
	}

	/// <summary>
	/// Gets the iOS app ID.
	/// </summary>
	/// <value>The iOS app ID.</value>
	public static string IosAppID
	{
		get
		{
			return Instance.iosAppID;
		}
	}

	/// <summary>
	/// The name inside the amazon store
	/// </summary>
	/// <returns>The store name.</returns>
	public static string AmazonAppName
	{
		get
		{
			return Instance.amazonAppName;
		}
	}

	/// <summary>
	/// Gets the feedback email address.
	/// </summary>
	/// <value>The feedback email.</value>
	public static string CompanyEmail
	{
		get
		{
			return Instance.companyEmail;
		}
	}

	/// <summary>
	/// Gets the Amazon app ID.
	/// </summary>
	/// <value>The amazon app ID.</value>
	public static string AmazonAppID
	{
		get
		{
			return Instance.amazonAppID;
		}
	}

	/// <summary>
	/// Gets the bundle identifier.
	/// </summary>
	/// <value>The bundle identifier.</value>
	public static string BundleIdentifier
	{
		get
		{
			return Instance.bundleIdentifier;
		}
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="GlobalAppInfoData"/> is amazon.
	/// </summary>
	/// <value><c>true</c> if is amazon; otherwise, <c>false</c>.</value>
	public static bool IsAmazon
	{
		get
		{
			return Instance.isAmazon;
		}
	}

	/// <summary>
	/// Gets a value indicating whether this <see cref="GlobalAppInfoData"/> is tracking.
	/// </summary>
	/// <value><c>true</c> if is tracking; otherwise, <c>false</c>.</value>
	public static bool IsTracking
	{
		get
		{
			return Instance.isTracking;
		}
	}

	public static string AndroidAdsDataBundleID
	{
		get
		{
			return Instance.androidAdsDataBundleID;
		}
	}

	public static string IOSAdsDataBundleID
	{
		get
		{
			return Instance.iOSAdsDataBundleID;
		}
	}

	#endregion

	#region Variable Fields
	
	/// <summary>
	/// The game name.
	/// </summary>
	[SerializeField, Tooltip("Game Name")] 
	private string gameName = "GameName";

	/// <summary>
	/// The onelink.
	/// </summary>
	[SerializeField, Tooltip("Onelink that links towards all the Playstores")] 
	private string onelink = "http://onelink.to/ID";

	/// <summary>
	/// The image use for the facebook share
	/// </summary>
	[SerializeField, Tooltip("Image link to the image used for the facebook link")] 
	private string facebookImage;

	/// <summary>
	/// The feedback email.
	/// </summary>
	[SerializeField, Tooltip("Feedback Email")] 
	private string companyEmail = "info@studio.example";

	/// <summary>
	/// The iOS app ID.
	/// </summary>
	[SerializeField, Tooltip("The IOS AppID")] 
	private string iosAppID = "IOSAPPID";

	/// <summary>
	/// The name inside the amazon store.
	/// </summary>
	[SerializeField, Tooltip("Name inside amazon store !!SPACES ARE: - !!")] 
	private string amazonAppName = "name-spacename-spacename";

	/// <summary>
	/// The amazon app ID.
	/// </summary>
	[SerializeField, Tooltip("The Amazon AppID")] 
	private string amazonAppID = "amazonAPPID";

	/// <summary>
	/// The app bundle identifier.
	/// </summary>
	[SerializeField, Tooltip("The game bundle identifier")]  
	private string bundleIdentifier = "com.bravirio.GAME.GAME.VERSION";

	/// <summary>
	/// Whether the game is built for Amazon.
	/// </summary>
	[SerializeField, Tooltip("Check if the game is built for Amazon")] 
	private bool isAmazon = false;

	/// <summary>
	/// The is tracking.
	/// </summary>
	[SerializeField, Tooltip("Checks wether or not to send google analytics data")] 
	private bool isTracking = false;

	/// <summary>
	/// The android ads data. WebTool link to get the correct Ad code Android
	/// </summary>
	[SerializeField, Tooltip("Advertisement Webtool Android BundleID")] 
	private string androidAdsDataBundleID;

	/// <summary>
	/// The ios ads data. WebTool link to get the correct Ad code iOS
	/// </summary>
	[SerializeField, Tooltip("Advertisement Webtool iOS BundleID")] 
	private string iOSAdsDataBundleID;

	#endregion
}
