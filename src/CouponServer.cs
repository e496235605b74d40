using System;
using UnityEngine;

/// <summary>
/// Client of the coupon service that CouponID and CouponManager use. Setting Request posts the request and calls
/// its OnResponse with the parsed reply before the setter returns, since both callers wait a single frame for the
/// answer and send again without one. Without a reply (an error), OnResponse is not called.
/// </summary>
public class CouponServer : Singleton<CouponServer>
{
	const string urlGetUserID = "http://coupon.gamehost.example/couponService/app/getUserId.ctv";
	const string urlCheck = "http://coupon.gamehost.example/couponService/app/checkCoupon.ctv";
	const string urlUse = "http://coupon.gamehost.example/couponService/app/useCoupon.ctv";
	const string urlConfirm = "http://coupon.gamehost.example/couponService/app/confirmCoupon.ctv";

	public RequestBase Request
	{
		set
		{
			WWW www = new WWW(value.url, value.form);
			if (www.error != null)
			{
				Debug.LogError(www.error);
				return;
			}
			value.OnResponse(new JSONObject(www.text));
		}
	}

	#region // requests ----------
	public class RequestBase
	{
		public Action<JSONObject> OnResponse;
		public readonly string url;
		public readonly WWWForm form = new WWWForm();

		protected RequestBase(string url, string userId, string packageName, string code)
		{
			this.url = url;
			form.AddField("userId", userId);
			form.AddField("packageName", packageName);
			form.AddField("code", code);
		}
	}

	public class getUserIDRequest : RequestBase
	{
		public getUserIDRequest() : base(urlGetUserID, string.Empty, Application.bundleIdentifier, string.Empty)
		{
		}
	}

	public class CouponCheckRequest : RequestBase
	{
		public CouponCheckRequest(string userId, string packageName, string code) : base(urlCheck, userId, packageName, code)
		{
		}
	}

	public class CouponUseRequest : RequestBase
	{
		public CouponUseRequest(string userId, string packageName, string code) : base(urlUse, userId, packageName, code)
		{
		}
	}

	public class CouponConfirmRequest : RequestBase
	{
		public CouponConfirmRequest(string userId, string packageName, string code) : base(urlConfirm, userId, packageName, code)
		{
		}
	}
	#endregion
}
