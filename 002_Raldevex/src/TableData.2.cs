namespace Raldevex
{
	public partial class TableData
	{
		/// <summary>
		/// Adds every client-side row for the boss skill, cell, group and tutorial tables. Each row
		/// is allocated under its enum key and then filled in. Calling this twice repeats every
		/// Alloc with the same keys; nothing here guards against that.
		/// </summary>
		public static void Load_ClientObject()
		{
			// The flag is raised before any row exists, so code that checks it while this method
			// is running already sees true. A call that throws partway also leaves the flag set
			// with only some rows added.
			m_isLoad_ClientObject = true;

			// Each block follows the same pattern. The key passed to Alloc and the value written
			// to ID are always the same enum member. Keep both in step when adding or renaming a
			// row. The using statement calls Dispose on the row when the block ends, so every
			// field must be assigned inside the braces.
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.NORMAL_ATTACK))
			{
				// ID repeats the Alloc key. A row whose ID differs from the key it was allocated
				// under would disagree with lookups by that key.
				o.ID = E_BOSS_SKILL.NORMAL_ATTACK;
				// All three language fields are written for every row, so each row carries a
				// non-null value for KOR, ENG and CHN.
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.CHARGE_SHOT))
			{
				o.ID = E_BOSS_SKILL.CHARGE_SHOT;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.CHARGE_STRIKE))
			{
				o.ID = E_BOSS_SKILL.CHARGE_STRIKE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.REFLECTING_SHOT))
			{
				o.ID = E_BOSS_SKILL.REFLECTING_SHOT;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.TOGETHER))
			{
				o.ID = E_BOSS_SKILL.TOGETHER;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.SPIN))
			{
				o.ID = E_BOSS_SKILL.SPIN;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.TRACE))
			{
				o.ID = E_BOSS_SKILL.TRACE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.TRACE_STRIKE))
			{
				o.ID = E_BOSS_SKILL.TRACE_STRIKE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.HIDE))
			{
				o.ID = E_BOSS_SKILL.HIDE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.TRANSFORM))
			{
				o.ID = E_BOSS_SKILL.TRANSFORM;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.SPAWN))
			{
				o.ID = E_BOSS_SKILL.SPAWN;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}

			// Cell rows start with NONE, followed by PLAYER_0 through PLAYER_74 in ascending
			// order, 76 rows in all. Adding a cell member means adding a matching block here.
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.NONE))
			{
				o.ID = E_CELL.NONE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			// The numbered cell rows run without gaps from 0 to 74. Each block's number must match
			// in both the Alloc key and the ID.
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_0))
			{
				o.ID = E_CELL.PLAYER_0;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_1))
			{
				o.ID = E_CELL.PLAYER_1;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_2))
			{
				o.ID = E_CELL.PLAYER_2;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_3))
			{
				o.ID = E_CELL.PLAYER_3;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_4))
			{
				o.ID = E_CELL.PLAYER_4;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_5))
			{
				o.ID = E_CELL.PLAYER_5;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_6))
			{
				o.ID = E_CELL.PLAYER_6;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_7))
			{
				o.ID = E_CELL.PLAYER_7;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_8))
			{
				o.ID = E_CELL.PLAYER_8;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_9))
			{
				o.ID = E_CELL.PLAYER_9;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_10))
			{
				o.ID = E_CELL.PLAYER_10;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_11))
			{
				o.ID = E_CELL.PLAYER_11;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_12))
			{
				o.ID = E_CELL.PLAYER_12;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_13))
			{
				o.ID = E_CELL.PLAYER_13;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_14))
			{
				o.ID = E_CELL.PLAYER_14;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_15))
			{
				o.ID = E_CELL.PLAYER_15;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_16))
			{
				o.ID = E_CELL.PLAYER_16;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_17))
			{
				o.ID = E_CELL.PLAYER_17;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_18))
			{
				o.ID = E_CELL.PLAYER_18;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_19))
			{
				o.ID = E_CELL.PLAYER_19;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_20))
			{
				o.ID = E_CELL.PLAYER_20;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_21))
			{
				o.ID = E_CELL.PLAYER_21;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_22))
			{
				o.ID = E_CELL.PLAYER_22;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_23))
			{
				o.ID = E_CELL.PLAYER_23;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_24))
			{
				o.ID = E_CELL.PLAYER_24;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_25))
			{
				o.ID = E_CELL.PLAYER_25;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_26))
			{
				o.ID = E_CELL.PLAYER_26;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_27))
			{
				o.ID = E_CELL.PLAYER_27;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_28))
			{
				o.ID = E_CELL.PLAYER_28;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_29))
			{
				o.ID = E_CELL.PLAYER_29;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_30))
			{
				o.ID = E_CELL.PLAYER_30;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_31))
			{
				o.ID = E_CELL.PLAYER_31;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_32))
			{
				o.ID = E_CELL.PLAYER_32;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_33))
			{
				o.ID = E_CELL.PLAYER_33;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_34))
			{
				o.ID = E_CELL.PLAYER_34;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_35))
			{
				o.ID = E_CELL.PLAYER_35;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_36))
			{
				o.ID = E_CELL.PLAYER_36;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_37))
			{
				o.ID = E_CELL.PLAYER_37;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_38))
			{
				o.ID = E_CELL.PLAYER_38;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_39))
			{
				o.ID = E_CELL.PLAYER_39;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_40))
			{
				o.ID = E_CELL.PLAYER_40;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_41))
			{
				o.ID = E_CELL.PLAYER_41;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_42))
			{
				o.ID = E_CELL.PLAYER_42;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_43))
			{
				o.ID = E_CELL.PLAYER_43;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_44))
			{
				o.ID = E_CELL.PLAYER_44;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_45))
			{
				o.ID = E_CELL.PLAYER_45;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_46))
			{
				o.ID = E_CELL.PLAYER_46;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_47))
			{
				o.ID = E_CELL.PLAYER_47;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_48))
			{
				o.ID = E_CELL.PLAYER_48;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_49))
			{
				o.ID = E_CELL.PLAYER_49;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_50))
			{
				o.ID = E_CELL.PLAYER_50;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_51))
			{
				o.ID = E_CELL.PLAYER_51;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_52))
			{
				o.ID = E_CELL.PLAYER_52;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_53))
			{
				o.ID = E_CELL.PLAYER_53;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_54))
			{
				o.ID = E_CELL.PLAYER_54;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_55))
			{
				o.ID = E_CELL.PLAYER_55;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_56))
			{
				o.ID = E_CELL.PLAYER_56;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_57))
			{
				o.ID = E_CELL.PLAYER_57;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_58))
			{
				o.ID = E_CELL.PLAYER_58;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_59))
			{
				o.ID = E_CELL.PLAYER_59;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_60))
			{
				o.ID = E_CELL.PLAYER_60;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_61))
			{
				o.ID = E_CELL.PLAYER_61;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_62))
			{
				o.ID = E_CELL.PLAYER_62;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_63))
			{
				o.ID = E_CELL.PLAYER_63;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_64))
			{
				o.ID = E_CELL.PLAYER_64;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_65))
			{
				o.ID = E_CELL.PLAYER_65;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_66))
			{
				o.ID = E_CELL.PLAYER_66;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_67))
			{
				o.ID = E_CELL.PLAYER_67;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_68))
			{
				o.ID = E_CELL.PLAYER_68;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_69))
			{
				o.ID = E_CELL.PLAYER_69;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_70))
			{
				o.ID = E_CELL.PLAYER_70;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_71))
			{
				o.ID = E_CELL.PLAYER_71;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_72))
			{
				o.ID = E_CELL.PLAYER_72;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_73))
			{
				o.ID = E_CELL.PLAYER_73;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PLAYER_74))
			{
				o.ID = E_CELL.PLAYER_74;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}

			// Group rows are NONE plus PLAYER_G1 to PLAYER_G4. Numbering here starts at 1, unlike
			// the cell rows, which start at 0.
			using (T_GROUP o = T_GROUP.LIST.Alloc(E_GROUP.NONE))
			{
				o.ID = E_GROUP.NONE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_GROUP o = T_GROUP.LIST.Alloc(E_GROUP.PLAYER_G1))
			{
				o.ID = E_GROUP.PLAYER_G1;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_GROUP o = T_GROUP.LIST.Alloc(E_GROUP.PLAYER_G2))
			{
				o.ID = E_GROUP.PLAYER_G2;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_GROUP o = T_GROUP.LIST.Alloc(E_GROUP.PLAYER_G3))
			{
				o.ID = E_GROUP.PLAYER_G3;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_GROUP o = T_GROUP.LIST.Alloc(E_GROUP.PLAYER_G4))
			{
				o.ID = E_GROUP.PLAYER_G4;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}

			// Tutorial rows are NONE, then CAM_DIR_DESC, then the MOVE, FOLLOW and ARK series,
			// then CAM_CRASH_1. Each numbered series is allocated in the order 1 through 9 and
			// then 0.
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.NONE))
			{
				o.ID = E_TUTORIAL.NONE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_DIR_DESC))
			{
				o.ID = E_TUTORIAL.CAM_DIR_DESC;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_MOVE_1))
			{
				o.ID = E_TUTORIAL.CAM_MOVE_1;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_MOVE_2))
			{
				o.ID = E_TUTORIAL.CAM_MOVE_2;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_MOVE_3))
			{
				o.ID = E_TUTORIAL.CAM_MOVE_3;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_MOVE_4))
			{
				o.ID = E_TUTORIAL.CAM_MOVE_4;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_MOVE_5))
			{
				o.ID = E_TUTORIAL.CAM_MOVE_5;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_MOVE_6))
			{
				o.ID = E_TUTORIAL.CAM_MOVE_6;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_MOVE_7))
			{
				o.ID = E_TUTORIAL.CAM_MOVE_7;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_MOVE_8))
			{
				o.ID = E_TUTORIAL.CAM_MOVE_8;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_MOVE_9))
			{
				o.ID = E_TUTORIAL.CAM_MOVE_9;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			// CAM_MOVE_0 is allocated after CAM_MOVE_9, not before CAM_MOVE_1. Rows are added in
			// the order written, not in numeric order.
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_MOVE_0))
			{
				o.ID = E_TUTORIAL.CAM_MOVE_0;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_FOLLOW_1))
			{
				o.ID = E_TUTORIAL.CAM_FOLLOW_1;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_FOLLOW_2))
			{
				o.ID = E_TUTORIAL.CAM_FOLLOW_2;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_FOLLOW_3))
			{
				o.ID = E_TUTORIAL.CAM_FOLLOW_3;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_FOLLOW_4))
			{
				o.ID = E_TUTORIAL.CAM_FOLLOW_4;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_FOLLOW_5))
			{
				o.ID = E_TUTORIAL.CAM_FOLLOW_5;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_FOLLOW_6))
			{
				o.ID = E_TUTORIAL.CAM_FOLLOW_6;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_FOLLOW_7))
			{
				o.ID = E_TUTORIAL.CAM_FOLLOW_7;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_FOLLOW_8))
			{
				o.ID = E_TUTORIAL.CAM_FOLLOW_8;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_FOLLOW_9))
			{
				o.ID = E_TUTORIAL.CAM_FOLLOW_9;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			// CAM_FOLLOW_0 comes last in its series, matching the MOVE series.
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_FOLLOW_0))
			{
				o.ID = E_TUTORIAL.CAM_FOLLOW_0;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_ARK_1))
			{
				o.ID = E_TUTORIAL.CAM_ARK_1;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_ARK_2))
			{
				o.ID = E_TUTORIAL.CAM_ARK_2;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_ARK_3))
			{
				o.ID = E_TUTORIAL.CAM_ARK_3;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_ARK_4))
			{
				o.ID = E_TUTORIAL.CAM_ARK_4;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_ARK_5))
			{
				o.ID = E_TUTORIAL.CAM_ARK_5;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_ARK_6))
			{
				o.ID = E_TUTORIAL.CAM_ARK_6;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_ARK_7))
			{
				o.ID = E_TUTORIAL.CAM_ARK_7;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_ARK_8))
			{
				o.ID = E_TUTORIAL.CAM_ARK_8;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_ARK_9))
			{
				o.ID = E_TUTORIAL.CAM_ARK_9;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			// CAM_ARK_0 also closes its series after CAM_ARK_9.
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_ARK_0))
			{
				o.ID = E_TUTORIAL.CAM_ARK_0;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			// CAM_CRASH_1 is the only CRASH row allocated. It is the last row this method adds.
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.CAM_CRASH_1))
			{
				o.ID = E_TUTORIAL.CAM_CRASH_1;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}

		}
	}
}
