/*
 * Runs the clan manager's clan-details request against a local HTTP listener and checks both the
 * body it posts and how the JSON answer becomes the response classes. The listener takes one
 * request on a pool thread, keeps its body and replies with a fixed details message. The test then
 * pumps engine frames until the callback has filled in the details, and only after that stops the
 * listener and asserts.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;
using ZaldaLia.ClanSystem;
using static Game.Tests.LevelPlayTests;

namespace Game.Tests
{
	[Collection("Engine")]
	public class ClanManagerTests
	{
		// No crew saved on this device (GameServerTests use it too).
		internal class NoSavedCrew : IClanDataHandler
		{
			public void Save(ClanSaveData dataToSave) { }
			public ClanSaveData Load() { return null; }
		}

		[Fact]
		public void ClanDetailsAnswerOfTheCrewServerBecomesTheResponseClasses()
		{
			// Port 0 asks the OS for a free loopback port; the probe is stopped so that the
			// HttpListener can take the same number.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			var server = new HttpListener();
			server.Prefixes.Add("http://127.0.0.1:" + port + "/");
			server.Start();
			string sent = null;
			// BeginGetContext is not called again, so only the first request gets this answer.
			server.BeginGetContext(ar =>
			{
				HttpListenerContext ctx = server.EndGetContext(ar);
				sent = new StreamReader(ctx.Request.InputStream).ReadToEnd();
				byte[] answer = Encoding.UTF8.GetBytes("{\"message_type\":104,\"message_data\":{\"status\":200,\"clan\":{\"id\":\"c7\",\"name\":\"Pastry Crew\","
					+ "\"max_cap\":30,\"members\":[{\"id\":\"p1\",\"name\":\"Ann\",\"role\":1,\"score\":500}]},\"clan_status\":{\"hash\":\"h1\",\"player_id\":\"p1\"}}}");
				ctx.Response.OutputStream.Write(answer, 0, answer.Length);
				ctx.Response.Close();
			}, null);

			HeadlessEngine.Reset();
			var common = new ZaldaLiaCommonData("device", "7.5", "1.8.2", "app", 1, 10, "Android", "10", "dev", "en", null, null, null, null, null,
				null, null, null, 0, null, null, null, null, null, null, null, null, null, null, null, null);
			// The manager is pointed at the local listener's path, so the request stays on this
			// machine.
			ClanManager.Instance.Initialize(new NoSavedCrew(), common, "http://127.0.0.1:" + port + "/clans/api/common.php");
			ServerResponseClanDetails details = null;
			RequestStatus status = RequestStatus.eWaiting;
			ClanManager.Instance.GetClanDetails((s, r) => { status = s; details = r; }, "c7");
			Until(() => details != null, 500, 10);
			server.Stop();

			Assert.StartsWith("message_type=104&data=", sent);
			Assert.Equal(RequestStatus.eSuccess, status);
			Assert.Equal(ServerStatusCode.eOk, details.Status);
			Assert.Equal("Pastry Crew", details.ClanInfo.Name);
			Assert.Equal("Ann", details.ClanInfo.MemberList[0].Name);
			Assert.Equal("h1", details.CurrentClanStatus.ClanHash);
		}
	}
}
