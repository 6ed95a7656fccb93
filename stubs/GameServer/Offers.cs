// Stand-in for the personalised-offer ("Robin Hood") server (live/stage/dev .../clientside_php/common.php), written from
// RensaVo's STEServerInterface and RensaVoEventsManager: a form POST of message_type (eSTEMessageType) and data {common, message_data},
// answered {"message_type": the reply's type, "message_data": {"status": 301, ...}}. A device gets a token at init; no campaign
// (offer) is ever running here, so none is handed out; events, purchases and logs are accepted and counted.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	static class Offers
	{
		// The reply type of each request type; the others are answered under their own type.
		static readonly Dictionary<int, int> Replies = new Dictionary<int, int>
		{
			[1] = 2, [3] = 4, [5] = 6, [7] = 8, [9] = 10, [11] = 12, [13] = 14, [15] = 16, [17] = 18, [19] = 20, [21] = 22, [24] = 25, [27] = 28, [29] = 30, [32] = 33,
		};

		internal static string Handle(int type, JObject c, JObject m)
		{
			JObject device = Program.Child(Program.Section("offer_devices"), (string)c["device_id"] ?? "");
			var data = new JObject { ["status"] = 301 };
			switch (type)
			{
				case 1: // eReq_InitSDK: the device's token (a number), kept across launches
					device["token"] ??= Program.Section("offer_devices").Count;
					data["token"] = device["token"];
					break;
				case 3: // eReq_Settings: an empty fingerprint (no configs), or the configs asked for (none)
					if (m["required_configs"] != null) data["game_config"] = new JObject();
					else { data["fingerprint"] = new JObject(); data["should_log"] = 0; }
					break;
				case 7: case 9: case 11: case 13: // a campaign reached, viewed, converted, its push received
					data["c_id"] = m["c_id"];
					break;
				case 29: // eReq_ChurnDetails: nothing is known of the player here
					data["churn_details"] = new JObject();
					break;
			}
			foreach (string list in new[] { "events", "purchases", "logs" })
				if (m[list] is JArray items) device[list] = ((int?)device[list] ?? 0) + items.Count;
			return new JObject { ["message_type"] = Replies.TryGetValue(type, out int reply) ? reply : type, ["message_data"] = data }.ToString(Formatting.None);
		}
	}
}
