/*
 * Sends one CheckUserType request through the WebClient singleton over HTTP and pumps frames until
 * its callback fires.
 */
using System.Net;
using System.Net.Http;
using System.Threading;
using SytaLin;
using Xunit;

namespace Game.Tests
{
	public class TransportTests
	{
		/// <summary>
		/// The stand-ins stay up for the rest of the run, since HttpClient keeps the proxy it first used.
		/// </summary>
		[Fact]
		public void CheckUserTypeThroughWebClientReachesItsCallback()
		{
			HttpClient.DefaultProxy = new WebProxy(Servers.StandIns.Start());
			// The instance is reassigned after the proxy is set, and before its URL and callback
			// are assigned.
			WebClient.ReassignInstance();
			WebClient.Instance.SetUrl(MuhanServerURL.Muhan_Dev + "/HandlingMsg.aspx");
			CCheckUserTypeNotify received = null;
			WebClient.Instance.EventDelegate.OnCheckUserType = notify => received = notify;
			CCheckUserTypeRequest request = new CCheckUserTypeRequest();
			request.strUID = "Guest-Transport-Test";
			WebClient.Instance.Command.CheckUserType(request);
			// Each frame runs the engine, lets WebClient.Update deliver replies and then sleeps 10
			// ms. The wait ends at the callback or after 400 frames, about 4 seconds of sleep in
			// all.
			for (int frame = 0; frame < 400 && received == null; ++frame)
			{
				UnityEngine.EngineHost.RunFrame();
				WebClient.Instance.Update();
				Thread.Sleep(10);
			}
			Assert.NotNull(received);
			Assert.True(received.Result);
			Assert.Equal(0, received.ErrorCode);
			// A UID not seen before is reported as a new user.
			Assert.Equal(eUserType.eUserType_New, received.UserType);
		}
	}
}
