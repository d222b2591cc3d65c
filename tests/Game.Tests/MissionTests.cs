using MuhanDefine;
using Xunit;

namespace Game.Tests
{
	public class MissionTests
	{
		[Fact]
		public void GettingAMissionRewardPaysItAndMarksTheMissionRewarded()
		{
			Session.LogIn();
			UIMissionContents row = (UIMissionContents)Session.OpenMain(typeof(UIMissionContents))[0];
			int gold = iLogin.Inst.GameMoney;
			iMission mission = StaticData.Instance.GetMissionInfo[0];
			row.m_mission = iLogin.Inst.ArrMissionInfo.Find(info => info.MissionID == mission.MissionID);
			// The mission panel the wiring gave the row hides it as its list template; the list shows it.
			row.gameObject.SetActive(true);
			Session.Click(row.m_BtnGet);
			Session.Pump(() => iLogin.Inst.ArrMissionInfo.Find(info => info.MissionID == mission.MissionID).ProgressType == (int)Define.eProgressType.ePrograss_Rewarded);
			Assert.Equal(gold + mission.RewardCnt, iLogin.Inst.GameMoney);
		}
	}
}
