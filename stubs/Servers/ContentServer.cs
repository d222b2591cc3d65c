// Stands in for the content server (CSApi.start_server_url + VersionCheck.aspx): the version check that names the game server, the patch files and the start-up notice page, and that page; the cross-promotion banner and page.
using System.Collections.Generic;
using BraveRix;
using MiniJSON;

namespace Servers
{
	public static class ContentServer
	{
		/// <summary>
		/// The error a test's own call sets the version check to answer with (3: client too old, 4: server closed, whose
		/// text is ClosedServerText); 0 answers OK.
		/// </summary>
		public static int ErrorCode;
		public static string ClosedServerText;
		/// <summary>
		/// The start-up notice page the version check names (not a forced one; "don't show today" hides it for a day).
		/// </summary>
		public const string NoticeURL = CSApi.start_server_url + "/Notice.html";
		/// <summary>
		/// The cross-promotion banner (a 1×1 PNG) and the page its link opens, which the login names (CProviderCheck).
		/// </summary>
		public const string BannerURL = CSApi.start_server_url + "/Banner.png";
		public const string PromotionURL = CSApi.start_server_url + "/Promotion.html";

		/// <summary>
		/// Reads the MSG field (VersionEncryptor over MiniJSON) and answers, under the same cipher, with the keys
		/// GameTitle.VersionCheckCallback and CSApi read. A client whose resource version differs from the patch
		/// host's is given the patch file list.
		/// </summary>
		public static HttpResponse Handle(HttpRequest request)
		{
			if (request.Url.AbsolutePath == new System.Uri(NoticeURL).AbsolutePath)
			{
				return new HttpResponse(200, "text/html", System.Text.Encoding.UTF8.GetBytes("<html><body><p>Notice</p></body></html>"));
			}
			if (request.Url.AbsolutePath == new System.Uri(BannerURL).AbsolutePath)
			{
				return new HttpResponse(200, "image/png", System.Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
			}
			if (request.Url.AbsolutePath == new System.Uri(PromotionURL).AbsolutePath)
			{
				return new HttpResponse(200, "text/html", System.Text.Encoding.UTF8.GetBytes("<html><body><p>Promotion</p></body></html>"));
			}
			Dictionary<string, object> check = (Dictionary<string, object>)Json.Deserialize(VersionEncryptor.Decrypt(request.Form()[BraveRixPacketKey.MSG]));
			Dictionary<string, object> reply = new Dictionary<string, object>();
			reply[BraveRixPacketKey.Result] = ErrorCode == 0;
			reply[BraveRixPacketKey.ErrorCode] = ErrorCode;
			reply["closedservertext"] = ClosedServerText;
			reply[BraveRixPacketKey.LoginServerURL] = SytaLin.MuhanServerURL.Muhan_Dev;
			reply[BraveRixPacketKey.ResourceVersion] = PatchHost.Version;
			reply[BraveRixPacketKey.ResourceTimeOutCheck] = false;
			reply["ResourceTimeOut"] = 30;
			List<object> files = new List<object>();
			if (System.Convert.ToInt32(check[BraveRixPacketKey.ResourceVersion]) != PatchHost.Version)
			{
				files.Add(PatchHost.TablesURL);
			}
			reply[BraveRixPacketKey.ArrResourceFileURL] = files;
			Dictionary<string, object> notice = new Dictionary<string, object>();
			notice[BraveRixPacketKey.NoticeURL] = NoticeURL;
			notice["isrequirednotice"] = false;
			notice["DailyType"] = 1;
			reply[BraveRixPacketKey.ArrNoticeURL] = new List<object> { notice };
			return HttpResponse.Text(VersionEncryptor.Encrypt(Json.Serialize(reply)));
		}
	}
}
