// Stand-in for UniShare's Twitter sign-in and sharing. No service is reached: binding and sharing
// are printed and answered with a success callback.
using UnityEngine;

namespace UniShare
{
	public enum ReturnType { RETURNTYPE_SUCCESS, RETURNTYPE_OAUTH_FAILED }

	public class ResponseResult
	{
		public ReturnType returnType;
	}
}

public class OpenPlatformBase
{
	public delegate void CallBack(UniShare.ResponseResult res);

	public event CallBack OnCallBack;

	protected void Answer(UniShare.ReturnType returnType)
	{
		if (OnCallBack != null) OnCallBack(new UniShare.ResponseResult { returnType = returnType });
	}
}

public class Twitter : OpenPlatformBase
{
	public static Twitter instance = new Twitter();

	public bool IsBinded { get; private set; }

	public void Authorize()
	{
		IsBinded = true;
		Engine.Print("twitter: authorized");
		Answer(UniShare.ReturnType.RETURNTYPE_SUCCESS);
	}

	public void Logout()
	{
		IsBinded = false;
		Engine.Print("twitter: logged out");
	}

	public void Share(string text)
	{
		Engine.Print("twitter: " + text);
		Answer(UniShare.ReturnType.RETURNTYPE_SUCCESS);
	}
}
