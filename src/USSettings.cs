using UnityEngine;

/// <summary>
/// settings entry.
/// </summary>
public class USSettings : ScriptableObject
{
    const string unishareSettingsAssetName = "UnishareSettings";
    const string unishareSettingsPath = "Plugins/UniShare/Resources";
    const string unishareSettingsAssetExtension = ".asset";
    private static USSettings instance = null;

    private static USSettings Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Resources.Load(unishareSettingsAssetName) as USSettings;
                if (instance == null)
                {
                    instance = ScriptableObject.CreateInstance<USSettings>();
                }
            }
            return instance;
        }
    }

    private static void DirtyEditor()
    {
#if UNITY_EDITOR
        UnityEditor.EditorUtility.SetDirty(Instance);
#endif
    }

    [SerializeField] private string sinaWeiboAppKey = string.Empty;
    public static string SinaWeiboAppKey
    {
        get { return Instance.sinaWeiboAppKey; }
        set
        {
            if (Instance.sinaWeiboAppKey != value)
            {
                Instance.sinaWeiboAppKey = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string sinaWeiboAppSecret = string.Empty;
    public static string SinaWeiboAppSecret
    {
        get { return Instance.sinaWeiboAppSecret; }
        set
        {
            if (Instance.sinaWeiboAppSecret != value)
            {
                Instance.sinaWeiboAppSecret = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string sinaWeiboCallbackUrl = string.Empty;
    public static string SinaWeiboCallbackUrl
    {
        get { return Instance.sinaWeiboCallbackUrl; }
        set
        {
            if (Instance.sinaWeiboCallbackUrl != value)
            {
                Instance.sinaWeiboCallbackUrl = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string tencentWeiboAppKey = string.Empty;
    public static string TencentWeiboAppKey
    {
        get { return Instance.tencentWeiboAppKey; }
        set
        {
            if (Instance.tencentWeiboAppKey != value)
            {
                Instance.tencentWeiboAppKey = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string tencentWeiboAppSecret = string.Empty;
    public static string TencentWeiboAppSecret
    {
        get { return Instance.tencentWeiboAppSecret; }
        set
        {
            if (Instance.tencentWeiboAppSecret != value)
            {
                Instance.tencentWeiboAppSecret = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string tencentWeiboCallbackUrl = string.Empty;
    public static string TencentWeiboCallbackUrl
    {
        get { return Instance.tencentWeiboCallbackUrl; }
        set
        {
            if (Instance.tencentWeiboCallbackUrl != value)
            {
                Instance.tencentWeiboCallbackUrl = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string facebookAppID = string.Empty;
    public static string FacebookAppID
    {
        get { return Instance.facebookAppID; }
        set
        {
            if (Instance.facebookAppID != value)
            {
                Instance.facebookAppID = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string facebookAppSecret = string.Empty;
    public static string FacebookAppSecret
    {
        get { return Instance.facebookAppSecret; }
        set
        {
            if (Instance.facebookAppSecret != value)
            {
                Instance.facebookAppSecret = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string facebookCallbackUrl = string.Empty;
    public static string FacebookCallbackUrl
    {
        get { return Instance.facebookCallbackUrl; }
        set
        {
            if (Instance.facebookCallbackUrl != value)
            {
                Instance.facebookCallbackUrl = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string foursquareClientID = string.Empty;
    public static string FoursquareClientID
    {
        get { return Instance.foursquareClientID; }
        set
        {
            if (Instance.foursquareClientID != value)
            {
                Instance.foursquareClientID = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string foursquareClientSecret = string.Empty;
    public static string FoursquareClientSecret
    {
        get { return Instance.foursquareClientSecret; }
        set
        {
            if (Instance.foursquareClientSecret != value)
            {
                Instance.foursquareClientSecret = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string foursquareCallbackUrl = string.Empty;
    public static string FoursquareCallbackUrl
    {
        get { return Instance.foursquareCallbackUrl; }
        set
        {
            if (Instance.foursquareCallbackUrl != value)
            {
                Instance.foursquareCallbackUrl = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string googlePlusClientID = string.Empty;
    public static string GooglePlusClientID
    {
        get { return Instance.googlePlusClientID; }
        set
        {
            if (Instance.googlePlusClientID != value)
            {
                Instance.googlePlusClientID = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string googlePlusClientSecret = string.Empty;
    public static string GooglePlusClientSecret
    {
        get { return Instance.googlePlusClientSecret; }
        set
        {
            if (Instance.googlePlusClientSecret != value)
            {
                Instance.googlePlusClientSecret = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string googlePlusCallbackUrl = string.Empty;
    public static string GooglePlusCallbackUrl
    {
        get { return Instance.googlePlusCallbackUrl; }
        set
        {
            if (Instance.googlePlusCallbackUrl != value)
            {
                Instance.googlePlusCallbackUrl = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string twitterConsumerKey = string.Empty;
    public static string TwitterConsumerKey
    {
        get { return Instance.twitterConsumerKey; }
        set
        {
            if (Instance.twitterConsumerKey != value)
            {
                Instance.twitterConsumerKey = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string twitterConsumerSecret = string.Empty;
    public static string TwitterConsumerSecret
    {
        get { return Instance.twitterConsumerSecret; }
        set
        {
            if (Instance.twitterConsumerSecret != value)
            {
                Instance.twitterConsumerSecret = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string twitterCallbackUrl = string.Empty;
    public static string TwitterCallbackUrl
    {
        get { return Instance.twitterCallbackUrl; }
        set
        {
            if (Instance.twitterCallbackUrl != value)
            {
                Instance.twitterCallbackUrl = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string linkedinApiKey = string.Empty;
    public static string LinkedinApiKey
    {
        get { return Instance.linkedinApiKey; }
        set
        {
            if (Instance.linkedinApiKey != value)
            {
                Instance.linkedinApiKey = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string linkedinSecretKey = string.Empty;
    public static string LinkedinSecretKey
    {
        get { return Instance.linkedinSecretKey; }
        set
        {
            if (Instance.linkedinSecretKey != value)
            {
                Instance.linkedinSecretKey = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string linkedinCallbackUrl = string.Empty;
    public static string LinkedinCallbackUrl
    {
        get { return Instance.linkedinCallbackUrl; }
        set
        {
            if (Instance.linkedinCallbackUrl != value)
            {
                Instance.linkedinCallbackUrl = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string weChatAppID = string.Empty;
    public static string WeChatAppID
    {
        get { return Instance.weChatAppID; }
        set
        {
            if (Instance.weChatAppID != value)
            {
                Instance.weChatAppID = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string weChatAppKey = string.Empty;
    public static string WeChatAppKey
    {
        get { return Instance.weChatAppKey; }
        set
        {
            if (Instance.weChatAppKey != value)
            {
                Instance.weChatAppKey = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string qZoneAppID = string.Empty;
    public static string QZoneAppID
    {
        get { return Instance.qZoneAppID; }
        set
        {
            if (Instance.qZoneAppID != value)
            {
                Instance.qZoneAppID = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string qZoneAppKey = string.Empty;
    public static string QZoneAppKey
    {
        get { return Instance.qZoneAppKey; }
        set
        {
            if (Instance.qZoneAppKey != value)
            {
                Instance.qZoneAppKey = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string qZoneCallbackUrl = string.Empty;
    public static string QZoneCallbackUrl
    {
        get { return Instance.qZoneCallbackUrl; }
        set
        {
            if (Instance.qZoneCallbackUrl != value)
            {
                Instance.qZoneCallbackUrl = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string kaixinAppKey = string.Empty;
    public static string KaixinAppKey
    {
        get { return Instance.kaixinAppKey; }
        set
        {
            if (Instance.kaixinAppKey != value)
            {
                Instance.kaixinAppKey = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string kaixinAppSecret = string.Empty;
    public static string KaixinAppSecret
    {
        get { return Instance.kaixinAppSecret; }
        set
        {
            if (Instance.kaixinAppSecret != value)
            {
                Instance.kaixinAppSecret = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string kaixinCallbackUrl = string.Empty;
    public static string KaixinCallbackUrl
    {
        get { return Instance.kaixinCallbackUrl; }
        set
        {
            if (Instance.kaixinCallbackUrl != value)
            {
                Instance.kaixinCallbackUrl = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string renrenApiKey = string.Empty;
    public static string RenrenApiKey
    {
        get { return Instance.renrenApiKey; }
        set
        {
            if (Instance.renrenApiKey != value)
            {
                Instance.renrenApiKey = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string renrenSecretKey = string.Empty;
    public static string RenrenSecretKey
    {
        get { return Instance.renrenSecretKey; }
        set
        {
            if (Instance.renrenSecretKey != value)
            {
                Instance.renrenSecretKey = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField] private string renrenCallbackUrl = string.Empty;
    public static string RenrenCallbackUrl
    {
        get { return Instance.renrenCallbackUrl; }
        set
        {
            if (Instance.renrenCallbackUrl != value)
            {
                Instance.renrenCallbackUrl = value;
                DirtyEditor();
            }
        }
    }
}
