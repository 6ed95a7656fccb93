// Stand-in for the crew server (.../clans/api/common.php), written from ZaldaLia.ClanSystem's ClanManager and its request and
// response classes: a form POST of message_type (ServerMessageType) and data {common, message_data} with a Bearer token,
// answered {"message_type", "message_data": {"status": ServerStatusCode, ...}}, gzipped when common.compression is "gz".
// Crews, members, chat (messages, help requests, join requests) and tournaments are kept; times are seconds since 1970.
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	static class Crews
	{
		// ServerStatusCode
		const int InvalidToken = 199, Ok = 200, HashUnchanged = 204, ClanFull = 209, TargetReached = 218, RewardClaimed = 220,
			InvalidClan = 221, InvalidTournament = 222, InvalidMember = 224, InvalidTargetMessage = 225, AlreadyRequested = 226, UnAuthorized = 401;
		// Role (and MemberRole.EX_LEADER), ClanType.eClosed, TournamentType.eIndividual, LeaderBoardType.eInterClanLeaderBoard
		const int Admin = 1, Member = 2, ExLeader = 3, Closed = 2, Intra = 1, Individual = 3, InterBoard = 2;
		// ChatMessageType
		const int WantsToJoin = 1, Joined = 2, Left = 3, RequestedResource = 4, EditedClan = 5, ChangedRole = 6, CreditedResource = 7,
			EditedPlayer = 8, RejectedJoin = 11, Created = 12;

		// The calls about one crew, and those of the crew's members (an edit is a 107 with a clan_id)
		static readonly int[] CrewCalls = { 101, 104, 105, 106, 107, 109, 110, 111, 113, 115 }, MemberCalls = { 106, 107, 109, 110, 111, 113 };

		static JObject Clans => Program.Section("clans");

		internal static byte[] Handle(int type, JObject c, JObject m, string authorization)
		{
			JObject tokens = Program.Section("tokens");
			string token = authorization != null && authorization.StartsWith("Bearer ") ? authorization.Substring(7) : null;
			JObject reply;
			if (type == 99) // eRefreshToken: a new session token, which the client sends as the bearer from then on
			{
				token = Guid.NewGuid().ToString("N");
				tokens[token] = Program.Now;
				reply = Status(Ok, new JObject { ["token"] = token, ["expiry"] = 24 * 60 });
			}
			else reply = token != null && tokens[token] != null ? Answer(type, m, c) : Status(InvalidToken);
			byte[] body = Program.Utf8(new JObject { ["message_type"] = type, ["message_data"] = reply }.ToString(Formatting.None));
			return (string)c["compression"] == "gz" ? Program.Gzip(body) : body;
		}

		static JObject Answer(int type, JObject m, JObject c)
		{
			string clanId = (string)m["clan_id"], playerId = (string)m["player_id"];
			JObject clan = clanId == null ? null : Clans[clanId] as JObject, me = Find(Members(clan), playerId);
			if (me != null) me["seen"] = Program.Now;
			int count = (int?)m["count"] > 0 ? (int)m["count"] : 50, page = Math.Max(1, (int?)m["page"] ?? 1);
			if (clan == null && CrewCalls.Contains(type) && (type != 107 || clanId != null)) return Status(InvalidClan);
			if (me == null && MemberCalls.Contains(type) && (type != 107 || clanId != null)) return Status(InvalidMember);
			switch (type)
			{
				case 100: // eSearchClan: by part of the name, id, country and type; best score first, a page of "count"
					string name = (string)m["name"], id = (string)m["id"], country = (string)m["country"];
					int clanType = (int?)m["type"] ?? 0;
					var found = Clans.Properties().Select(p => View((JObject)p.Value)).Where(k =>
						(name == null || ((string)k["name"] ?? "").Contains(name, StringComparison.OrdinalIgnoreCase)) && (id == null || (string)k["id"] == id)
						&& (country == null || (string)k["country"] == country) && (clanType <= 0 || (int)k["type"] == clanType));
					return Status(Ok, new JObject { ["clans"] = new JArray(found.OrderByDescending(k => (long)k["score"]).Skip((page - 1) * count).Take(count)) });
				case 101: // eJoinClan: an open crew takes the player at once; a closed one gets a join request in its chat
					if (Members(clan).Count >= (int)clan["max_cap"]) return Status(ClanFull);
					if ((int)clan["type"] != Closed)
					{
						JObject joined = NewMember((string)m["username"], (long?)m["score"] ?? 0, Member, c);
						Members(clan).Add(joined);
						Say(clan, Joined, joined, null);
						Bump(clan, "version");
						return Details(clan, (string)joined["id"]);
					}
					string requestId = (string)m["request_id"] ?? Program.NewId("r");
					JObject requests = Program.Child(Program.Section("join_requests"), requestId);
					if ((int?)requests[clanId]?["status"] == 2) return Status(AlreadyRequested);
					// The player id the player gets if taken; the request message is sent under it.
					JObject would = NewMember((string)m["username"], (long?)m["score"] ?? 0, Member, c);
					would["request_id"] = requestId;
					requests[clanId] = new JObject { ["clan_id"] = clanId, ["request_id"] = requestId, ["status"] = 2 };
					Say(clan, WantsToJoin, would, (string)m["msg"])["join"] = would;
					return Status(Ok, new JObject { ["request_id"] = requestId, ["clan_id"] = clanId });
				case 102: // eJoinClanAcknowledgement: the state of each crew the request went to (player_id once taken)
					var acks = (Program.Section("join_requests")[(string)m["request_id"] ?? ""] as JObject)?.Properties().Select(p => p.Value);
					return Status(Ok, new JObject { ["acknowledgements"] = new JArray(acks ?? Enumerable.Empty<JToken>()) });
				case 103: // eDeleteRequestDocument
					Program.Section("join_requests").Remove((string)m["request_id"] ?? "");
					return Status(Ok);
				case 104: // eClanDetails: 204 while the crew is as the hash the client holds says
					return (string)m["hash"] == Hash(clan) ? Status(HashUnchanged) : Details(clan, playerId);
				case 105: // eMemberDetails
					var ids = (m["member_ids"] as JArray)?.Select(i => (string)i).ToList();
					return Status(Ok, new JObject { ["members"] = new JArray(View(clan)["members"].Where(x => ids == null || ids.Contains((string)x["id"]))) });
				case 106: // eUpdatePlayerDetails: score is added, level and name replace
					me["score"] = (long)me["score"] + ((long?)m["score"] ?? 0);
					if ((int?)m["level"] > 0) me["level"] = m["level"];
					if (m["username"] != null && (string)m["username"] != (string)me["name"])
					{
						Say(clan, EditedPlayer, me, (string)m["username"]);
						me["name"] = m["username"];
					}
					Bump(clan, "version");
					return Status(Ok);
				case 107: // eCreateOrEditClan: without clan_id a new crew led by the player, else an edit by its leader
					if (clanId == null)
					{
						JObject leader = NewMember((string)m["username"], (long?)m["score"] ?? 0, Admin, c);
						clan = new JObject
						{
							["id"] = Program.NewId("c"), ["name"] = m["name"], ["icon"] = m["icon"] ?? 0, ["max_cap"] = (int?)m["max_cap"] > 0 ? m["max_cap"] : 50,
							["desc"] = m["desc"], ["country"] = m["country"], ["type"] = m["type"] ?? 1, ["clan_level"] = 1, ["req_level"] = m["req_level"] ?? 0,
							["helps_given"] = 0, ["active_pts"] = 0, ["tournament_won"] = 0, ["manual_creation"] = false,
							["members"] = new JArray(leader), ["messages"] = new JArray(),
						};
						Clans[(string)clan["id"]] = clan;
						Say(clan, Created, leader, null);
						Bump(clan, "version");
						return Details(clan, (string)leader["id"]);
					}
					if ((int)me["role"] != Admin) return Status(UnAuthorized);
					foreach (string key in new[] { "name", "type", "icon", "desc", "country", "max_cap", "req_level" })
						if (m[key] != null) clan[key] = m[key];
					Say(clan, EditedClan, me, null);
					Bump(clan, "version");
					return Details(clan, playerId);
				case 109: // eMemberStatusOrClanExit: leave (own id, role 0), kick (role -1) or a new role, by the leader
					JObject target = Find(Members(clan), (string)m["member_id"]);
					int role = (int?)m["role"] ?? 0;
					if (target == null) return Status(InvalidMember);
					Bump(clan, "version");
					if (target == me && role == 0)
					{
						Members(clan).Remove(me);
						Say(clan, Left, me, null);
						if (!Members(clan).Any()) Clans.Remove(clanId);
						else if (!Members(clan).Any(x => (int)x["role"] == Admin)) Members(clan)[0]["role"] = Admin;
						return Status(Ok);
					}
					if ((int)me["role"] != Admin) return Status(UnAuthorized);
					if (role == -1)
					{
						Members(clan).Remove(target);
						Say(clan, Left, me, (string)target["name"]);
					}
					else
					{
						target["role"] = role;
						if (role == Admin && target != me) me["role"] = ExLeader;
						Say(clan, ChangedRole, me, (string)target["name"])["current_limit"] = role == Admin ? 1 : 0;
					}
					return Details(clan, playerId);
				case 110: // eSendMessage: help request (4), emote (9) or text (10); "expiry" in minutes, 0 for none
					Say(clan, (int?)m["type"] ?? 10, me, (string)m["data"], (int?)m["limit"] ?? 0, (int?)m["expiry"] ?? 0);
					return Status(Ok);
				case 111: // eGetMessages: the newest "count" (of one type, or all), oldest first; 204 while the chat hash holds
					var expired = Messages(clan).Where(x => (long)x["delete_after"] != 0 && (long)x["delete_after"] <= Program.Now).ToList();
					foreach (var x in expired) x.Remove();
					if (expired.Count > 0) Bump(clan, "chat");
					string chatHash = "chat" + clan["chat"];
					if ((string)m["hash"] == chatHash) return Status(HashUnchanged, new JObject { ["server_time"] = Program.Now });
					int messageType = (int?)m["type"] ?? 0;
					var page1 = Messages(clan).Where(x => messageType == 0 || (int)x["type"] == messageType).Reverse().Skip((page - 1) * count).Take(count).Reverse()
						.Select(x => { var v = (JObject)x.DeepClone(); v.Remove("join"); return v; });
					return Status(Ok, new JObject { ["hash"] = chatHash, ["messages"] = new JArray(page1), ["server_time"] = Program.Now });
				case 113: // eModifyOrDeleteMessage
					JObject msg = Find(Messages(clan), (string)m["message_id"]);
					int action = (int?)m["action"] ?? 0, kind = (int?)msg?["type"] ?? 0;
					if (msg == null || action == 1 && (kind != CreditedResource || (string)msg["data"] != playerId)
						|| action == 2 && (kind != RequestedResource || (string)msg["sender_id"] == playerId || (int)msg["current_limit"] >= (int)msg["limit"])
						|| (action == 3 || action == 4) && kind != WantsToJoin)
						return Status(InvalidTargetMessage);
					if ((action == 3 || action == 4) && (int)me["role"] != Admin) return Status(UnAuthorized);
					if (action == 3 && Members(clan).Count >= (int)clan["max_cap"]) return Status(ClanFull);
					Bump(clan, "chat");
					if (action == 1) msg.Remove(); // the credited resource is claimed by the player it went to
					if (action == 2) // a help: one more on the request, and a credited resource (its limit the asked resource's type) for the one who asked
					{
						msg["current_limit"] = (int)msg["current_limit"] + 1;
						me["helps_given"] = (long)me["helps_given"] + 1;
						clan["helps_given"] = (long)clan["helps_given"] + 1;
						Say(clan, CreditedResource, me, (string)msg["sender_id"], int.TryParse((string)msg["data"], out int resource) ? resource : 0);
					}
					if (action == 3 || action == 4) // a join request taken or turned down
					{
						var joiner = (JObject)msg["join"];
						var ack = Program.Section("join_requests")[(string)joiner["request_id"] ?? ""]?[clanId] as JObject;
						msg.Remove();
						if (ack != null) ack["status"] = action == 3 ? 3 : 1;
						if (action == 4) Say(clan, RejectedJoin, me, (string)joiner["name"]);
						else
						{
							if (ack != null) ack["player_id"] = joiner["id"];
							joiner.Remove("request_id");
							joiner["joined_on"] = Program.Now;
							Members(clan).Add(joiner);
							Say(clan, Joined, joiner, null);
						}
					}
					if (action == 6) msg["likes"] = (int)msg["likes"] + 1;
					Bump(clan, "version");
					return Status(Ok);
				case 114: // eCreateTournament: a crew (or, individual, a player) enters an open tournament of the template, or a new one
					int template = (int?)m["template_id"] ?? 0, tourType = (int?)m["type"] ?? 0, seats = (int?)m["participants"] ?? 0;
					long start = (long?)m["start_time"] ?? 0;
					string entrant = tourType == Individual ? (string)m["unique_id"] ?? Program.NewId("u") : clanId;
					if (tourType != Individual && me == null) return Status(InvalidMember);
					var same = Program.Section("tournaments").Properties().Select(p => (JObject)p.Value)
						.Where(t => (int)t["template_id"] == template && (int)t["type"] == tourType && (long)t["unlock_time"] == start).ToList();
					JObject tour = same.FirstOrDefault(t => Entrants(t)[entrant] != null)
						?? same.FirstOrDefault(t => tourType != Intra && (seats <= 0 || Entrants(t).Count < seats));
					if (tour == null)
					{
						tour = new JObject
						{
							["id"] = Program.NewId("t"), ["template_id"] = template, ["type"] = tourType, ["target"] = m["target"] ?? 0, ["unlock_time"] = start,
							["duration"] = m["duration"] ?? 0, ["clans"] = new JObject(), ["players"] = new JObject(),
						};
						Program.Section("tournaments")[(string)tour["id"]] = tour;
					}
					Entry(tour, entrant, tourType == Individual ? (string)m["username"] : (string)clan["name"], clan);
					return Status(Ok, new JObject { ["tournament_id"] = tour["id"], ["unique_id"] = tourType == Individual ? entrant : null });
				case 115: // eGetTournamentIDs: the crew's tournaments
					var mine = Program.Section("tournaments").Properties().Select(p => p.Value).Where(t => t["clans"][clanId] != null)
						.Select(t => new JObject { ["id"] = t["id"], ["template_id"] = t["template_id"] });
					return Status(Ok, new JObject { ["tournaments"] = new JArray(mine) });
			}
			JObject tournament = Program.Section("tournaments")[(string)m["tournament_id"] ?? ""] as JObject;
			if (type != 120 && tournament == null) return Status(InvalidTournament);
			switch (type)
			{
				case 116: // eGetTournament: with the crew's score (or the player's)
					long score = (long?)tournament["clans"][clanId ?? ""]?["score"] ?? (long?)tournament["players"][playerId ?? ""]?["score"] ?? 0;
					var info = (JObject)tournament.DeepClone();
					info.Remove("clans"); info.Remove("players");
					info["score"] = score;
					info["expired"] = Program.Now >= (long)info["unlock_time"] + (long)info["duration"] * 60;
					return Status(Ok, new JObject { ["tournament"] = info });
				case 117: // eGetTournamentLeaderBoard: the crews (inter) or the players (of the crew, or all in an individual one)
					var rows = (int?)m["type"] == InterBoard
						? ((JObject)tournament["clans"]).Properties().Select(p => new JObject
							{ ["id"] = p.Name, ["clan_id"] = p.Name, ["name"] = p.Value["name"], ["clan_name"] = p.Value["name"], ["icon"] = p.Value["icon"], ["score"] = p.Value["score"], ["level"] = p.Value["level"] })
						: ((JObject)tournament["players"]).Properties().Where(p => (int)tournament["type"] == Individual || (string)p.Value["clan_id"] == clanId)
							.Select(p => new JObject
							{ ["id"] = p.Name, ["name"] = p.Value["name"], ["clan_id"] = p.Value["clan_id"], ["score"] = p.Value["score"], ["level"] = p.Value["level"], ["reward_claimed"] = p.Value["reward_claimed"] });
					return Status(Ok, new JObject { ["leaderboard"] = new JArray(rows.OrderByDescending(r => (long)r["score"])) });
				case 118: // eUpdateTournamentDetails: a score added (with the player's name sent), or the player's reward claimed
					bool individual = (int)tournament["type"] == Individual;
					if (!individual && me == null) return Status(InvalidMember);
					JObject player = Entry(tournament, playerId ?? "", (string)m["username"] ?? (string)me?["name"], clan);
					if ((bool?)m["claim_reward"] == true)
					{
						if ((bool)player["reward_claimed"]) return Status(RewardClaimed);
						player["reward_claimed"] = true;
						return Status(Ok);
					}
					if ((string)m["username"] is string sent) player["name"] = sent;
					JObject crew = individual ? null : Entry(tournament, clanId, (string)clan["name"], clan);
					long target = (long)tournament["target"];
					if (target > 0 && (long)(crew ?? player)["score"] >= target) return Status(TargetReached);
					long add = (long?)m["score"] ?? 0;
					player["score"] = (long)player["score"] + add;
					if (crew != null) crew["score"] = (long)crew["score"] + add;
					return Status(Ok);
				default: // eGetGeneralLeaderboard: crews by score
					var board = Clans.Properties().Select(p => View((JObject)p.Value)).Where(k => m["country"] == null || (string)k["country"] == (string)m["country"])
						.OrderByDescending(k => (long)k["score"]).Skip((page - 1) * count).Take(count)
						.Select(k => new JObject { ["id"] = k["id"], ["clan_id"] = k["id"], ["name"] = k["name"], ["clan_name"] = k["name"], ["icon"] = k["icon"], ["score"] = k["score"], ["level"] = k["clan_level"] });
					return Status(Ok, new JObject { ["leaderboard"] = new JArray(board) });
			}
		}

		static JObject Status(int status, JObject data = null)
		{
			data ??= new JObject();
			data["status"] = status;
			return data;
		}

		static JObject Details(JObject clan, string playerId) =>
			Status(Ok, new JObject { ["clan"] = View(clan), ["clan_status"] = new JObject { ["hash"] = Hash(clan), ["player_id"] = playerId } });

		/// <summary>The crew as the client reads it (ClanInfoAdvanced): members with their online flag, size and score summed.</summary>
		static JObject View(JObject clan)
		{
			var view = (JObject)clan.DeepClone();
			view.Remove("messages"); view.Remove("version"); view.Remove("chat");
			foreach (JObject member in Members(view)) member["online"] = Program.Now - ((long?)member["seen"] ?? 0) < 300;
			view["cur_cap"] = Members(view).Count;
			view["score"] = Members(view).Sum(x => (long)x["score"]);
			return view;
		}

		static string Hash(JObject clan) => "crew" + clan["version"];
		static void Bump(JObject clan, string counter) => clan[counter] = ((long?)clan[counter] ?? 0) + 1;
		static JArray Members(JObject clan) => clan?["members"] as JArray ?? new JArray();
		static JArray Messages(JObject clan) => clan?["messages"] as JArray ?? new JArray();
		static JObject Find(JArray list, string id) => id == null ? null : list.FirstOrDefault(x => (string)x["id"] == id) as JObject;
		static JObject Entrants(JObject tournament) => (JObject)tournament[(int)tournament["type"] == Individual ? "players" : "clans"];

		static JObject NewMember(string name, long score, int role, JObject common) => new JObject
		{
			["id"] = Program.NewId("p"), ["name"] = name, ["joined_on"] = Program.Now, ["role"] = role, ["score"] = score, ["helps_given"] = 0L,
			["level"] = (int?)common["level_num"] ?? 0, ["fbid"] = common["fbid"], ["gpgsid"] = common["gpgs_id"], ["seen"] = Program.Now,
		};

		/// <summary>A tournament's entry for a crew (by crew id) or a player (by player id), made on first use.</summary>
		static JObject Entry(JObject tournament, string id, string name, JObject clan)
		{
			bool isCrew = clan != null && id == (string)clan["id"];
			JObject entry = Program.Child((JObject)tournament[isCrew ? "clans" : "players"], id);
			if (entry["score"] == null)
			{
				entry["name"] = name; entry["score"] = 0L; entry["reward_claimed"] = false;
				if (isCrew) { entry["icon"] = clan["icon"]; entry["level"] = clan["clan_level"]; }
				else { entry["clan_id"] = clan?["id"]; entry["level"] = (int?)Find(Members(clan), id)?["level"] ?? 0; }
			}
			return entry;
		}

		/// <summary>A chat message from sender (a member, or a player asking to join), its id and time set here.</summary>
		static JObject Say(JObject clan, int type, JObject sender, string data, int limit = 0, int expiryMinutes = 0)
		{
			var msg = new JObject
			{
				["id"] = Program.NewId("m"), ["sender_id"] = sender?["id"], ["sender_name"] = sender?["name"], ["data"] = data, ["type"] = type,
				["limit"] = limit, ["current_limit"] = 0, ["created_on"] = Program.Now.ToString(), ["delete_after"] = expiryMinutes > 0 ? Program.Now + expiryMinutes * 60L : 0L, ["likes"] = 0,
			};
			Messages(clan).Add(msg);
			Bump(clan, "chat");
			return msg;
		}
	}
}
