// Stands in for the game server and the community server (…/HandlingMsg.aspx): each command answers with its notify, ErrorCode 0, built from the request and the player record.
using System;
using System.Collections.Generic;
using System.Reflection;
using BraveRix;
using GarmeLia.Common;
using MiniJSON;
using SytaLin;

namespace Servers
{
	public static class GameServer
	{
		private static readonly Dictionary<string, PlayerRecord> s_players = new Dictionary<string, PlayerRecord>();
		private static PlayerRecord s_current;
		private static int s_gameToken;

		/// <summary>
		/// The form carries Command and MSG (MuhanPacketEncryptor over the request's MiniJSON), as WebClient posts
		/// them. The request and notify types are those of the request handler's method and the notify handler's
		/// callback for the command; both go through the SytaLin JsonConvert (de)serializers.
		/// </summary>
		public static HttpResponse Handle(HttpRequest request, Type requestHandler, Type notifyHandler)
		{
			Dictionary<string, string> form = request.Form();
			string command = form["Command"];
			Type requestType = requestHandler.GetMethod(command).GetParameters()[0].ParameterType;
			Type notifyType = notifyHandler.GetField("On" + command).FieldType.GetMethod("Invoke").GetParameters()[0].ParameterType;
			object[] read = { Activator.CreateInstance(requestType), Json.Deserialize(MuhanPacketEncryptor.Decrypt(form[BraveRixPacketKey.MSG])) };
			typeof(SytaLin.JsonConvert).GetMethod("Deserialize_" + requestType.Name).Invoke(null, read);
			object[] write = { Activator.CreateInstance(notifyType), new Dictionary<string, object>() };
			lock (s_players)
			{
				Answer(command, read[0], (BaseNotify)write[0]);
				typeof(SytaLin.JsonConvert).GetMethod("Serialize_" + notifyType.Name).Invoke(null, write);
			}
			return HttpResponse.Text(MuhanPacketEncryptor.Encrypt(Json.Serialize(write[1])));
		}

		/// <summary>
		/// The request's changes go into the record first; then each notify field with a namesake of the same type
		/// in the record, its login state, its player info or the request is taken from there, and last the
		/// fields that only this command knows are set.
		/// </summary>
		private static void Answer(string command, object request, BaseNotify notify)
		{
			Change(command, request);
			if (s_current != null)
			{
				Fill(notify, s_current, s_current.Login, s_current.Login.cPlayerInfo, request);
			}
			else
			{
				Fill(notify, request);
			}
			notify.ErrorCode = 0;
			notify.Result = true;
			switch (command)
			{
				case "CheckUserType":
					((CCheckUserTypeNotify)notify).UserType = s_current != null ? eUserType.eUserType_Existing : eUserType.eUserType_New;
					break;
				case "StartGameForStoryMode":
					CStartGameForStoryModeNotify start = (CStartGameForStoryModeNotify)notify;
					start.i32GameToken = ++s_gameToken;
					start.listPartyCharInfo = s_current.Login.listCharInvInfo.FindAll(character => character.u8PartyIdx > 0);
					break;
				case "EndGameForStoryMode":
					CEndGameForStoryModeNotify end = (CEndGameForStoryModeNotify)notify;
					CStageInfo stage = s_current.Stage(end.i32ActID, end.i32StageID);
					end.i32ClearCnt = stage != null ? stage.i32ClearCnt : 0;
					end.cRewardInfo.i32RemainGold = s_current.Login.cPlayerInfo.i32Gold;
					break;
				case "UpdatePartyInfo":
					foreach (CCharInfo character in s_current.Login.listCharInvInfo)
					{
						((CUpdatePartyInfoNotify)notify).DicUpdatePartyInfo[character.i16Slot] = (EPARTY_INDEX)character.u8PartyIdx;
					}
					break;
			}
		}

		private static void Change(string command, object request)
		{
			switch (command)
			{
				case "CheckUserType":
					s_players.TryGetValue(((CCheckUserTypeRequest)request).strUID ?? string.Empty, out s_current);
					break;
				case "Registration":
					CRegistrationRequest registration = (CRegistrationRequest)request;
					s_current = new PlayerRecord(s_players.Count + 1001, registration.strUID, registration.strName, registration.ePlatformType);
					s_players[s_current.strUID] = s_current;
					break;
				case "ChangeNickName":
					s_current.Login.cPlayerInfo.strNickName = ((CChangeNickNameRequest)request).strNickName;
					break;
				case "UpdatePartyInfo":
					CUpdatePartyInfoRequest party = (CUpdatePartyInfoRequest)request;
					foreach (CCharInfo character in s_current.Login.listCharInvInfo)
					{
						if (character.i16Slot == party.i16CharSlot)
						{
							character.u8PartyIdx = (byte)party.eUpdatePartyIdx;
						}
						else if (character.u8PartyIdx == (byte)party.eUpdatePartyIdx)
						{
							character.u8PartyIdx = 0;
						}
					}
					break;
				case "StartGameForStoryMode":
					CStartGameForStoryModeRequest start = (CStartGameForStoryModeRequest)request;
					s_current.Login.cPlayerInfo.i16Stamina -= (short)(int)PlayerRecord.StageTable(start.i32ActID, start.i32StageID).Element("DecStaminaCnt");
					break;
				case "EndGameForStoryMode":
					CEndGameForStoryModeRequest end = (CEndGameForStoryModeRequest)request;
					if (end.eStageClearType == ESTAGE_CLEAR_TYPE.eStageClearType_Clear)
					{
						s_current.Clear(end.i32ActID, end.i32StageID, end.i16ClearTime);
						s_current.Login.cPlayerInfo.i32Gold += (int)PlayerRecord.StageTable(end.i32ActID, end.i32StageID).Element("RewardGold");
					}
					break;
			}
		}

		private static void Fill(object notify, params object[] sources)
		{
			foreach (FieldInfo field in notify.GetType().GetFields())
			{
				if (field.DeclaringType == typeof(BaseNotify))
				{
					continue;
				}
				foreach (object source in sources)
				{
					FieldInfo namesake = source.GetType().GetField(field.Name);
					if (namesake != null && namesake.FieldType == field.FieldType)
					{
						field.SetValue(notify, namesake.GetValue(source));
						break;
					}
				}
			}
		}
	}
}
