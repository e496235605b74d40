// Local stand-in for the game's remote services: coupon service (both protocols), server time and time events, asset bundles, xml tables.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

namespace GameServer
{
	/// <summary>
	/// Serves on http://127.0.0.1:port/ the paths of the hosts that Constants names (the game's WWW sends every URL
	/// here, keeping path and query). Coupons (data/coupons.json: code -> reward list) and events (data/events.json)
	/// are read at start; which user used which code is kept while the server runs.
	/// </summary>
	public class LocalServer
	{
		static readonly string[] bundleNames = { "boy0", "boy1", "boy2", "boy3", "player0", "player1", "player2", "player3", "extra", "playerAcc", "playerBody", "album", "illustMini", "shareTW", "cut", "bg", "illust" };
		static readonly Dictionary<string, string> failText = new Dictionary<string, string>
		{
			{ "NEC", "존재하지 않는 쿠폰입니다." },
			{ "AUC", "이미 사용한 쿠폰입니다." },
			{ "NUY", "사용 처리되지 않은 쿠폰입니다." },
		};

		readonly HttpListener listener = new HttpListener();
		readonly string baseDir = AppContext.BaseDirectory;
		readonly JsonObject coupons;
		readonly JsonArray events;
		// "userId/code" -> "used" (use sent) or "confirmed" (use confirmed)
		readonly Dictionary<string, string> couponState = new Dictionary<string, string>();

		LocalServer()
		{
			coupons = JsonNode.Parse(File.ReadAllText(Path.Combine(baseDir, "data", "coupons.json"))).AsObject();
			events = JsonNode.Parse(File.ReadAllText(Path.Combine(baseDir, "data", "events.json"))).AsArray();
		}

		public static LocalServer Start(int port)
		{
			LocalServer server = new LocalServer();
			server.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			server.listener.Start();
			new Thread(server.Serve) { IsBackground = true }.Start();
			return server;
		}

		public void Stop()
		{
			listener.Close();
		}

		void Serve()
		{
			while (true)
			{
				HttpListenerContext ctx;
				try
				{
					ctx = listener.GetContext();
				}
				catch (Exception)
				{
					return; // stopped
				}
				string path = ctx.Request.Url.AbsolutePath;
				NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(ctx.Request.InputStream).ReadToEnd());
				byte[] body = Answer(path, form);
				if (body == null)
				{
					ctx.Response.StatusCode = 404;
					body = Encoding.UTF8.GetBytes("Not Found");
				}
				ctx.Response.ContentLength64 = body.Length;
				ctx.Response.OutputStream.Write(body, 0, body.Length);
				ctx.Response.Close();
			}
		}

		byte[] Answer(string path, NameValueCollection form)
		{
			if (path.StartsWith("/FaceRentalShop/Android/") && path.EndsWith(".assetBundle"))
			{
				return bundleNames.Contains(Path.GetFileNameWithoutExtension(path)) ? new byte[0] : null;
			}
			if (path.StartsWith("/app/xml/"))
			{
				// XMLDownloader fetches the tables and the story scripts from this one folder.
				string file = new[] { "xml", "story" }.Select(dir => Path.Combine(baseDir, dir, path.Substring("/app/xml/".Length))).FirstOrDefault(File.Exists);
				return file != null ? File.ReadAllBytes(file) : null;
			}
			if (path == "/GetServerTimer")
			{
				return Encoding.UTF8.GetBytes(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
			}
			if (path == "/GetTimeEvent")
			{
				return Json(new JsonObject { ["code"] = "OK", ["data"] = events.DeepClone() });
			}
			if (path.StartsWith("/couponService/"))
			{
				return Json(Coupon(path.Substring("/couponService/".Length), form));
			}
			return null;
		}

		/// <summary>
		/// Partner protocol (FenbeNia.CouponManager, form fields userId, packageNm, couponNum): success "Y", check
		/// answers "NUC" (not used) or "CTBU" (used, confirm still to come). App protocol (CouponServer, fields
		/// userId, packageName, code): success "OK", check adds the code's reward list as "data".
		/// A code is used once per user; failures carry "NEC", "AUC" or "NUY" with a text.
		/// </summary>
		JsonObject Coupon(string path, NameValueCollection form)
		{
			string code = form["couponNum"] ?? form["code"] ?? string.Empty;
			string key = form["userId"] + "/" + code;
			string state;
			couponState.TryGetValue(key, out state);
			JsonNode rewards = coupons[code];
			string fail = rewards == null ? "NEC" : "AUC";

			switch (path)
			{
				case "init/excuteGenerateUser.ctv":
					return Reply("Y", NewUserId());
				case "couponUs/excuteChkCoupon.ctv":
					return rewards == null || state == "confirmed" ? Fail(fail) : Reply(state == null ? "NUC" : "CTBU", "사용 가능한 쿠폰입니다.");
				case "couponUs/excuteUseCoupon.ctv":
					if (rewards == null || state == "confirmed")
					{
						return Fail(fail);
					}
					couponState[key] = "used";
					return Reply("Y", "쿠폰이 사용되었습니다.");
				case "couponUs/excuteUseCouponConf.ctv":
				case "app/confirmCoupon.ctv":
					if (state != "used")
					{
						return Fail(state == null && rewards != null ? "NUY" : fail);
					}
					couponState[key] = "confirmed";
					return Reply(path.StartsWith("app/") ? "OK" : "Y", "쿠폰 사용이 확인되었습니다.");
				case "app/getUserId.ctv":
					JsonObject user = Reply("OK", "사용자가 생성되었습니다.");
					user["userId"] = NewUserId();
					return user;
				case "app/checkCoupon.ctv":
					if (rewards == null || state != null)
					{
						return Fail(fail);
					}
					JsonObject check = Reply("OK", "사용 가능한 쿠폰입니다.");
					check["data"] = rewards.DeepClone();
					return check;
				case "app/useCoupon.ctv":
					if (rewards == null || state != null)
					{
						return Fail(fail);
					}
					couponState[key] = "used";
					return Reply("OK", "쿠폰이 사용되었습니다.");
			}
			return Fail("NEC");
		}

		static string NewUserId()
		{
			return Guid.NewGuid().ToString("N");
		}

		static JsonObject Reply(string code, string desc)
		{
			return new JsonObject { ["code"] = code, ["desc"] = desc };
		}

		static JsonObject Fail(string code)
		{
			JsonObject reply = Reply(code, failText[code]);
			reply["data"] = null;
			return reply;
		}

		static byte[] Json(JsonObject reply)
		{
			return Encoding.UTF8.GetBytes(reply.ToJsonString());
		}
	}
}
