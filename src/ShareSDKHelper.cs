/*
 * Starts the ShareSDK plugin when the scene loads and registers a configuration table for each
 * platform. It then shares a screenshot path with a fixed title and link, either through the share
 * menu or by one-key sharing to chosen platforms. Both paths report to ShareResultHandler, which
 * counts successful shares and stores the count in PlayerPrefs. Start reloads that count and
 * EnableShenmiren compares it with a threshold. Awake publishes the component through the static
 * Instance, and the SDK is closed when the application quits.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;

public class ShareSDKHelper : MonoBehaviour {
    public const string ShareSuccessCountKey = "ShareSuccessCount";
    /// <summary>
    /// Loaded from PlayerPrefs in Start and raised only by ShareResultHandler, so it reads 0 until
    /// Start has run.
    /// </summary>
    public static int ShareSuccessCount { get; private set; }
    /// <summary>
    /// Threshold used by EnableShenmiren, so the tenth successful share is the one that turns it
    /// on.
    /// </summary>
    public const int EnableShenmiRenShareCount=10;

    public static ShareSDKHelper Instance;

    public UIButton ShareButton;

    private void Awake()
    {
        // Assigned in Awake, before any Start runs, so other scripts can reach the component
        // early; a later instance replaces an earlier one.
        Instance = this;
    }

	void Start ()
    {
        // The count persists across sessions under ShareSuccessCountKey, and 0 is the starting
        // value on a first launch.
        ShareSuccessCount = PlayerPrefs.HasKey(ShareSuccessCountKey) ? PlayerPrefs.GetInt(ShareSuccessCountKey) : 0;

        // Sets the callback object name and opens the SDK before any platform is configured below.
        ShareSDK.setCallbackObjectName("ShareSDK");
        ShareSDK.open("api20");

        // Each platform gets its own Hashtable of credential entries, and the key names differ per
        // platform (app_key, consumer_key, client_id and so on), so each table must use the names
        // its platform type expects.
        Hashtable SinaWeiBoConf = new Hashtable ();
		SinaWeiBoConf.Add ("app_key", "YOUR_SINA_WEIBO_APP_KEY");
		SinaWeiBoConf.Add ("app_secret", "YOUR_SINA_WEIBO_APP_SECRET");
		SinaWeiBoConf.Add ("redirect_uri", "http://www.sharesdk.cn");
        ShareSDK.setPlatformConfig(PlatformType.SinaWeibo, SinaWeiBoConf);

		Hashtable TencentWeiBoConf = new Hashtable ();
		TencentWeiBoConf.Add ("app_key", "YOUR_TENCENT_WEIBO_APP_KEY");
		TencentWeiBoConf.Add ("app_secret", "YOUR_TENCENT_WEIBO_APP_SECRET");
		TencentWeiBoConf.Add ("redirect_uri", "http://www.sharesdk.cn");
        ShareSDK.setPlatformConfig(PlatformType.TencentWeibo, TencentWeiBoConf);

		// Platform types that take no credentials are registered with a null table.
		ShareSDK.setPlatformConfig (PlatformType.SMS, null);

		Hashtable QZoneConf = new Hashtable ();
		QZoneConf.Add ("app_id", "YOUR_QZONE_APP_ID");
		QZoneConf.Add ("app_key", "YOUR_QZONE_APP_KEY");
        ShareSDK.setPlatformConfig(PlatformType.QZone, QZoneConf);

		Hashtable WeChatConnectionConf = new Hashtable ();
		WeChatConnectionConf.Add ("app_id", "YOUR_WECHAT_APP_ID");
        ShareSDK.setPlatformConfig(PlatformType.WeChatSession, WeChatConnectionConf);
        // The same single-entry table is reused for three platform types.
        ShareSDK.setPlatformConfig(PlatformType.WeChatTimeline, WeChatConnectionConf);
        ShareSDK.setPlatformConfig(PlatformType.WeChatFav, WeChatConnectionConf);

		Hashtable QQConf = new Hashtable ();
		QQConf.Add ("app_id", "YOUR_QQ_APP_ID");
        ShareSDK.setPlatformConfig(PlatformType.QQ, QQConf);

		Hashtable FacebookConf = new Hashtable ();
		FacebookConf.Add ("api_key", "YOUR_FACEBOOK_API_KEY");
		FacebookConf.Add ("app_secret", "YOUR_FACEBOOK_APP_SECRET");
        ShareSDK.setPlatformConfig(PlatformType.Facebook, FacebookConf);

		Hashtable TwitterConf = new Hashtable ();
		TwitterConf.Add ("consumer_key", "YOUR_TWITTER_CONSUMER_KEY");
		TwitterConf.Add ("consumer_secret", "YOUR_TWITTER_CONSUMER_SECRET");
		TwitterConf.Add ("redirect_uri", "http://www.sharesdk.cn");
        ShareSDK.setPlatformConfig(PlatformType.Twitter, TwitterConf);	

		Hashtable GoogleConf = new Hashtable ();
		GoogleConf.Add ("client_id", "YOUR_GOOGLE_CLIENT_ID");
		GoogleConf.Add ("client_secret", "YOUR_GOOGLE_CLIENT_SECRET");
		GoogleConf.Add ("redirect_uri", "http://localhost");
        ShareSDK.setPlatformConfig(PlatformType.GooglePlus, GoogleConf);

		Hashtable RenrenConf = new Hashtable ();
		RenrenConf.Add ("app_id", "YOUR_RENREN_APP_ID");
		RenrenConf.Add ("app_key", "YOUR_RENREN_APP_KEY");
		RenrenConf.Add ("secret_key", "YOUR_RENREN_SECRET_KEY");
        ShareSDK.setPlatformConfig(PlatformType.Renren, RenrenConf);

		Hashtable KaixinConf = new Hashtable ();
        KaixinConf.Add("api_key", "YOUR_KAIXIN_API_KEY");
		KaixinConf.Add ("secret_key", "YOUR_KAIXIN_SECRET_KEY");
		KaixinConf.Add ("redirect_uri", "http://www.sharesdk.cn/");
        ShareSDK.setPlatformConfig(PlatformType.Kaixin, KaixinConf);

		ShareSDK.setPlatformConfig (PlatformType.Mail, null);
		ShareSDK.setPlatformConfig (PlatformType.Print, null);
		ShareSDK.setPlatformConfig (PlatformType.Copy, null);

		Hashtable SohuWeiboConf = new Hashtable ();
		SohuWeiboConf.Add ("consumer_key", "YOUR_SOHU_WEIBO_CONSUMER_KEY");
		SohuWeiboConf.Add ("consumer_secret", "YOUR_SOHU_WEIBO_CONSUMER_SECRET");		
		SohuWeiboConf.Add ("callback_uri", "http://www.sharesdk.cn");	
        ShareSDK.setPlatformConfig(PlatformType.SohuWeibo, SohuWeiboConf);

		Hashtable NetEaseWeiboConf = new Hashtable ();
		NetEaseWeiboConf.Add ("consumer_key", "YOUR_NETEASE_WEIBO_CONSUMER_KEY");
		NetEaseWeiboConf.Add ("consumer_secret", "YOUR_NETEASE_WEIBO_CONSUMER_SECRET");
		NetEaseWeiboConf.Add ("redirect_uri", "http://www.shareSDK.cn");
        ShareSDK.setPlatformConfig(PlatformType.NetEaseWeibo, NetEaseWeiboConf);

		Hashtable DoubanConf = new Hashtable ();
		DoubanConf.Add ("api_key", "YOUR_DOUBAN_API_KEY");
		DoubanConf.Add ("secret", "YOUR_DOUBAN_SECRET");
		DoubanConf.Add ("redirect_uri", "http://www.sharesdk.cn");
        ShareSDK.setPlatformConfig(PlatformType.DouBan, DoubanConf);

		Hashtable EvernoteConf = new Hashtable ();
		EvernoteConf.Add ("consumer_key", "YOUR_EVERNOTE_CONSUMER_KEY");
		EvernoteConf.Add ("consumer_secret", "YOUR_EVERNOTE_CONSUMER_SECRET");
		EvernoteConf.Add ("host_type","0");
        ShareSDK.setPlatformConfig(PlatformType.Evernote, EvernoteConf);

		Hashtable LinkedInConf = new Hashtable ();
		LinkedInConf.Add ("api_key", "YOUR_LINKEDIN_API_KEY");
		LinkedInConf.Add ("secret_key", "YOUR_LINKEDIN_SECRET_KEY");
		LinkedInConf.Add ("redirect_url", "http://sharesdk.cn");
        ShareSDK.setPlatformConfig(PlatformType.LinkedIn, LinkedInConf);

		Hashtable PinterestConf = new Hashtable ();
		PinterestConf.Add ("client_id", "YOUR_PINTEREST_CLIENT_ID");
        ShareSDK.setPlatformConfig(PlatformType.Pinterest, PinterestConf);

		Hashtable PocketConf = new Hashtable ();
		PocketConf.Add ("consumer_key", "YOUR_POCKET_CONSUMER_KEY");
		PocketConf.Add ("redirect_uri", "pocketapp1234");
        ShareSDK.setPlatformConfig(PlatformType.Pocket, PocketConf);

		Hashtable InstapaperConf = new Hashtable ();
		InstapaperConf.Add ("consumer_key", "YOUR_INSTAPAPER_CONSUMER_KEY");
		InstapaperConf.Add ("consumer_secret", "YOUR_INSTAPAPER_CONSUMER_SECRET");
        ShareSDK.setPlatformConfig(PlatformType.Instapaper, InstapaperConf);

		Hashtable YouDaoNoteConf = new Hashtable ();
		YouDaoNoteConf.Add ("consumer_key", "YOUR_YOUDAO_NOTE_CONSUMER_KEY");
		YouDaoNoteConf.Add ("consumer_secret", "YOUR_YOUDAO_NOTE_CONSUMER_SECRET");
		YouDaoNoteConf.Add ("oauth_callback", "http://www.sharesdk.cn/");
		YouDaoNoteConf.Add ("host_type", "1");
        ShareSDK.setPlatformConfig(PlatformType.YouDaoNote, YouDaoNoteConf);

		Hashtable SohuKanConf = new Hashtable ();
		SohuKanConf.Add ("app_key", "YOUR_SOHUKAN_APP_KEY");
		SohuKanConf.Add ("app_secret", "YOUR_SOHUKAN_APP_SECRET");
		SohuKanConf.Add ("redirect_uri", "http://sharesdk.cn");
        ShareSDK.setPlatformConfig(PlatformType.SohuKan, SohuKanConf);

		Hashtable FlickrConf = new Hashtable ();
		FlickrConf.Add ("api_key", "YOUR_FLICKR_API_KEY");
		FlickrConf.Add ("api_secret", "YOUR_FLICKR_API_SECRET");
        ShareSDK.setPlatformConfig(PlatformType.Flickr, FlickrConf);

		Hashtable TumblrConf = new Hashtable ();
		TumblrConf.Add ("consumer_key", "YOUR_TUMBLR_CONSUMER_KEY");
		TumblrConf.Add ("consumer_secret", "YOUR_TUMBLR_CONSUMER_SECRET");
		TumblrConf.Add ("callback_url", "http://sharesdk.cn");
        ShareSDK.setPlatformConfig(PlatformType.Tumblr, TumblrConf);

		Hashtable DropboxConf = new Hashtable ();
		DropboxConf.Add ("app_key", "YOUR_DROPBOX_APP_KEY");
		DropboxConf.Add ("app_secret", "YOUR_DROPBOX_APP_SECRET");
        ShareSDK.setPlatformConfig(PlatformType.Dropbox, DropboxConf);

		Hashtable InstagramConf = new Hashtable ();
		InstagramConf.Add ("client_id", "YOUR_INSTAGRAM_CLIENT_ID");
		InstagramConf.Add ("client_secret", "YOUR_INSTAGRAM_CLIENT_SECRET");
		InstagramConf.Add ("redirect_uri", "http://sharesdk.cn");
        ShareSDK.setPlatformConfig(PlatformType.Instagram, InstagramConf);

		Hashtable VKontakteConf = new Hashtable ();
		VKontakteConf.Add ("application_id", "YOUR_VKONTAKTE_APPLICATION_ID");
		VKontakteConf.Add ("secret_key", "YOUR_VKONTAKTE_SECRET_KEY");
        ShareSDK.setPlatformConfig(PlatformType.VKontakte, VKontakteConf);
    }

	// Update is called once per frame
	void Update () {
    }

    /// <summary>
    /// Passes the file name last recorded by ScreenshotManager as the image to share through the
    /// menu.
    /// </summary>
    public void Share()
    {
        ShowShareMenu(ScreenshotManager.LastSavedImageName);
    }

    /// <summary>
    /// Only ResponseState.Success counts; other states, the platform type, shareInfo, error and end
    /// are ignored. Each success is written back to PlayerPrefs at once, so the stored value keeps
    /// up with the static property. With a threshold of 10, nine successes leave EnableShenmiren
    /// false, and the tenth makes it true.
    /// </summary>
    private void ShareResultHandler(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end)
    {
        if (state == ResponseState.Success)
        {
            ShareSuccessCount++;
            PlayerPrefs.SetInt(ShareSuccessCountKey, ShareSuccessCount);
        }


    }

	void OnApplicationQuit ()
	{
		// Closes the SDK that Start opened.
		ShareSDK.close();
	}

	public void Authorize ()
	{
		AuthResultEvent authEvent = new AuthResultEvent (AuthResultHandler);
		ShareSDK.authorize (PlatformType.SinaWeibo, authEvent);
	}

	void AuthResultHandler (ResponseState state, PlatformType type, Hashtable error)
	{
	}

    public static bool EnableShenmiren()
    {
        // True from the threshold onward: a count of 9 gives false and 10 gives true.
        return ShareSuccessCount >= EnableShenmiRenShareCount;
    }

	/// <summary>
	/// Passes a null platform list and empty text, so the shared content carries only the fixed
	/// title and links plus the image path.
	/// </summary>
	public void ShowShareMenu (string imagePath)
	{		
		// Built as OneShare builds it; results go through ShareResultHandler, so a success counts.
		ShareSDK.showShareMenu (null, ShareContent (imagePath, ""), new ShareResultEvent (ShareResultHandler));
    }

	/// <summary>
	/// Skips the menu and shares straight to the given platform types, using the last saved
	/// screenshot and the caller's text.
	/// </summary>
	public void OneShare (PlatformType[] platformTypes, string text)
	{
		// Uses the same content builder as the menu path, so both kinds of share send the same
		// title and links.
		Hashtable content = ShareContent (ScreenshotManager.LastSavedImageName, text);

		ShareResultEvent resultEvent = new ShareResultEvent (ShareResultHandler);

        ShareSDK.oneKeyShareContent(platformTypes, content, resultEvent);
	}

	/// <summary>
	/// Builds the content table that both share paths send: a fixed title, url and siteUrl, plus
	/// the image path and text that the caller gives. A new table is made on each call, so no
	/// content is carried over from one share to the next.
	/// </summary>
	Hashtable ShareContent (string image, string text)
	{
		Hashtable content = new Hashtable ();

		content ["title"] = "变形Style";
        content["image"] = image;
		content ["content"] = text;
		content ["url"] = "http://www.360.cn";
		content ["siteUrl"] = "http://www.360.cn";
		return content;
	}
}
