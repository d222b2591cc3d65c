/*
 * Turns a skill's table fields into localized description text that scales with skill level.
 * GetDesc forwards to GetNewDesc, which caps the level at 6 and picks a target word from
 * AttributeTarget2. It then builds effect text chosen by SkillType and AttributeType2 and appends
 * a cooldown line. GetLastLevelAdditionalDescNew builds the separate max-level bonus line, and for
 * LastLvlUpType 1 and 4 it calls LastLevelAttributeString, which repeats the slot 2 formulas at a
 * fixed multiplier of 5 and adds LastLvlUpValue. Each string comes from Localization.instance.Get
 * under a "SkillDescKey_" key, so the argument order in each call has to match the localized
 * format for that key, and no method writes to the struct's fields.
 */
namespace MuhanDefine
{
	using System;
	
	/// <summary>
	/// Skill record filled from table data. Values are stored as scaled integers: percentages and
	/// probabilities in hundredths (divided by 100) and times in milliseconds (divided by 1000)
	/// when shown.
	/// </summary>
	public struct iSkillInfo
	{
		public int ID;
		public string CodeName;
		/// <summary>
		/// Chooses the branch in GetNewDesc: 0, 1, 2 and 3 each build effect text, and any other
		/// value gives only the cooldown line, or an empty string when no cooldown is shown.
		/// </summary>
		public int SkillType;
		/// <summary>
		/// Milliseconds. GetNewDesc shows it in seconds and hides it when it is 0 or less or at
		/// least 999999; a NormalLvlUpType of 3 shortens it per level.
		/// </summary>
		public float CoolTime;
		/// <summary>
		/// Milliseconds, shown divided by 1000 as seconds; in the branches that show it, a
		/// NormalLvlUpType of 2 lengthens it per level, often with an attribute check as well.
		/// </summary>
		public float KeepTime;
		/// <summary>
		/// Keys the slot 1 text "SkillDescKey_" plus this number, which only SkillType 0 builds.
		/// </summary>
		public int AttributeType1;
		/// <summary>
		/// Read for the slot 1 text of SkillType 0, in thousandths for 20007, and by the max-level
		/// values of 20001, 20006 and 20008; the other formulas read slot 2 fields.
		/// </summary>
		public int AttributeValue1;
		public int AttributeProb1;
		public int AttributeTarget1;
		public int AttributeTargetSub1;
		/// <summary>
		/// Picks both the localized key and the argument layout for the slot 2 text, in GetNewDesc
		/// and LastLevelAttributeString alike.
		/// </summary>
		public int AttributeType2;
		public int AttributeValue2;
		/// <summary>
		/// Hundredths, shown divided by 100f; every formula that raises it per level requires
		/// NormalLvlUpType 4.
		/// </summary>
		public int AttributeProb2;
		/// <summary>
		/// Selects the target word passed to some formats: 1, 2, 3 and 4 look up a key and 0 gives
		/// none. AttributeTargetSub2 is read only when this is 3.
		/// </summary>
		public int AttributeTarget2;
		public int AttributeTargetSub2;
		public int AttributeType3;
		public int AttributeValue3;
		public int AttributeProb3;
		public int AttributeTarget3;
		public int AttributeTargetSub3;
		
		/// <summary>
		/// Each level past 1 adds NormalLvlUpValue to the one field picked by NormalLvlUpType and
		/// NormalLvlUpAttribute. LastLvlUp* hold a separate bonus that is shown only at max level.
		/// </summary>
		public int NormalLvlUpAttribute;
		/// <summary>
		/// In the formulas, type 1 raises a value, 2 a keep time, 3 lowers the cooldown and 4
		/// raises a probability; NormalLvlUpAttribute narrows this further, and each branch tests
		/// its own combination.
		/// </summary>
		public int NormalLvlUpType;
		/// <summary>
		/// Kept in the raw units of the field it raises, so most branches scale it by that field's
		/// divisor of 100 or 1000.
		/// </summary>
		public int NormalLvlUpValue;
		/// <summary>
		/// Only the 20006 and 20008 max-level values test this field, and they require it to be 1.
		/// </summary>
		public int LastLvlUpAttribute;
		/// <summary>
		/// In GetLastLevelAdditionalDescNew, 0 means no line, 1 and 4 build attribute text, 2 and 3
		/// show LastLvlUpValue in seconds and 5 shows fixed text; in LastLevelAttributeString, 1
		/// adds to values, 2 to keep times and 4 to probabilities.
		/// </summary>
		public int LastLvlUpType;
		/// <summary>
		/// Each use divides it with integer division, so the remainder under one whole shown unit
		/// is dropped.
		/// </summary>
		public int LastLvlUpValue;
		public string SkillAnimationID;
		public int HitCnt;
		public string IconAssetID;
		public string IconID;
		public int ObjectSkillEffectID;
		public string SpeechKey;
		/// <summary>
		/// Used only by GetNewSkillDesc, as a plain key with no arguments.
		/// </summary>
		public string DescKey;
		
		/// <summary>
		/// CodeName is the localization key for the skill name.
		/// </summary>
		public string GetName ()
		{
			return Localization.instance.Get (CodeName);
		}
		
		/// <summary>
		/// cLv is ignored here; the text is the plain DescKey string with nothing filled in.
		/// </summary>
		public string GetNewSkillDesc (int cLv)
		{
			return Localization.instance.Get (DescKey);
		}
		
		/// <summary>
		/// Forwards to GetNewDesc, so cLv gets the same cap at 6 and the same (level - 1) bonus
		/// multiplier.
		/// </summary>
		public string GetDesc (int cLv)
		{
			return GetNewDesc (cLv);
		}

        /// <summary>
        /// Builds the level-scaled description for the skill and appends a cooldown line. Most
        /// formulas read only slot 2 of the attributes, and the argument layout handed to each
        /// SkillDescKey_ string depends on AttributeType2.
        /// </summary>
        public string GetNewDesc(int skillLv)
        {
            // text collects the effect description; text2 holds the target word that some formats
            // take as an argument.
            string text = string.Empty;
            string text2 = string.Empty;
            // Level is capped at 6, so the bonus multiplier (skillLv - 1) never goes above 5. A
            // level of 0 or below gives a negative multiplier and pulls the values under their
            // base.
            if (skillLv >= 7) { skillLv = 6; }
            // Target text for placeholders. Target 3 with sub 2 uses the joined key
            // "SkillDescKey_Target_32". Other unlisted targets leave it empty.
            switch (this.AttributeTarget2)
            {
                // Target 3 is the only target whose key also depends on AttributeTargetSub2.
                case 3:
                    if (this.AttributeTargetSub2 == 2)
                    {
                        // The string literal comes first, so + appends each int as its digits
                        // instead of adding them: target 3 and sub 2 give
                        // "SkillDescKey_Target_32", not "SkillDescKey_Target_5".
                        text2 = Localization.instance.Get("SkillDescKey_Target_" + this.AttributeTarget2 + this.AttributeTargetSub2);
                    }
                    else
                    {
                        text2 = Localization.instance.Get("SkillDescKey_Target_" + this.AttributeTarget2);
                    }
                    break;
                // Target 0 takes no word; text2 stays empty, and formats that take it receive an
                // empty string.
                case 0:
                    break;
                case 1:
                case 2:
                case 4:
                    text2 = Localization.instance.Get("SkillDescKey_Target_" + this.AttributeTarget2);
                    break;
            }
            // Only SkillType 0 builds slot 1 text; the other cases build text from slot 2 fields
            // alone.
            switch (this.SkillType)
            {
                // Active skills: slot 1 text comes first, then slot 2 text for the listed types.
                case 0: // 기본 액티브
                    {
                        // Convert.ToInt32 of a bool gives 0 or 1, so the level bonus only counts
                        // when the flags match. Example: AttributeValue1 5000, step 500, level 3
                        // gives 6000, and integer division by 100 shows 60.
                        int num = this.AttributeValue1 + this.NormalLvlUpValue * (skillLv - 1) * System.Convert.ToInt32(this.NormalLvlUpAttribute == 1 && this.NormalLvlUpType == 1);
                        // num stays an int and num / 100 is integer division, so a value of 6050
                        // is shown as 60.
                        text = Localization.instance.Get("SkillDescKey_" + this.AttributeType1, new object[] { num / 100 });
                        // Slot 2 text is appended to the slot 1 text, not put in its place. Types
                        // not listed here add nothing.
                        if (this.AttributeType2 == 20001 || this.AttributeType2 == 20003 || this.AttributeType2 == 20039 || this.AttributeType2 == 20041)
                        {
                            // b1 raises the value argument and b2 the probability argument; at
                            // most one is true, so at most one of the two grows with level.
                            bool b1 = false;
                            bool b2 = false;
                            if (this.AttributeType2 == 20003)
                            {
                                b2 = this.NormalLvlUpType == 4 && this.NormalLvlUpAttribute == 2;
                            }
                            else
                            {
                                b1 = this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2;
                            }
                            // The bonus product is an int, so the whole term is divided by 100f in
                            // float. Example: step 50 at level 5 gives 200 / 100f = 2.
                            float num2 = (float)this.AttributeProb2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(b2) * (skillLv - 1) / 100f;
                            // For 20001, 20039 and 20041 the value grows when NormalLvlUpType is 1
                            // and NormalLvlUpAttribute is 2; for 20003 only the probability can
                            // grow.
                            float num3 = (float)this.AttributeValue2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(b1) * (skillLv - 1) / 100f;
                            // Arguments are the probability first, then the value.
                            text += Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num2, num3 });
                        }
                        else if (this.AttributeType2 == 20002)
                        {
                            // Only NormalLvlUpType is tested here, so a type 4 level-up raises the
                            // probability whatever NormalLvlUpAttribute is.
                            float num4 = (float)this.AttributeProb2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 4) * (skillLv - 1) / 100f;
                            // This count stays raw and is not divided, unlike the scaled values in
                            // the other branches.
                            int num5 = this.AttributeValue2 + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2) * (skillLv - 1);
                            text += Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num4, num5 });
                        }
                        else if (this.AttributeType2 == 20004 || this.AttributeType2 == 20035 || this.AttributeType2 == 20046 || this.AttributeType2 == 20047)
                        {
                            bool b1 = false;
                            bool b2 = false;
                            if (this.AttributeType2 == 20004 || this.AttributeType2 == 20035 || this.AttributeType2 == 20046)
                            {
                                b1 = this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 1;
                            }
                            else if (this.AttributeType2 == 20047)
                            {
                                b2 = this.NormalLvlUpType == 4 && this.NormalLvlUpAttribute == 1;
                            }
                            // num6 depends only on b2, so among these four types only 20047 shows
                            // a probability that changes with level.
                            float num6 = (float)this.AttributeProb2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(b2) * (skillLv - 1) / 100f;
                            text += Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num6 });
                        }
                        else if (this.AttributeType2 == 20005 || this.AttributeType2 == 20022 || this.AttributeType2 == 20023 || this.AttributeType2 == 20037 || this.AttributeType2 == 20038)
                        {
                            bool b1 = false;
                            bool b2 = false;
                            bool b3 = false;
                            // 20035 and 20046 can never reach this test because the outer
                            // condition does not include them. Only 20005 and 20038 set b1 here.
                            if (this.AttributeType2 == 20005 || this.AttributeType2 == 20035 || this.AttributeType2 == 20046 || this.AttributeType2 == 20038)
                            {
                                b1 = this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2;
                            }
                            else if (this.AttributeType2 == 20022 || this.AttributeType2 == 20023)
                            {
                                b2 = this.NormalLvlUpType == 4 && this.NormalLvlUpAttribute == 2;
                            }
                            else
                            {
                                b3 = this.NormalLvlUpType == 2 && this.NormalLvlUpAttribute == 1;
                            }
                            // Three arguments in the order probability, keep time, value. 20022
                            // and 20023 grow the probability, 20005 and 20038 the value, and 20037
                            // the keep time.
                            float num7 = (float)this.AttributeProb2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(b2) * (skillLv - 1) / 100f;
                            // KeepTime is already a float and needs no cast; a step of 500 at
                            // level 3 adds 500 * 2 / 1000f = 1 second.
                            float num8 = this.KeepTime / 1000f + this.NormalLvlUpValue * System.Convert.ToInt32(b3) * (skillLv - 1) / 1000f;
                            float num9 = (float)this.AttributeValue2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(b1) * (skillLv - 1) / 100f;
                            text += Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num7, num8, num9 });
                        }
                        else if (this.AttributeType2 == 20024 || this.AttributeType2 == 20025)
                        {
                            bool b1 = false;
                            bool b2 = false;
                            bool b3 = false;
                            // 20024 lengthens the keep time on a type 2, attribute 1 level-up;
                            // 20025 raises the probability on a type 4, attribute 2 one.
                            if (this.AttributeType2 == 20024)
                            {
                                b3 = this.NormalLvlUpType == 2 && this.NormalLvlUpAttribute == 1;
                            }
                            else
                            {
                                b2 = this.NormalLvlUpType == 4 && this.NormalLvlUpAttribute == 2;
                            }
                            float num10 = (float)this.AttributeProb2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(b2) * (skillLv - 1) / 100f;
                            float num11 = this.KeepTime / 1000f + this.NormalLvlUpValue * System.Convert.ToInt32(b3) * (skillLv - 1) / 1000f;
                            // Arguments are the probability, then the keep time in seconds.
                            text += Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num10, num11 });
                        }
                        else if (this.AttributeType2 == 20018)
                        {
                            // Only a value argument; no probability or keep time is shown for
                            // 20018.
                            float num12 = (float)this.AttributeValue2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2) * (skillLv - 1) / 100f;
                            text += Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num12 });
                        }
                    }
                    break;
                case 1: // 버프
                    {
                        // Buff skills show only slot 2 text.
                        if (this.AttributeType2 == 20021)
                        {
                            // For 20021 the keep time grows only on type 2 with attribute 2, and
                            // the value on type 1 with attribute 2.
                            float num13 = this.KeepTime / 1000f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 2 && this.NormalLvlUpAttribute == 2) * (skillLv - 1) / 1000f;
                            float num14 = (float)this.AttributeValue2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2) * (skillLv - 1) / 100f;
                            // num14 is passed twice, so the format string can use one value in two
                            // places.
                            text = Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] {  num13, num14, num14 });
                        }
                        else
                        {
                            // Every other buff type uses the layout keep time, target word, value;
                            // the keep time grows on any type 2 level-up, whatever
                            // NormalLvlUpAttribute is.
                            float num15 = this.KeepTime / 1000f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 2) * (skillLv - 1) / 1000f;
                            float num16 = (float)this.AttributeValue2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2) * (skillLv - 1) / 100f;
                            text = Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] {  num15, text2, num16 });
                        }
                    }
                    break;
                case 2: // 디버프
                    {
                        // Debuff types not listed in this chain leave text empty, so at most the
                        // cooldown line appears.
                        if (this.AttributeType2 == 20015 || this.AttributeType2 == 20048)
                        {
                            // These types take no arguments; the localized text is fixed.
                            text = Localization.instance.Get("SkillDescKey_" + this.AttributeType2);
                        }
                        else if (this.AttributeType2 == 20016 || this.AttributeType2 == 20017)
                        {
                            // Only the target word is passed; no number is shown for 20016 and
                            // 20017.
                            text = Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { text2 });
                        }
                        else if (this.AttributeType2 == 20006)
                        {
                            float num17 = (float)this.AttributeValue2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2) * (skillLv - 1) / 100f;
                            float num18 = this.KeepTime / 1000f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 2 && this.NormalLvlUpAttribute == 2) * (skillLv - 1) / 1000f;
                            // Keep time goes first and the value second, the reverse of the order
                            // in which they are computed.
                            text = Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num18, num17 });
                        }
                        else if (this.AttributeType2 == 20008)
                        {
                            float num19 = (float)this.AttributeValue2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2) * (skillLv - 1) / 100f;
                            // Target word first, then the value.
                            text = Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { text2, num19 });
                        }
                        else if (this.AttributeType2 == 20007)
                        {
                            float num20 = this.KeepTime / 1000f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 2 && this.NormalLvlUpAttribute == 1) * (skillLv - 1) / 1000f;
                            // Reads AttributeValue1 at thousandths, not AttributeValue2 at
                            // hundredths as the other branches do.
                            float num21 = (float)this.AttributeValue1 / 1000f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 1) * (skillLv - 1) / 1000f;
                            text = Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num20, num21 });
                        }
                        else if (this.AttributeType2 == 20019 || this.AttributeType2 == 20020 || this.AttributeType2 == 20040 || this.AttributeType2 == 20042)
                        {
                            bool b1 = false;
                            bool b2 = false;
                            // 20040 and 20042 lengthen the keep time on any type 2 level-up; 20019
                            // and 20020 raise the value on type 1 with attribute 2.
                            if (this.AttributeType2 == 20040 || this.AttributeType2 == 20042)
                            {
                                b2 = this.NormalLvlUpType == 2;
                            }
                            else
                            {
                                b1 = this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2;
                            }
                            float num22 = this.KeepTime / 1000f + this.NormalLvlUpValue * System.Convert.ToInt32(b2) * (skillLv - 1) / 1000f;
                            float num23 = (float)this.AttributeValue2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(b1) * (skillLv - 1) / 100f;
                            text = Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num22, num23 });
                        }
                        break;
                    }
                case 3: // 패시브
                    {
                        // Passive text is built with +=, which acts as plain assignment here
                        // because text is still empty.
                        if (this.AttributeType2 == 20034 || this.AttributeType2 == 20049 || this.AttributeType2 == 20050 || this.AttributeType2 == 20045)
                        {
                            float num24 = (float)this.AttributeProb2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 4 && this.NormalLvlUpAttribute == 2) * (skillLv - 1) / 100f;
                            float num25 = (float)this.AttributeValue2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2) * (skillLv - 1) / 100f;
                            text += Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num24, num25 });
                        }
                        else if (this.AttributeType2 == 20036)
                        {
                            float num26 = (float)this.AttributeProb2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 4 && this.NormalLvlUpAttribute == 1) * (skillLv - 1) / 100f;
                            // The keep time grows on any type 2 level-up, the probability on type
                            // 4 with attribute 1.
                            float num27 = this.KeepTime / 1000f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 2) * (skillLv - 1) / 1000f;
                            text += Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num26, num27 });
                        }
                        else if (this.AttributeType2 == 20043 || this.AttributeType2 == 20044)
                        {
                            float num28 = (float)this.AttributeProb2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 4 && this.NormalLvlUpAttribute == 2) * (skillLv - 1) / 100f;
                            float num29 = (float)this.AttributeValue2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2) * (skillLv - 1) / 100f;
                            // Argument order is value then probability, the reverse of the 20034
                            // group above.
                            text += Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num29, num28 });
                        }
                        else
                        {
                            // Each passive type not listed above, 0 included, lands here and looks
                            // up "SkillDescKey_" plus that number with the target word and the
                            // value.
                            float num30 = (float)this.AttributeValue2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2) * (skillLv - 1) / 100f;
                            text += Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { text2, num30 });
                        }
                        break;
                    }
            }
            // text3 stays empty unless a cooldown is shown, so appending it changes nothing in
            // that case.
            string text3 = string.Empty;
            // Skills with zero cooldown, or one at 999999 ms or more, show no cooldown line.
            if (this.CoolTime > 0f && this.CoolTime < 999999f)
            {
                // A level-up of type 3 subtracts from the cooldown. Example: 10000 ms with step
                // 500 at level 6 gives 10 - 2.5 = 7.5 seconds.
                float num31 = this.CoolTime / 1000f - this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 3) * (skillLv - 1) / 1000f;
                // The newline puts the cooldown on its own line; if no effect text was built, the
                // result starts with this newline.
                text3 = "\n";
                text3 += Localization.instance.Get("SkillDescKey_CoolDown", new object[] { num31 });
            }
            text += text3;

            return text;
        }

        /// <summary>
        /// Builds the max-level bonus line, starting with the localized prefix. isPrefix is not
        /// read. LastLvlUpType 0 returns an empty string. An unlisted type returns the prefix
        /// followed by a space.
        /// </summary>
        public string GetLastLevelAdditionalDescNew(bool isPrefix = true)
        {
            string text = string.Empty;
            // The prefix is looked up on every call, even for LastLvlUpType 0, where it is then
            // thrown away.
            text = Localization.instance.Get("SkillDescKey_MaxLevel");
            text += " ";
            switch (this.LastLvlUpType)
            {
                case 0:
                    text = string.Empty;
                    break;

                // Types 1 and 4 build the same slot 2 text; inside LastLevelAttributeString,
                // LastLvlUpType decides whether the bonus lands on values (1) or probabilities
                // (4).
                case 1:
                    {
                        text += this.LastLevelAttributeString(this.LastLvlUpType, this.AttributeType2);
                        break;
                    }

                case 2:
                    {
                        // Integer division, so any part of LastLvlUpValue under 1000 ms is dropped
                        // from the shown seconds.
                        text += Localization.instance.Get("SkillDescKey_MaxLevelType2", new object[] { this.LastLvlUpValue / 1000 });
                        break;
                    }

                case 3:
                    {
                        // Type 3 uses the MaxLevelType1 key and type 2 uses MaxLevelType2; both
                        // pass the same whole-second value.
                        text += Localization.instance.Get("SkillDescKey_MaxLevelType1", new object[] { this.LastLvlUpValue / 1000 });
                        break;
                    }

                case 4:
                    {
                        text += this.LastLevelAttributeString(this.LastLvlUpType, this.AttributeType2);
                        break;
                    }
                case 5:
                    {
                        // Type 5 passes no numbers; the fixed localized text follows the prefix.
                        text += Localization.instance.Get("SkillDescKey_MaxLevelType3");
                        break;
                    }
                default:
                    break;
            }

            return text;
        }

        /// <summary>
        /// Gives the slot 2 values as they stand at max level: the normal level bonus applied 5
        /// times, plus the LastLvlUpValue bonus when LastLvlUpType matches the field. levelupType
        /// is not read. attType is only read in the later passive branches, which get the same
        /// value as AttributeType2 from both callers.
        /// </summary>
        private string LastLevelAttributeString(int levelupType, int attType)
        {
            string text = string.Empty;
            // 5 is the same multiplier as (skillLv - 1) at the level cap of 6 in GetNewDesc.
            int num = 5;
            // Same target-word lookup as in GetNewDesc, repeated because the two methods share no
            // state.
            string text2 = string.Empty;
            switch (this.AttributeTarget2)
            {
                case 3:
                    if (this.AttributeTargetSub2 == 2)
                    {
                        text2 = Localization.instance.Get("SkillDescKey_Target_" + this.AttributeTarget2 + this.AttributeTargetSub2);
                    }
                    else
                    {
                        text2 = Localization.instance.Get("SkillDescKey_Target_" + this.AttributeTarget2);
                    }
                    break;
                case 0:
                    break;
                case 1:
                case 2:
                case 4:
                    text2 = Localization.instance.Get("SkillDescKey_Target_" + this.AttributeTarget2);
                    break;
            }
            // This chain does not branch on SkillType; AttributeType2 alone chooses the formula,
            // and each branch returns at once.
            if (this.AttributeType2 == 20001 || this.AttributeType2 == 20003 || this.AttributeType2 == 20039 || this.AttributeType2 == 20041)
            {
                bool b1 = false;
                bool b2 = false;
                bool b3 = false;
                if (this.AttributeType2 == 20001)
                {
                    // b3 only chooses which base field is read below; it adds no level bonus
                    // itself.
                    b3 = this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 1;
                }
                else if (this.AttributeType2 == 20003)
                {
                    b2 = this.NormalLvlUpType == 4 && this.NormalLvlUpAttribute == 2;
                }
                else
                {
                    b1 = this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2;
                }
                // LastLvlUpValue / 100 is integer division here, done before the multiply, so
                // fractions of a whole unit are lost. Example: 250 gives 2.
                float num2 = (float)this.AttributeProb2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(b2) * num / 100f + this.LastLvlUpValue / 100 * System.Convert.ToInt32(this.LastLvlUpType == 4);
                float num3 = (float)this.AttributeValue2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(b1) * num / 100f + this.LastLvlUpValue / 100 * System.Convert.ToInt32(this.LastLvlUpType == 1);
                // For 20001 the shown value comes from AttributeValue1 instead of AttributeValue2.
                // b1 is false here, so only the base and the last-level bonus count.
                if (b3)
                {
                    num3 = (float)this.AttributeValue1 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(b1) * num / 100f + this.LastLvlUpValue / 100 * System.Convert.ToInt32(this.LastLvlUpType == 1);
                }
                // Probability then value, matching the SkillType 0 call for these types.
                text += Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num2, num3 });
                return text;
            }
            else
            {
                if (this.AttributeType2 == 20002)
                {
                    // Here the flag multiplies before the integer division, but the flag is 0 or
                    // 1, so the result equals the LastLvlUpValue / 100 form above: 250 still adds
                    // 2.
                    float num4 = (float)this.AttributeProb2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 4) * num / 100f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 4) / 100;
                    // num5 is an int count; the normal bonus is added unscaled, while the
                    // last-level bonus is added as LastLvlUpValue / 100.
                    int num5 = this.AttributeValue2 + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2) * num + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 1) / 100;
                    text += Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num4, num5 });
                    return text;
                }
                if (this.AttributeType2 == 20004 || this.AttributeType2 == 20035 || this.AttributeType2 == 20046 || this.AttributeType2 == 20047)
                {
                    bool b1 = false;
                    bool b2 = false;
                    if (this.AttributeType2 == 20004 || this.AttributeType2 == 20035 || this.AttributeType2 == 20046)
                    {
                        b1 = this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 1;
                    }
                    else if (this.AttributeType2 == 20047)
                    {
                        b2 = this.NormalLvlUpType == 4 && this.NormalLvlUpAttribute == 1;
                    }
                    // Only 20047 can raise the probability through the normal bonus; a
                    // LastLvlUpType of 4 raises it for all four types.
                    float num6 = (float)this.AttributeProb2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(b2) * num / 100f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 4) / 100;
                    text += Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num6 });
                    return text;
                }
                if (this.AttributeType2 == 20018)
                {
                    float num7 = (float)this.AttributeValue2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2) * num / 100f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 1) / 100;
                    text += Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num7 });
                    return text;
                }
                if (this.AttributeType2 == 20005 || this.AttributeType2 == 20022 || this.AttributeType2 == 20023 || this.AttributeType2 == 20037 || this.AttributeType2 == 20038)
                {
                    bool b1 = false;
                    bool b2 = false;
                    bool b3 = false;
                    if (this.AttributeType2 == 20005 || this.AttributeType2 == 20035 || this.AttributeType2 == 20046 || this.AttributeType2 == 20038)
                    {
                        b1 = this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2;
                    }
                    else if (this.AttributeType2 == 20022 || this.AttributeType2 == 20023)
                    {
                        b2 = this.NormalLvlUpType == 4 && this.NormalLvlUpAttribute == 2;
                    }
                    else
                    {
                        b3 = this.NormalLvlUpType == 2 && this.NormalLvlUpAttribute == 1;
                    }
                    float num8 = (float)this.AttributeProb2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(b2) * num / 100f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 4) / 100;
                    // The keep-time bonus uses integer division by 1000, so LastLvlUpValue 1500
                    // adds 1 second, not 1.5.
                    float num9 = this.KeepTime / 1000f + this.NormalLvlUpValue * System.Convert.ToInt32(b3) * num / 1000f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 2) / 1000;
                    float num10 = (float)this.AttributeValue2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(b1) * num / 100f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 1) / 100;
                    text += Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num8, num9, num10 });
                    return text;
                }
                if (this.AttributeType2 == 20024 || this.AttributeType2 == 20025)
                {
                    // Both level-up tests are inline, so 20024 and 20025 each grow the probability
                    // on type 4 with attribute 2 and the keep time on any type 2.
                    float num11 = (float)this.AttributeProb2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 4 && this.NormalLvlUpAttribute == 2) * num / 100f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 4) / 100;
                    float num12 = this.KeepTime / 1000f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 2) * num / 1000f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 2) / 1000;
                    text += Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num11, num12 });
                    return text;
                }
                if (this.AttributeType2 == 20021)
                {
                    // The keep time grows on any type 2 level-up here, whatever
                    // NormalLvlUpAttribute is.
                    float num13 = this.KeepTime / 1000f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 2) * num / 1000f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 2) / 1000;
                    float num14 = (float)this.AttributeValue2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2) * num / 100f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 1) / 100;
                    // Plain assignment instead of +=. That is harmless only because text is still
                    // empty at this point.
                    text = Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num13, num14, num14 });
                    return text;
                }

                // 20009 to 20014 have branches only in this method; in GetNewDesc a buff of these
                // types takes the general buff branch, which has the same order of keep time,
                // target word, value.
                if (this.AttributeType2 == 20009 || this.AttributeType2 == 20010 || this.AttributeType2 == 20011)
                {
                    float num13 = this.KeepTime / 1000f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 2) * num / 1000f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 2) / 1000;
                    float num14 = (float)this.AttributeValue2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2) * num / 100f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 1) / 100;
                    text = Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num13, text2, num14 });
                    return text;
                }
                if (this.AttributeType2 == 20013 || this.AttributeType2 == 20012 || this.AttributeType2 == 20014)
                {
                    float num15 = this.KeepTime / 1000f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 2) * num / 1000f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 2) / 1000;
                    // This group subtracts the last-level value instead of adding it.
                    float num16 = (float)this.AttributeValue2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2) * num / 100f - this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 1) / 100;
                    // Example: AttributeValue2 3000, no normal bonus, LastLvlUpType 1 and
                    // LastLvlUpValue 500 show 30 - 5 = 25.
                    text = Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num15, text2, num16 });
                    return text;
                }
                // 20016 and 20017 get the target argument, as in GetNewDesc.
                if (this.AttributeType2 == 20016 || this.AttributeType2 == 20017)
                {
                    text = Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { text2 });
                    return text;
                }
                if (this.AttributeType2 == 20015 || this.AttributeType2 == 20048)
                {
                    text = Localization.instance.Get("SkillDescKey_" + this.AttributeType2);
                    return text;
                }
                if (this.AttributeType2 == 20006)
                {
                    // This value reads AttributeValue1, and both bonuses require attribute 1,
                    // LastLvlUpAttribute included; the 20006 debuff branch of GetNewDesc reads
                    // AttributeValue2.
                    float num17 = (float)this.AttributeValue1 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 1) * num / 100f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 1 && this.LastLvlUpAttribute == 1) / 100;
                    float num18 = this.KeepTime / 1000f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 2) * num / 1000f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 2) / 1000;
                    // Keep time first, then the value, as in GetNewDesc.
                    text = Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num18, num17 });
                    return text;
                }
                if (this.AttributeType2 == 20008)
                {
                    // Also reads AttributeValue1 with attribute 1 checks; the target word comes
                    // first.
                    float num19 = (float)this.AttributeValue1 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 1) * num / 100f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 1 && this.LastLvlUpAttribute == 1) / 100;
                    text = Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { text2, num19 });
                    return text;
                }
                if (this.AttributeType2 == 20007)
                {
                    float num20 = this.KeepTime / 1000f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 2) * num / 1000f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 2) / 1000;
                    // Thousandths throughout, with LastLvlUpValue / 1000 as integer division: 1500
                    // adds 1.
                    float num21 = (float)this.AttributeValue1 / 1000f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 1) * num / 1000f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 1) / 1000;
                    text = Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num20, num21 });
                    return text;
                }
                if (this.AttributeType2 == 20019 || this.AttributeType2 == 20020 || this.AttributeType2 == 20040 || this.AttributeType2 == 20042)
                {
                    // All four types get both level-up tests here, with no per-type split.
                    float num22 = this.KeepTime / 1000f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 2) * num / 1000f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 2) / 1000;
                    float num23 = (float)this.AttributeValue2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2) * num / 100f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 1) / 100;
                    text = Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num22, num23 });
                    return text;
                }
                if (attType == 20034 || attType == 20049 || attType == 20050 || attType == 20045)
                {
                    // Probability then value, the same order as the matching passive branch in
                    // GetNewDesc.
                    float num24 = (float)this.AttributeProb2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 4 && this.NormalLvlUpAttribute == 2) * num / 100f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 4) / 100;
                    float num25 = (float)this.AttributeValue2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2) * num / 100f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 1) / 100;
                    text += Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num24, num25 });
                    return text;
                }
                if (attType == 20036)
                {
                    // The probability here needs NormalLvlUpAttribute 2, where the 20036 passive
                    // branch of GetNewDesc tests 1.
                    float num26 = (float)this.AttributeProb2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 4 && this.NormalLvlUpAttribute == 2) * num / 100f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 4) / 100;
                    float num27 = this.KeepTime / 1000f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 2) * num / 1000f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 2) / 1000;
                    text += Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num26, num27 });
                    return text;
                }
                if (attType == 20043 || attType == 20044)
                {
                    float num28 = (float)this.AttributeProb2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 4 && this.NormalLvlUpAttribute == 2) * num / 100f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 4) / 100;
                    float num29 = (float)this.AttributeValue2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2) * num / 100f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 1) / 100;
                    // Value before probability, matching the 20043 and 20044 passive call in
                    // GetNewDesc.
                    text += Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { num29, num28 });
                    return text;
                }
                // Fallback for any type not matched above, with the same layout (target, value) as
                // the passive fallback in GetNewDesc.
                float num30 = (float)this.AttributeValue2 / 100f + this.NormalLvlUpValue * System.Convert.ToInt32(this.NormalLvlUpType == 1 && this.NormalLvlUpAttribute == 2) * num / 100f + this.LastLvlUpValue * System.Convert.ToInt32(this.LastLvlUpType == 1) / 100;
                text += Localization.instance.Get("SkillDescKey_" + this.AttributeType2, new object[] { text2, num30 });
                return text;
            }
        }
        
        /// <summary>
        /// Forwards unchanged; isPrefix has no effect on the text.
        /// </summary>
        public string GetLastLevelAdditionalDesc(bool isPrefix = true)
        {
            return this.GetLastLevelAdditionalDescNew(isPrefix);
        }
	}
}
