/*
 * Wraps social login and sharing in a lazily created singleton and mirrors login state into
 * PlayerInfo so it persists. The constructor subscribes onUpdateReturn to the Twitter callback
 * exactly once. Facebook login only records the flag.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SocialIntegration
{
	private bool isFBAuthorize;
	private bool isTwitterAuthorize;

	private SocialIntegration()
	{
		Twitter.instance.OnCallBack += new OpenPlatformBase.CallBack(onUpdateReturn);
	}

	private static SocialIntegration instance = null;
	public static SocialIntegration SharedInstance()
	{
		if(instance == null)
		{
			instance = new SocialIntegration();
		}
		return instance;
	}

	public void LoginToFB()
	{
		PlayerInfo.SharedInstance().AuthorizedFB();
	}

	public void LogoutOfFB()
	{
		PlayerInfo.SharedInstance().DeauthorizedFB();
	}

	public void LoginToTwitter()
	{
		Twitter.instance.Authorize();
		// The authorized flag is saved right after Authorize is called, without waiting for the
		// callback's result.
		PlayerInfo.SharedInstance().AuthorizedTwitter();
	}

	public void LogoutOfTwitter()
	{
		Twitter.instance.Logout();
		PlayerInfo.SharedInstance().DeauthorizedTwitter();
	}

	public void PostToFacebook(int score = 0)
	{
	}

	public void PostToTwitter(int score = 0)
	{
		// If the account is not bound, this starts authorization instead of posting, so the share
		// must be requested again afterwards.
		if(Twitter.instance.IsBinded)
		{
			Twitter.instance.Share("I just scored "+score+" in Candy World Run! Beat That! @example_studio #CandyWorldRun");
		}
		else
		{
			Twitter.instance.Authorize();
		}
	}

	public void onUpdateReturn(UniShare.ResponseResult res)
	{
		if(res.returnType == UniShare.ReturnType.RETURNTYPE_OAUTH_FAILED)
		{
		}
		else if(res.returnType == UniShare.ReturnType.RETURNTYPE_SUCCESS)
		{
		}
	}

}
