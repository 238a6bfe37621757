// Stand-in for the game's server: on 127.0.0.1 it answers each posted packet (Common.Util.Encrypter bytes of the game's own Common.Packet classes) with its ACK, and serves the plain files in www/ by URL path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Common.Packet;
using Common.Util;

public class GameServer
{
	const BindingFlags InstanceFields = BindingFlags.Public | BindingFlags.Instance;

	// The account the logins made, in the names of the login answers' fields, and the member's service number.
	class Account
	{
		public long m_UserNo;
		public string m_ServiceNo;
		public int m_iAuthKey;
		public CS_MEMBER_INFO m_MemberInfo;
		public CS_MEMBER_ITEM_INFO m_MemberItemInfo;
		public CS_ITEM_EQUIP_INFO m_ItemEquipInfo;
		public byte m_IsPlayedTutorial;
		public int m_iDrillTicketRemainCount;
		public int m_iBoastRemainCount;
		public byte m_bIsNewAccount;
	}

	HttpListener listener;
	Thread thread;
	string wwwRoot;
	// every member's account by user number, kept while the stand-in runs
	readonly Dictionary<long, Account> accounts = new Dictionary<long, Account>();
	long lastUserNo;
	readonly Random random = new Random();

	public void Start(int port)
	{
		wwwRoot = Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "www");
		listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		thread = new Thread(Serve);
		thread.IsBackground = true;
		thread.Start();
	}

	public void Stop()
	{
		listener.Stop();
		listener.Close();
		thread.Join();
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}

			try
			{
				if (context.Request.HttpMethod == "POST")
					AnswerPacket(context);
				else
					AnswerFile(context);
				context.Response.Close();
			}
			catch (Exception e)
			{
				if (!listener.IsListening)
					return;
				Console.WriteLine("GameServer: " + e);
				context.Response.Abort();
			}
		}
	}

	void AnswerPacket(HttpListenerContext context)
	{
		MemoryStream body = new MemoryStream();
		context.Request.InputStream.CopyTo(body);

		byte[] answer = Answer(body.ToArray());
		if (answer == null)
		{
			context.Response.StatusCode = 404;
			return;
		}
		context.Response.ContentType = "application/octet-stream";
		context.Response.OutputStream.Write(answer, 0, answer.Length);
	}

	void AnswerFile(HttpListenerContext context)
	{
		Console.WriteLine("GameServer: GET " + context.Request.Url.AbsolutePath);
		string path = Path.Combine(wwwRoot, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/'));
		if (!File.Exists(path))
		{
			context.Response.StatusCode = 404;
			return;
		}

		byte[] data = File.ReadAllBytes(path);
		switch (Path.GetExtension(path))
		{
			case ".txt": context.Response.ContentType = "text/plain; charset=utf-8"; break;
			case ".html": context.Response.ContentType = "text/html; charset=utf-8"; break;
			case ".png": context.Response.ContentType = "image/png"; break;
			default: context.Response.ContentType = "application/octet-stream"; break;
		}
		context.Response.OutputStream.Write(data, 0, data.Length);
	}

	// The ACK for a request: the class of the same name ending in _ACK, in the request's category, result success,
	// with the request's fields of the same name, and the account where the answer names it.
	byte[] Answer(byte[] request)
	{
		PACKET_BASE syn = Encrypter.Deserialize<PACKET_BASE>(request);
		string synName = syn.GetType().FullName;
		Type ackType = synName.EndsWith("_SYN") ? syn.GetType().Assembly.GetType(synName.Substring(0, synName.Length - 4) + "_ACK") : null;
		Console.WriteLine("GameServer: " + syn.GetType().Name + " -> " + (ackType == null ? "no answer" : ackType.Name));
		if (ackType == null)
			return null;

		PACKET_BASE ack = (PACKET_BASE)Activator.CreateInstance(ackType);
		ack.Category = syn.Category;
		PropertyInfo result = ackType.GetProperty("Result");
		result.SetValue(ack, Enum.ToObject(result.PropertyType, 0));

		foreach (FieldInfo field in ackType.GetFields(InstanceFields))
		{
			if (field.Name == "m_Category" || field.Name == "m_PacketIndex")
				continue;

			FieldInfo from = syn.GetType().GetField(field.Name, InstanceFields);
			if (from != null && field.FieldType.IsAssignableFrom(from.FieldType))
				field.SetValue(ack, from.GetValue(syn));
		}

		lock (this)
		{
			Account account = Member(syn);
			if (syn is PACKET_CG_AUTH_LOGIN_SYN || syn is PACKET_CG_AUTH_LOGIN_DEV_SYN)
			{
				if (account == null)
					account = NewAccount(syn as PACKET_CG_AUTH_LOGIN_SYN);
				else
					account.m_bIsNewAccount = 0;

				foreach (FieldInfo field in typeof(Account).GetFields(InstanceFields))
				{
					FieldInfo to = ackType.GetField(field.Name, InstanceFields);
					if (to != null)
						to.SetValue(ack, field.GetValue(account));
				}
			}
			else if (account != null)
			{
				foreach (FieldInfo field in ackType.GetFields(InstanceFields))
				{
					if (field.GetValue(ack) != null)
						continue;
					if (field.FieldType == typeof(CS_MEMBER_INFO))
						field.SetValue(ack, account.m_MemberInfo);
					else if (field.FieldType == typeof(CS_ITEM_EQUIP_INFO))
						field.SetValue(ack, account.m_ItemEquipInfo);
					else if (field.FieldType == typeof(CS_BEST_SCORE_INFO))
						field.SetValue(ack, BestScore(account));
				}
			}

			bool paid = account == null || Charge(account, syn, ack);

			if (syn is PACKET_CG_GAME_BOOSTER_BUY_SYN && account != null && paid)
				((PACKET_CG_GAME_BOOSTER_BUY_ACK)ack).m_MemberItemInfo = Bought(account, ((PACKET_CG_GAME_BOOSTER_BUY_SYN)syn).m_iItemIndex);

			if (account != null && paid)
			{
				Units(account, syn, ack);
				Friends(account, syn, ack);
			}

			if (syn is PACKET_CG_AUTH_WITHDRAW_SYN && account != null)
				accounts.Remove(account.m_UserNo);
		}

		foreach (FieldInfo field in ackType.GetFields(InstanceFields))
		{
			if (field.FieldType.IsArray && field.GetValue(ack) == null)
				field.SetValue(ack, Array.CreateInstance(field.FieldType.GetElementType(), 0));
			else if (field.FieldType == typeof(DateTime) && (DateTime)field.GetValue(ack) == default(DateTime))
				field.SetValue(ack, DateTime.Now);
		}

		return Encrypter.Serialize(ack);
	}

	// the account of the member who sent the request: the platform login's by its service number, any other by its user number
	Account Member(PACKET_BASE syn)
	{
		if (syn is PACKET_CG_AUTH_LOGIN_SYN)
			return accounts.Values.FirstOrDefault(held => held.m_ServiceNo == ((PACKET_CG_AUTH_LOGIN_SYN)syn).m_ServiceNo);
		FieldInfo userNo = syn.GetType().GetField("m_UserNo", InstanceFields);
		Account found;
		return userNo != null && accounts.TryGetValue((long)userNo.GetValue(syn), out found) ? found : null;
	}

	// a new member: the platform login's user under its service number, the dev login's under its user number
	Account NewAccount(PACKET_CG_AUTH_LOGIN_SYN login)
	{
		Account made = new Account();
		made.m_UserNo = ++lastUserNo;
		made.m_ServiceNo = login != null ? login.m_ServiceNo : made.m_UserNo.ToString();
		accounts[made.m_UserNo] = made;
		made.m_iAuthKey = random.Next(1, int.MaxValue);

		made.m_MemberInfo = new CS_MEMBER_INFO();
		made.m_MemberInfo.m_sDeleteFlag = "N";
		made.m_MemberInfo.m_UserLevel = 1;
		made.m_MemberInfo.m_iGOLD = 5000000;
		made.m_MemberInfo.m_iDrillStone = 10000;
		made.m_MemberInfo.m_iDrillTicket = 5;
		made.m_MemberInfo.m_iHPLevel = 1;
		made.m_MemberInfo.m_iOxyLevel = 1;
		made.m_MemberInfo.m_iDrillLevel = 1;
		made.m_MemberInfo.m_iGiftPoint = 100;
		made.m_MemberInfo.m_iRelicPoint = 100;
		made.m_MemberInfo.m_LastDrillTicketTime = DateTime.Now;
		made.m_MemberInfo.m_AttendanceTime = DateTime.Now;

		made.m_ItemEquipInfo = new CS_ITEM_EQUIP_INFO();
		made.m_ItemEquipInfo.m_iCharIndex = 10001;
		made.m_ItemEquipInfo.m_iPetIndex = 21010;
		made.m_ItemEquipInfo.m_iBoosterIndex1 = 110030;
		made.m_ItemEquipInfo.m_iBoosterIndex2 = 110040;
		made.m_ItemEquipInfo.m_iBoosterIndex3 = 110070;

		made.m_MemberItemInfo = new CS_MEMBER_ITEM_INFO();
		made.m_MemberItemInfo.m_CharItems = new CS_ITEM_INFO[] { Item(made.m_ItemEquipInfo.m_iCharIndex) };
		made.m_MemberItemInfo.m_PetItems = new CS_ITEM_INFO[] { Item(made.m_ItemEquipInfo.m_iPetIndex) };
		made.m_MemberItemInfo.m_BoosterItems = new CS_ITEM_INFO[] { Item(made.m_ItemEquipInfo.m_iBoosterIndex1), Item(made.m_ItemEquipInfo.m_iBoosterIndex2), Item(made.m_ItemEquipInfo.m_iBoosterIndex3) };

		made.m_IsPlayedTutorial = 1;
		made.m_iDrillTicketRemainCount = 30;
		made.m_iBoastRemainCount = 10;
		made.m_bIsNewAccount = 1;
		return made;
	}

	// a member's line of the rankings, under the member's service number (the dev login's is the user number): no score yet, so no rank of its own
	static CS_BEST_SCORE_INFO BestScore(Account account)
	{
		CS_BEST_SCORE_INFO score = new CS_BEST_SCORE_INFO();
		score.m_UserNo = account.m_UserNo;
		score.m_ServiceNo = account.m_ServiceNo;
		score.m_Level = account.m_MemberInfo.m_UserLevel;
		score.m_CharacterIndex = account.m_ItemEquipInfo.m_iCharIndex;
		score.m_PetIndex = account.m_ItemEquipInfo.m_iPetIndex;
		return score;
	}

	// what a request the lobby sells costs, priced by the table rows the client reads (a negative price is what the bank
	// gives): the member's record pays and the answer carries it; a record that can't pay gets a failed answer, and nothing changes
	static bool Charge(Account account, PACKET_BASE syn, PACKET_BASE ack)
	{
		int gold = 0, stones = 0, tickets = 0;
		XElement row;
		if (syn is PACKET_CG_GAME_BOOSTER_BUY_SYN)
		{
			row = Row("Item", "index", ((PACKET_CG_GAME_BOOSTER_BUY_SYN)syn).m_iItemIndex);
			gold = (int)row.Element("gold_price");
			stones = (int)row.Element("ds_price");
		}
		else if (syn is PACKET_CG_GAME_BOOSTER_EFFECT_BUY_SYN)
		{
			row = Row("Item", "index", ((PACKET_CG_GAME_BOOSTER_EFFECT_BUY_SYN)syn).m_iItemIndex);
			if (((PACKET_CG_GAME_BOOSTER_EFFECT_BUY_SYN)syn).m_GoodsType == Common.eGoodsType.eGoodsType_DrillStone)
				stones = (int)row.Element("ds_price");
			else
				gold = (int)row.Element("gold_price");
		}
		else if (syn is PACKET_CG_GAME_PET_BUY_SYN)
			stones = (int)Row("Pet_RndPick", "index", ((PACKET_CG_GAME_PET_BUY_SYN)syn).m_iSummonIndex).Element("ds_price");
		else if (syn is PACKET_CG_GAME_CHARACTER_UPGRADE_SYN)
			gold = (int)Row("Character", "Index", (int)Row("Character", "Index", ((PACKET_CG_GAME_CHARACTER_UPGRADE_SYN)syn).m_iCharacterIndex).Element("next_index")).Element("Upg_price");
		else if (syn is PACKET_CG_GAME_PET_UPGRADE_SYN)
			gold = (int)Row("Pet", "index", (int)Row("Pet", "index", ((PACKET_CG_GAME_PET_UPGRADE_SYN)syn).m_iPetIndex).Element("next_index")).Element("upg_goldprice");
		else if (syn is PACKET_CG_GAME_START_GAME_SYN)
			tickets = 1;
		else if (syn is PACKET_CG_GAME_BUY_GOLD_FOR_DRILLSTONE_SYN)
		{
			row = Row("Bank", "index", ((PACKET_CG_GAME_BUY_GOLD_FOR_DRILLSTONE_SYN)syn).m_BankIndex);
			stones = (int)row.Element("ds_price");
			gold = -(int)row.Element("func_v1");
		}
		else if (syn is PACKET_CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_SYN)
		{
			row = Row("Bank", "index", ((PACKET_CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_SYN)syn).m_BankIndex);
			stones = (int)row.Element("ds_price");
			tickets = -(int)row.Element("func_v1");
		}
		else
			return true;

		CS_MEMBER_INFO member = account.m_MemberInfo;
		if (gold > member.m_iGOLD || stones > member.m_iDrillStone || tickets > member.m_iDrillTicket)
		{
			((PACKET_CG_GAME_ACK)ack).Result = eGameResult.eGameResult_Failed;
			return false;
		}
		member.m_iGOLD -= gold;
		member.m_iDrillStone -= stones;
		member.m_iDrillTicket -= tickets;
		return true;
	}

	static XElement Row(string table, string key, int index)
	{
		return Rows(table).Find(row => (int)row.Element(key) == index);
	}

	// a booster bought: one more in the member's stack of it, which the answer carries as its only booster
	static CS_MEMBER_ITEM_INFO Bought(Account account, int index)
	{
		CS_ITEM_INFO stack = Array.Find(account.m_MemberItemInfo.m_BoosterItems, item => item.m_iItemIndex == index);
		if (stack == null)
		{
			stack = Item(index);
			Array.Resize(ref account.m_MemberItemInfo.m_BoosterItems, account.m_MemberItemInfo.m_BoosterItems.Length + 1);
			account.m_MemberItemInfo.m_BoosterItems[account.m_MemberItemInfo.m_BoosterItems.Length - 1] = stack;
		}
		stack.m_iQuantity++;

		CS_MEMBER_ITEM_INFO bought = new CS_MEMBER_ITEM_INFO();
		bought.m_BoosterItems = new CS_ITEM_INFO[] { Item(index) };
		bought.m_BoosterItems[0].m_iQuantity = stack.m_iQuantity;
		return bought;
	}

	// the characters and pets the lobby upgrades, summons and equips: the answer carries the one it names
	void Units(Account account, PACKET_BASE syn, PACKET_BASE ack)
	{
		CS_MEMBER_ITEM_INFO items = account.m_MemberItemInfo;
		if (syn is PACKET_CG_GAME_CHARACTER_UPGRADE_SYN)
			((PACKET_CG_GAME_CHARACTER_UPGRADE_ACK)ack).m_MemberItemInfo = Answer(Next(items.m_CharItems, "Character", "Index", ((PACKET_CG_GAME_CHARACTER_UPGRADE_SYN)syn).m_iCharacterIndex), false);
		else if (syn is PACKET_CG_GAME_PET_UPGRADE_SYN)
			((PACKET_CG_GAME_PET_UPGRADE_ACK)ack).m_MemberItemInfo = Answer(Next(items.m_PetItems, "Pet", "index", ((PACKET_CG_GAME_PET_UPGRADE_SYN)syn).m_iPetIndex), true);
		else if (syn is PACKET_CG_GAME_PET_EQUIP_SYN)
			account.m_ItemEquipInfo.m_iPetIndex = ((PACKET_CG_GAME_PET_EQUIP_SYN)syn).m_iPetIndex;
		else if (syn is PACKET_CG_GAME_PET_BUY_SYN)
		{
			// the summon rows of Pet_RndPick name their grade: 100 D, 101 C, 102 B; one of that grade's first-level pets comes out
			string grade = ((PACKET_CG_GAME_PET_BUY_SYN)syn).m_iSummonIndex == 102 ? "B" : ((PACKET_CG_GAME_PET_BUY_SYN)syn).m_iSummonIndex == 101 ? "C" : "D";
			List<XElement> pets = Rows("Pet").FindAll(row => (string)row.Element("grade") == grade && (string)row.Element("level") == "1");
			int pet = (int)pets[random.Next(pets.Count)].Element("index");
			PACKET_CG_GAME_PET_BUY_ACK bought = (PACKET_CG_GAME_PET_BUY_ACK)ack;
			bought.m_iPetIndex = pet;
			bought.m_MemberItemInfo = Answer(Array.Find(items.m_PetItems, item => item.m_iItemIndex == pet) ?? Add(ref items.m_PetItems, pet), true);
		}
	}

	// The other members: the friend list holds them, the rankings every member's line by best score (its place is its rank,
	// which the game keys the total ranking by; a page holds 50); another member's detail and the friend a game starts with
	// come from that member's account. No game's end reaches the server, so it knows no best score or depth: they stay 0.
	void Friends(Account account, PACKET_BASE syn, PACKET_BASE ack)
	{
		CS_BEST_SCORE_INFO[] lines = accounts.Values.Select(BestScore).OrderByDescending(line => line.m_Score).ThenBy(line => line.m_UserNo).ToArray();
		for (int i = 0; i < lines.Length; i++)
			lines[i].m_i64Rank = i + 1;

		Account other;
		if (syn is PACKET_CG_COMMUNITY_FRIENDS_LIST_LOAD_SYN)
			((PACKET_CG_COMMUNITY_FRIENDS_LIST_LOAD_ACK)ack).m_MemberInfo = Array.FindAll(lines, line => line.m_UserNo != account.m_UserNo);
		else if (syn is PACKET_CG_COMMUNITY_REQUEST_FRIENDS_RANKING_SYN)
			((PACKET_CG_COMMUNITY_REQUEST_FRIENDS_RANKING_ACK)ack).m_FriendsScore = lines;
		else if (syn is PACKET_CG_SYSTEM_MY_RANKING_LOAD_SYN)
			((PACKET_CG_SYSTEM_MY_RANKING_LOAD_ACK)ack).m_iTotalCount = lines.Length;
		else if (syn is PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_SYN)
		{
			PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_ACK total = (PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_ACK)ack;
			total.m_iTotalCount = lines.Length;
			total.m_PageScore = lines.Skip(Math.Max(0, ((PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_SYN)syn).m_Page - 1) * 50).Take(50).ToArray();
		}
		else if (syn is PACKET_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_SYN && accounts.TryGetValue(((PACKET_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_SYN)syn).m_MemberUserNo, out other))
		{
			PACKET_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_ACK detail = (PACKET_CG_COMMUNITY_REQUEST_OTHER_MEMBER_DETAIL_INFO_ACK)ack;
			detail.m_iRelic1 = other.m_ItemEquipInfo.m_iRelicIndex1;
			detail.m_iRelic2 = other.m_ItemEquipInfo.m_iRelicIndex2;
			detail.m_iRelic3 = other.m_ItemEquipInfo.m_iRelicIndex3;
		}
		else if (syn is PACKET_CG_GAME_START_GAME_SYN && accounts.TryGetValue(((PACKET_CG_GAME_START_GAME_SYN)syn).m_DestUserNo, out other))
		{
			PACKET_CG_GAME_START_GAME_ACK start = (PACKET_CG_GAME_START_GAME_ACK)ack;
			start.m_FriendCharacterIndex = other.m_ItemEquipInfo.m_iCharIndex;
			start.m_FriendHPLevel = other.m_MemberInfo.m_iHPLevel;
			start.m_FriendOxyLevel = other.m_MemberInfo.m_iOxyLevel;
			start.m_FriendDrillLevel = other.m_MemberInfo.m_iDrillLevel;
		}
	}

	static CS_ITEM_INFO Add(ref CS_ITEM_INFO[] held, int index)
	{
		Array.Resize(ref held, held.Length + 1);
		held[held.Length - 1] = Item(index);
		return held[held.Length - 1];
	}

	// the held item of that index becomes its table row's next_index
	static CS_ITEM_INFO Next(CS_ITEM_INFO[] held, string table, string key, int index)
	{
		CS_ITEM_INFO item = Array.Find(held, i => i.m_iItemIndex == index);
		item.m_iItemIndex = (int)Row(table, key, index).Element("next_index");
		return item;
	}

	static CS_MEMBER_ITEM_INFO Answer(CS_ITEM_INFO item, bool pet)
	{
		CS_MEMBER_ITEM_INFO answer = new CS_MEMBER_ITEM_INFO();
		CS_ITEM_INFO[] one = new CS_ITEM_INFO[] { Item(item.m_iItemIndex) };
		if (pet)
			answer.m_PetItems = one;
		else
			answer.m_CharItems = one;
		return answer;
	}

	// a game table the client also reads: src/Assets/Resources/Table/Kr/<name>.xml under DR_PROJECT_ROOT or above this program
	static List<XElement> Rows(string name)
	{
		string root = Environment.GetEnvironmentVariable("DR_PROJECT_ROOT");
		string file = Path.Combine("src", "Assets", "Resources", "Table", "Kr", name + ".xml");
		if (string.IsNullOrEmpty(root))
			for (root = AppContext.BaseDirectory; root != null && !File.Exists(Path.Combine(root, file)); root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar))) { }
		return new List<XElement>(XDocument.Load(Path.Combine(root, file)).Root.Elements());
	}

	static CS_ITEM_INFO Item(int index)
	{
		CS_ITEM_INFO item = new CS_ITEM_INFO();
		item.m_iItemIndex = index;
		return item;
	}

	static void Main()
	{
		string setting = Environment.GetEnvironmentVariable("DR_SERVER_PORT");
		int port = string.IsNullOrEmpty(setting) ? 5050 : int.Parse(setting);

		GameServer server = new GameServer();
		server.Start(port);
		Console.WriteLine("GameServer: listening on http://127.0.0.1:" + port + "/");

		ManualResetEvent quit = new ManualResetEvent(false);
		Console.CancelKeyPress += delegate (object sender, ConsoleCancelEventArgs e) { e.Cancel = true; quit.Set(); };
		quit.WaitOne();
		server.Stop();
	}
}
