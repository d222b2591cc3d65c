/*
 * Fills one reward cell's label and icon from an iReserveRewardsInfo. Both methods pick the icon
 * by reward type with the same thresholds: gold of 500 or more gives IconReward6 and less gives
 * IconReward3, a character of BaseGrade above 2 gives IconReward4 and otherwise IconReward1, and
 * equipment of EquipGrade above 2 gives IconReward5 and otherwise IconReward2. SerializeResult
 * puts the gold amount, character name or localized equipment name on the label.
 * SerializeResultContents uses fixed text keys from KeyTextReader instead. Either field may be
 * unassigned, and each method checks it before use.
 */
using UnityEngine;

public class UIRewardContents : MonoBehaviour
{
	public UILabel m_strName;
	public UISprite m_spriteicon;

	void Start()
	{}

	/// <summary>
	/// Does nothing unless m_strName is set, even when an icon is assigned.
	/// </summary>
	public void SerializeResult( MuhanDefine.iReserveRewardsInfo info)
	{
		if( m_strName != null )
		{
			if( info.RewardType == (int)ConstValue.REWARD_TYPE.GOLD )
			{
				m_strName.text = info.ItemCnt.ToString();

				if( m_spriteicon != null )
				{
					if( info.ItemCnt >= 500 )
					{
						m_spriteicon.spriteName = "IconReward6";
					}
					else
					{
						m_spriteicon.spriteName = "IconReward3";
					}
					m_spriteicon.MakePixelPerfect();
				}
			}
			else if( info.RewardType == (int)ConstValue.REWARD_TYPE.CHARACTER )
			{
				// Reads the character by indexer, so ItemID must be a key in the character table.
				StaticData.iMuhan_BT_Char data = StaticData.Instance.GetMuhanCharacters[info.ItemID];
				m_strName.text = data.CharName;

				if( m_spriteicon != null )
				{
					string spritename = "IconReward1";

					if( data.BaseGrade > 2 )
					{
						spritename = "IconReward4";
					}

					m_spriteicon.spriteName = spritename;
					m_spriteicon.MakePixelPerfect();
				}
			}
			else if( info.RewardType == (int)ConstValue.REWARD_TYPE.EQUIP )
			{
				m_strName.text = Localization.instance.Get(StaticData.Instance.GetEquipments[info.ItemID].CodeName);

				if( m_spriteicon != null )
				{
					string spritename = "IconReward2";

					MuhanDefine.iEquip data = new MuhanDefine.iEquip();
					if( StaticData.Instance.GetEquipments.TryGetValue( info.ItemID, out data ) == true )
					{
						if( data.EquipGrade > 2 )
						{
							spritename = "IconReward5";
						}
					}

					m_spriteicon.spriteName = spritename;
					m_spriteicon.MakePixelPerfect();
				}
			}
			else
			{
				// For any other reward type, the label uses the key "RewardCoupon" plus the type
				// number and the icon is left as it was.
				m_strName.text = Localization.instance.Get(string.Format("RewardCoupon{0}", info.RewardType));
			}
		}
	}
	/// <summary>
	/// Does nothing unless m_spriteicon is set. For reward types other than gold, character and
	/// equipment, the label and sprite stay as they were, but MakePixelPerfect still runs.
	/// </summary>
	public void SerializeResultContents( MuhanDefine.iReserveRewardsInfo info)
	{
		if( m_spriteicon != null )
		{
			if( info.RewardType == (int)ConstValue.REWARD_TYPE.GOLD )
			{
				if( info.ItemCnt >= 500 )
				{
					m_spriteicon.spriteName = "IconReward6";
				}
				else
				{
					m_spriteicon.spriteName = "IconReward3";
				}

				if( m_strName != null )
				{
					// 500 gold gives "RewardCoupon3" and 499 gives "RewardCoupon2", the same split
					// as the icon.
					m_strName.text = KeyTextReader.Instance.Get ( info.ItemCnt >= 500 ? "RewardCoupon3" : "RewardCoupon2" );
				}
			}
			else if( info.RewardType == (int)ConstValue.REWARD_TYPE.CHARACTER )
			{
				string spritename = "IconReward1";

				StaticData.iMuhan_BT_Char data = new StaticData.iMuhan_BT_Char();
				if( StaticData.Instance.GetMuhanCharacters.TryGetValue( info.ItemID, out data ) == true )
				{
					if( data.BaseGrade > 2 )
					{
						spritename = "IconReward4";
					}
				}

				m_spriteicon.spriteName = spritename;
					
				if( m_strName != null )
				{
					// The label key follows the icon's grade test: BaseGrade 3 gives
					// "RewardCoupon5" and BaseGrade 2 gives "RewardCoupon4".
					m_strName.text = KeyTextReader.Instance.Get ( data.BaseGrade > 2 ? "RewardCoupon5" : "RewardCoupon4" );
				}
			}
			else if( info.RewardType == (int)ConstValue.REWARD_TYPE.EQUIP )
			{
				string spritename = "IconReward2";

				MuhanDefine.iEquip data = new MuhanDefine.iEquip();
				if( StaticData.Instance.GetEquipments.TryGetValue( info.ItemID, out data ) == true )
				{
					if( data.EquipGrade > 2 )
					{
						spritename = "IconReward5";
					}
				}
                    
				m_spriteicon.spriteName = spritename;
				
				if( m_strName != null )
				{
					// EquipGrade above 2 gives "RewardCoupon7", and otherwise "RewardCoupon6".
					m_strName.text = KeyTextReader.Instance.Get ( data.EquipGrade > 2 ? "RewardCoupon7" : "RewardCoupon6" );
				}
			}

			m_spriteicon.MakePixelPerfect();
		}
	}
}
