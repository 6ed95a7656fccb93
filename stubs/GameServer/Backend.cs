// Stand-in for the game backend (https://game-backend.example/client/api), written from RYServerInterface and its callers:
// a form POST of message_type (eRequestMessageType) and data {common, message_data}, answered {"message_data": {"status", "data"}}
// with status 301 (Success) or 302 (Failure). Progress, scores, gifts and the rest are kept per Facebook or Play Games id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	static class Backend
	{
		// The language files, which the game asks for under the one name "loc_details".
		static readonly string[] Languages = "en en_d de de_d it it_d es es_d fr fr_d ch ch_d ja ja_d th th_d ko ko_d sch sch_d pt pt_d tr tr_d".Split(' ');

		internal static string Handle(int type, JObject c, JObject m)
		{
			JObject progress = Program.Section("progress"), gifts = Program.Section("gifts"), scores = Program.Section("scores");
			string user = (string)m["user_id"];
			switch (type)
			{
				case 107: // ServerTime
					return Answer(true, new JObject { ["server_time"] = Program.Now });
				case 104: // GameConfig: the fingerprint (a hash a config), or the configs asked for, each Base64 of gzipped JSON
					if (m["required_configs"] is JArray names)
					{
						var wanted = names.Select(n => (string)n).ToList();
						if (wanted.Contains("loc_details")) wanted.AddRange(Languages);
						var configs = new JObject();
						foreach (var (key, text) in Configs().Where(f => wanted.Contains(f.key)))
							configs[key] = Convert.ToBase64String(Program.Gzip(Program.Utf8(text)));
						return Answer(true, new JObject { ["game_config"] = configs });
					}
					var fingerprint = new JObject();
					foreach (var (key, text) in Configs()) fingerprint[key] = Convert.ToHexString(MD5.HashData(Program.Utf8(text))).ToLowerInvariant();
					// and a free offer (one marked "free") that the player has not redeemed
					var answer = new JObject { ["fingerprint"] = fingerprint };
					var free = Program.Section("offers").Properties().FirstOrDefault(o => (bool?)o.Value["free"] == true && Offer(o.Name, c) != null);
					if (free != null) answer["free_offer"] = Offer(free.Name, c);
					return Answer(true, answer);
				case 124: // UpdateIAPDetails: the iap_details config, when there is one
					var iap = Configs().FirstOrDefault(f => f.key == "iap_details").text;
					return Answer(true, iap == null ? null : new JObject { ["iap_details"] = Convert.ToBase64String(Program.Gzip(Program.Utf8(iap))) });
				case 102: // SetProgress: the profile as sent, plus the device that saved it
					if (!(m["profile_data"] is JObject profile) || !Players(m).Any()) return Answer(false);
					profile["record_id"] = c["unique_id"];
					foreach (string id in Players(m)) progress[id] = profile;
					return Answer(true);
				case 103: // GetProgress
					var saved = Players(m).Select(id => progress[id]).FirstOrDefault(p => p != null);
					return Answer(saved != null, saved == null ? null : new JObject { ["profile_data"] = saved });
				case 108: // BestGame: the quick data (gold, star, level) of the saved progress; Failure when nothing is saved
					var best = Players(m).Select(id => progress[id]?["quick_data"]).FirstOrDefault(q => q != null);
					return Answer(best != null, best == null ? null : new JObject { ["quick_data"] = best });
				case 109: // RequestGift: one gift a friend, from this player
					foreach (var f in (m["friendinfo_list"] as JArray ?? new JArray()).OfType<JObject>())
						gifts[Program.NewId("g")] = new JObject
						{
							["to"] = f["friend_id"], ["friend_id"] = user, ["friend_name"] = m["user_name"], ["item_type"] = f["item_type"],
							["item_state"] = f["item_state"], ["item_count"] = f["item_count"], ["gender"] = m["gender"] ?? 1,
						};
					return Answer(user != null);
				case 111: // GetGifts
					var mine = gifts.Properties().Where(g => (string)g.Value["to"] == user).Select(g => { var o = (JObject)g.Value.DeepClone(); o.Remove("to"); o["obj_id"] = g.Name; return o; });
					return Answer(true, new JObject { ["gift_data"] = new JArray(mine) });
				case 112: // GetGiftCount
					return Answer(true, new JObject { ["count"] = gifts.Properties().Count(g => (string)g.Value["to"] == user) });
				case 110: // UpdateGift: the gifts handled are gone
					foreach (var id in (m["obj_id_list"] as JArray ?? new JArray()).Select(i => (string)i))
						if ((string)gifts[id]?["to"] == user) gifts.Remove(id);
					return Answer(true);
				case 113: // SetLeaderboard: a score a level key ("level_N")
					var entry = Program.Child(scores, user ?? "");
					entry["name"] = m["user_name"];
					Program.Child(entry, "levels").Merge(m["score_list"]);
					return Answer(true);
				case 114: // GetLeaderboard: the player and the friends with a score on the level
					string level = "level_" + m["level"];
					var board = (m["friend_list"] as JArray ?? new JArray()).Select(i => (string)i).Append(user).Distinct()
						.Where(id => scores[id]?["levels"]?[level] != null)
						.Select(id => new JObject { ["fbid"] = id, ["name"] = scores[id]["name"], ["score"] = scores[id]["levels"][level] });
					return Answer(true, new JObject { ["leaderboard_data"] = new JArray(board.OrderByDescending(e => (long)e["score"])) });
				case 115: // GetFriendLevels: {friend id: level} from each friend's saved progress
					var levels = (m["friend_list"] as JArray ?? new JArray()).Select(i => (string)i).Where(id => progress["fb:" + id]?["quick_data"] != null)
						.Select(id => new JObject { [id] = JObject.Parse((string)progress["fb:" + id]["quick_data"])["level"] });
					return Answer(true, new JObject { ["friends_level"] = new JArray(levels) });
				case 117: // SetLeaderboardForSpecialEvent: the event's total score of the player
					Program.Child(Program.Section("event_scores"), (string)m["event_id"] ?? "")[user ?? ""] = new JObject { ["fbid"] = user, ["name"] = m["user_name"], ["score"] = m["score_list"] };
					return Answer(true);
				case 118: // GetLeaderboardForSpecialEvent
					var all = (Program.Section("event_scores")[(string)m["event_id"] ?? ""] as JObject)?.Properties().Select(p => p.Value).OrderByDescending(e => (long)e["score"]);
					return Answer(true, new JObject { ["event_id"] = m["event_id"], ["leaderboard_data"] = new JArray(all ?? Enumerable.Empty<JToken>()) });
				case 133: // SetVolatileData: the game data string, per Facebook id or device
					Program.Section("volatile")[(string)m["fbid"] ?? (string)c["unique_id"] ?? ""] = m["game_data"];
					return Answer(true);
				case 134: // GetVolatileData
					var game = Program.Section("volatile")[(string)m["fbid"] ?? (string)c["unique_id"] ?? ""];
					return Answer(true, game == null ? null : new JObject { ["game_data"] = game });
				case 127: // GetAnnouncements: none are published here
					return Answer(true, new JObject { ["announcements"] = new JArray() });
				case 128: // LikedOnPost
					foreach (var id in (m["liked_on"] as JArray ?? new JArray()).Select(i => (string)i))
						Program.Section("likes")[id] = ((int?)Program.Section("likes")[id] ?? 0) + 1;
					return Answer(true);
				case 129: // LikesCount
					return Answer(true, new JObject { ["likes"] = Program.Section("likes").DeepClone() });
				case 101: // PushNotification: the device's push token
					Program.Section("push_tokens")[(string)c["unique_id"] ?? ""] = m["push_devicetoken"];
					return Answer(true);
				case 123: // PushNotificationMessage: accepted; there is no push service to deliver it
				case 116: // dumpUserPlayData
				case 126: // SendDDNAid
				case 131: // ErrorAnalysis
				case 132: // FetchAttributionStatus: accepted, no attribution known
					return Answer(true);
				case 130: // DeepLinkOffer: the offer of the id (status 0), or its redemption (status 1)
				case 105: // RedeemFreeOffer: the offer of offer_id redeemed
					var offer = Offer((string)(m["id"] ?? m["offer_id"]) ?? "", c);
					if (offer != null && type == 130 && (int?)m["status"] != 1) return Answer(true, new JObject { ["offer_data"] = offer });
					if (offer != null) Program.Child(Program.Section("offers_redeemed"), (string)offer["offer_id"])[Player(c)] = Program.Now;
					return Answer(offer != null);
				default: // VerifyReceipt (no store here: not verified), Apple Watch calls
					return Answer(false);
			}
		}

		static string Answer(bool success, JObject data = null) =>
			new JObject { ["message_data"] = new JObject { ["status"] = success ? 301 : 302, ["data"] = data ?? new JObject() } }.ToString(Formatting.None);

		/// <summary>The ids a progress is kept under: the Facebook id and the Play Games id sent.</summary>
		static IEnumerable<string> Players(JObject m)
		{
			if (m["fbid"] != null) yield return "fb:" + m["fbid"];
			if (m["gpgs_id"] != null) yield return "gp:" + m["gpgs_id"];
		}

		/// <summary>The one redeeming an offer: the Facebook id, else the device.</summary>
		static string Player(JObject c) => (string)c["fbid"] ?? (string)c["unique_id"] ?? "";

		/// <summary>The offer of the id in the state's "offers" ({offer_title, offer_desc, reward_items: {reward type: count}}), as the
		/// game reads it; null when there is none or the player has redeemed it.</summary>
		static JObject Offer(string id, JObject c)
		{
			if (!(Program.Section("offers")[id] is JObject offer) || Program.Section("offers_redeemed")[id]?[Player(c)] != null) return null;
			var data = (JObject)offer.DeepClone();
			data["offer_id"] = int.Parse(id);
			return data;
		}

		static IEnumerable<(string key, string text)> Configs() =>
			Program.ConfigDir == null || !Directory.Exists(Program.ConfigDir) ? Enumerable.Empty<(string, string)>()
			: Directory.GetFiles(Program.ConfigDir, "*.json").OrderBy(p => p).Select(p => (Path.GetFileNameWithoutExtension(p), File.ReadAllText(p, Encoding.UTF8)));
	}
}
