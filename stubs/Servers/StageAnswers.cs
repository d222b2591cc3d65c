// Stands in for the game server's stage and tutorial commands: the tutorial progress a player reports.
using System;
using SytaLin;

namespace Servers
{
	public static partial class GameServer
	{
		static partial void ChangeStage(string command, object request)
		{
			switch (command)
			{
				case "ProgressTutorial":
					s_current.i32TutorialID = Math.Max(s_current.i32TutorialID, ((CProgressTutorialRequest)request).i32TutorialID);
					break;
			}
		}
	}

	public partial class PlayerRecord
	{
		/// <summary>
		/// The furthest tutorial page the player has reported (ProgressTutorial).
		/// </summary>
		public int i32TutorialID;
	}
}
