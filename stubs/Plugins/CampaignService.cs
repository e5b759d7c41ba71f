// Replacement for the campaign service (the server behind present codes): it answers from a table of
// campaigns and codes in a text file and keeps the users it registered, the codes it handed out and
// the codes used in a record file; nothing goes over the network. Each call is answered on the next
// frame (Reply.IsDone).
//
// The table is CampaignService.TableFile, else the environment variable CAMPAIGN_TABLE, else
// CampaignService/campaigns.txt beside this library (its format is described at its top). The
// records are CampaignService.RecordFile, else CAMPAIGN_RECORDS, else campaign/records.txt beside
// the app's data folder. A missing table is a service that cannot be reached (Error.Network).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class CampaignService
{
	/// <summary>The version of this service library.</summary>
	public const string Version = "CampaignService 1.0";

	public static string TableFile;
	public static string RecordFile;

	public enum Error
	{
		None,
		Network,		// the service cannot be reached
		Maintenance,	// the service is under maintenance
		UnknownUser,	// the user id was not registered here
		MemberOnly,		// the campaign hands out codes to members only
		Unmatch,		// the code belongs to another campaign
		Ended,			// the campaign has ended (or has no code left to hand out)
		Unexist,		// no such code (or campaign)
		Used,			// the code was used already
	}

	public class Campaign
	{
		public string id;
		public int type;		// 0: the player types a code; 1: the service hands out codes
		public string state;	// open, members or ended
		public string name;
		public string message;
	}

	class Code
	{
		public string campaign;
		public string code;
		public string reward;
		public string handedOutBy;	// the campaign that hands it out (null: a code to be typed)
	}

	/// <summary>The answer to a call; read it once IsDone.</summary>
	public class Reply
	{
		readonly int m_frame = Time.frameCount;
		public Error error;
		public string userId;
		public List<Campaign> campaigns;
		public List<string> codes;
		public string reward;

		public bool IsDone
		{
			get { return Time.frameCount > m_frame; }
		}
	}

	static string Table()
	{
		if (!string.IsNullOrEmpty(TableFile)) return TableFile;
		string env = Environment.GetEnvironmentVariable("CAMPAIGN_TABLE");
		if (!string.IsNullOrEmpty(env)) return env;
		return Path.Combine(AppContext.BaseDirectory, "CampaignService", "campaigns.txt");
	}

	static string Records()
	{
		if (!string.IsNullOrEmpty(RecordFile)) return RecordFile;
		string env = Environment.GetEnvironmentVariable("CAMPAIGN_RECORDS");
		if (!string.IsNullOrEmpty(env)) return env;
		string data = Path.GetFullPath(Application.persistentDataPath).TrimEnd(Path.DirectorySeparatorChar);
		return Path.Combine(Path.GetDirectoryName(data), "campaign", "records.txt");
	}

	/// <summary>Registers a new user; the reply holds its id.</summary>
	public static Reply Register()
	{
		return Serve("register", null, (table, records, reply) =>
		{
			int n = 1;
			foreach (string[] r in records) if (r[0] == "user") n++;
			reply.userId = "U" + n.ToString("D6");
			Record("user", reply.userId);
		});
	}

	/// <summary>The campaigns running now (open or for members).</summary>
	public static Reply GetCampaigns(string userId)
	{
		return Serve("campaigns", userId, (table, records, reply) =>
		{
			reply.campaigns = new List<Campaign>();
			foreach (Campaign c in Campaigns(table)) if (c.state != "ended") reply.campaigns.Add(c);
		});
	}

	/// <summary>
	/// The codes a hand-out campaign gives this user: the ones handed to them before, else the next
	/// code nobody has had.
	/// </summary>
	public static Reply DistCode(string userId, string campaignId)
	{
		return Serve("distcode " + campaignId, userId, (table, records, reply) =>
		{
			Campaign c = Campaigns(table).Find(x => x.id == campaignId);
			if (c == null || c.type != 1) { reply.error = Error.Unexist; return; }
			if (c.state == "ended") { reply.error = Error.Ended; return; }
			if (c.state == "members" && !records.Exists(r => r[0] == "member" && r[1] == userId)) { reply.error = Error.MemberOnly; return; }
			reply.codes = new List<string>();
			foreach (string[] r in records) if (r[0] == "hand" && r[1] == campaignId && r[2] == userId) reply.codes.Add(r[3]);
			if (reply.codes.Count > 0) return;
			foreach (Code code in Codes(table))
			{
				if (code.handedOutBy != campaignId || records.Exists(r => r[0] == "hand" && r[3] == code.code)) continue;
				Record("hand", campaignId, userId, code.code);
				reply.codes.Add(code.code);
				return;
			}
			reply.codes = null;
			reply.error = Error.Ended;
		});
	}

	/// <summary>Checks a code for a campaign; a good one is marked used and the reply holds its reward (JSON).</summary>
	public static Reply AuthCode(string userId, string campaignId, string codeText)
	{
		return Serve("authcode " + campaignId + " " + codeText, userId, (table, records, reply) =>
		{
			Code code = Codes(table).Find(x => x.code == codeText);
			if (code == null || (code.handedOutBy != null && !records.Exists(r => r[0] == "hand" && r[3] == codeText))) { reply.error = Error.Unexist; return; }
			if (code.campaign != campaignId) { reply.error = Error.Unmatch; return; }
			Campaign c = Campaigns(table).Find(x => x.id == campaignId);
			if (c == null || c.state == "ended") { reply.error = Error.Ended; return; }
			if (records.Exists(r => r[0] == "used" && r[1] == codeText)) { reply.error = Error.Used; return; }
			Record("used", codeText, userId);
			reply.reward = code.reward;
		});
	}

	/// <summary>Reads the table and the records and answers a call (registered users only, unless userId is null).</summary>
	static Reply Serve(string what, string userId, Action<List<string[]>, List<string[]>, Reply> body)
	{
		Reply reply = new Reply();
		string table = Table();
		if (!File.Exists(table))
		{
			reply.error = Error.Network;
		}
		else
		{
			List<string[]> rows = Read(table);
			List<string[]> records = Read(Records());
			if (rows.Exists(r => r[0] == "maintenance")) reply.error = Error.Maintenance;
			else if (userId != null && !records.Exists(r => r[0] == "user" && r[1] == userId)) reply.error = Error.UnknownUser;
			else body(rows, records, reply);
		}
		Debug.Log("[campaign] " + what + (userId == null ? "" : " (" + userId + ")") + ": " + (reply.error == Error.None ? "ok" : reply.error.ToString()));
		return reply;
	}

	static List<string[]> Read(string file)
	{
		List<string[]> rows = new List<string[]>();
		if (!File.Exists(file)) return rows;
		foreach (string line in File.ReadAllLines(file))
		{
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
			rows.Add(line.Trim().Split('\t'));
		}
		return rows;
	}

	static void Record(params string[] fields)
	{
		string file = Records();
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.AppendAllText(file, string.Join("\t", fields) + "\n");
	}

	static List<Campaign> Campaigns(List<string[]> table)
	{
		List<Campaign> list = new List<Campaign>();
		foreach (string[] r in table)
		{
			if (r[0] != "campaign") continue;
			if (r.Length < 6) throw new FormatException("campaign table: campaign ID TYPE STATE NAME MESSAGE expected: " + string.Join(" ", r));
			list.Add(new Campaign { id = r[1], type = int.Parse(r[2]), state = r[3], name = r[4], message = r[5].Replace("\\n", "\n") });
		}
		return list;
	}

	static List<Code> Codes(List<string[]> table)
	{
		List<Code> list = new List<Code>();
		foreach (string[] r in table)
		{
			if (r[0] != "code") continue;
			if (r.Length < 4) throw new FormatException("campaign table: code CAMPAIGN CODE REWARD [HANDED_OUT_BY] expected: " + string.Join(" ", r));
			list.Add(new Code { campaign = r[1], code = r[2], reward = r[3], handedOutBy = r.Length > 4 ? r[4] : null });
		}
		return list;
	}
}
