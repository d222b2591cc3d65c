/*
 * Checks the notify side of the protocol. A reply is serialized with the generated JsonConvert,
 * turned into JSON text and parsed back with MiniJSON, then passed by command name to a notify
 * handler's Response. Response answers true only for a known command, matched case-sensitively,
 * with its callback set, and then passes the built notify to that callback. The BaseNotify tests
 * use the GarmeLia.Common converter, which writes a JSON string directly and throws when keys are
 * missing.
 */
using System.Collections.Generic;
using BaseNotify = GarmeLia.Common.BaseNotify;
using SytaLin;
using Xunit;

namespace Game.Tests
{
	public class ProtocolNotifyTests
	{
		/// <summary>
		/// The round trip through text turns values into the types MiniJSON produces, such as long
		/// for whole numbers, which is what the handler receives.
		/// </summary>
		static Dictionary<string, object> ThroughText(Dictionary<string, object> json)
		{
			return (Dictionary<string, object>)MiniJSON.Json.Deserialize(MiniJSON.Json.Serialize(json));
		}

		static Dictionary<string, object> LoginReply()
		{
			// Fields of many kinds are set (text, numbers, a bool, an enum, a dictionary and a
			// list of objects) so that each conversion is exercised.
			CLoginNotify notify = new CLoginNotify();
			notify.Result = true;
			notify.cPlayerInfo.strNickName = "Hero";
			notify.cPlayerInfo.i32Gold = 1500;
			notify.PenaltyType = ePenaltyType.ePenaltyType_Abuser;
			notify.i16LimitCnt = 4;
			notify.u8BattleforRevengeCnt = 2;
			notify.DicMonthlyLimitedCashShopOpenSec.Add(7, 3600);
			CFreeGachaInfo freeGacha = new CFreeGachaInfo();
			freeGacha.eFreeGachaType = EFREE_GACHA_TYPE.EquipItemShop;
			freeGacha.i32ID = 11;
			notify.listFreeGachaInfo = new List<CFreeGachaInfo> { freeGacha };
			Dictionary<string, object> json = new Dictionary<string, object>();
			JsonConvert.Serialize_CLoginNotify(notify, ref json);
			return ThroughText(json);
		}

		[Fact]
		public void LoginReplyBuildsACLoginNotifyForOnLogin()
		{
			MuhanServer_NotifyHandler handler = new MuhanServer_NotifyHandler();
			CLoginNotify received = null;
			handler.OnLogin = notify => received = notify;

			Assert.True(handler.Response("Login", LoginReply()));

			Assert.True(received.Result);
			Assert.Equal("Hero", received.cPlayerInfo.strNickName);
			Assert.Equal(1500, received.cPlayerInfo.i32Gold);
			Assert.Equal(ePenaltyType.ePenaltyType_Abuser, received.PenaltyType);
			Assert.Equal(4, received.i16LimitCnt);
			Assert.Equal(2, received.u8BattleforRevengeCnt);
			Assert.Equal(3600, received.DicMonthlyLimitedCashShopOpenSec[7]);
			Assert.Equal(EFREE_GACHA_TYPE.EquipItemShop, received.listFreeGachaInfo[0].eFreeGachaType);
			Assert.Equal(11, received.listFreeGachaInfo[0].i32ID);
		}

		[Fact]
		public void ErrorReplyReachesItsCallbackWithTheErrorFields()
		{
			CUpdatePartyInfoNotify reply = new CUpdatePartyInfoNotify();
			// ErrorCode and ErrorMessage are set and Result is left unset; the read notify is
			// expected to carry Result false.
			reply.ErrorCode = 5012;
			reply.ErrorMessage = "Not enough gold";
			reply.DicUpdatePartyInfo.Add(4, EPARTY_INDEX.ePartyIndex_Leader);
			Dictionary<string, object> json = new Dictionary<string, object>();
			JsonConvert.Serialize_CUpdatePartyInfoNotify(reply, ref json);
			MuhanServer_NotifyHandler handler = new MuhanServer_NotifyHandler();
			CUpdatePartyInfoNotify received = null;
			handler.OnUpdatePartyInfo = notify => received = notify;

			Assert.True(handler.Response("UpdatePartyInfo", ThroughText(json)));

			Assert.False(received.Result);
			Assert.Equal(5012, received.ErrorCode);
			Assert.Equal("Not enough gold", received.ErrorMessage);
			Assert.Equal(EPARTY_INDEX.ePartyIndex_Leader, received.DicUpdatePartyInfo[4]);
		}

		[Fact]
		public void AReplyWithNoCallbackOrAnUnknownCommandAnswersFalse()
		{
			MuhanServer_NotifyHandler handler = new MuhanServer_NotifyHandler();
			// With no OnLogin set, even a valid Login reply answers false.
			Assert.False(handler.Response("Login", LoginReply()));

			bool called = false;
			handler.OnLogin = notify => called = true;
			// "login" in lower case is not matched, and a null command is refused without
			// throwing.
			Assert.False(handler.Response("login", LoginReply()));
			Assert.False(handler.Response("NoSuchCommand", LoginReply()));
			Assert.False(handler.Response(null, LoginReply()));
			Assert.False(called);
		}

		[Fact]
		public void CommunityLoginReplyBuildsANoneNotifyForOnLogin()
		{
			NoneNotify reply = new NoneNotify();
			reply.Result = true;
			Dictionary<string, object> json = new Dictionary<string, object>();
			JsonConvert.Serialize_NoneNotify(reply, ref json);
			MuhanCommunityServer_NotifyHandler handler = new MuhanCommunityServer_NotifyHandler();
			NoneNotify received = null;
			handler.OnLogin = notify => received = notify;

			Assert.True(handler.Response("Login", ThroughText(json)));
			Assert.True(received.Result);
		}

		[Fact]
		public void CommunityReplyWithNoCallbackOrAnUnknownCommandAnswersFalse()
		{
			CEndGameForRankingArenaNotify reply = new CEndGameForRankingArenaNotify();
			reply.bIsWin = true;
			reply.i32Rank = 12;
			Dictionary<string, object> json = new Dictionary<string, object>();
			JsonConvert.Serialize_CEndGameForRankingArenaNotify(reply, ref json);
			json = ThroughText(json);
			MuhanCommunityServer_NotifyHandler handler = new MuhanCommunityServer_NotifyHandler();

			// The same parsed dictionary is passed in several times, which shows that reading it
			// does not use it up. It answers false until the callback is set and true afterwards.
			Assert.False(handler.Response("EndGameForRankingArena", json));
			Assert.False(handler.Response("NoSuchCommand", json));

			CEndGameForRankingArenaNotify received = null;
			handler.OnEndGameForRankingArena = notify => received = notify;
			Assert.True(handler.Response("EndGameForRankingArena", json));
			Assert.True(received.bIsWin);
			Assert.Equal(12, received.i32Rank);
		}

		[Fact]
		public void BaseNotifyWrittenBySerializeReadsBackThroughMiniJson()
		{
			BaseNotify written = new BaseNotify();
			written.ErrorCode = -7;
			// A non-ASCII message with escaped quotes checks that Serialize_BaseNotify writes text
			// that MiniJSON can read back.
			written.ErrorMessage = "서버 \"오류\"";
			written.Result = false;

			BaseNotify read = new BaseNotify();
			GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref read, (Dictionary<string, object>)MiniJSON.Json.Deserialize(GarmeLia.Common.JsonConvert.Serialize_BaseNotify(written)));

			Assert.Equal(-7, read.ErrorCode);
			Assert.Equal("서버 \"오류\"", read.ErrorMessage);
			Assert.False(read.Result);
		}

		[Fact]
		public void BaseNotifyWithoutItsKeysThrows()
		{
			BaseNotify read = new BaseNotify();
			// An empty dictionary lacks every key, so reading throws KeyNotFoundException instead
			// of leaving default values.
			Assert.Throws<KeyNotFoundException>(() => GarmeLia.Common.JsonConvert.Deserialize_BaseNotify(ref read, new Dictionary<string, object>()));
		}
	}
}
