/*
 * Fills four lookup tables (boss skills, cells, groups and tutorials) with one row per key, all
 * from values fixed in code, so it reads no file and takes no input. Each row follows the same
 * three steps: Alloc reserves a row in the table's LIST under an enum key, the row's ID is set to
 * that same key, and its Desc text is set for KOR, ENG and CHN. Loading sets a shared static flag
 * first, then allocates 125 rows in a fixed order: 11 boss skills, 76 cells, 5 groups and 33
 * tutorials.
 */
namespace Raldevex
{
	public partial class TableData
	{
		/// <summary>
		/// Runs straight through with no branches or loops. Each of the 125 blocks is independent,
		/// so adding, removing or reordering a block changes only that row and the position it is
		/// allocated in. The method returns nothing; its results are the rows left in the four
		/// static LIST tables and the flag below.
		/// </summary>
		public static void Load_ClientObject()
		{
			// The flag is set before the first Alloc, not after the last one. It therefore reads
			// true for the whole time the rows are being added, and it stays true if an Alloc or
			// an assignment throws partway through.
			m_isLoad_ClientObject = true;

			// Alloc takes the row's key, and its result must be IDisposable because it is used in
			// a using statement. The closing brace calls Dispose only after the ID and all three
			// Desc fields have been assigned, so whatever Dispose does runs on a fully filled row.
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.NONE))
			{
				// ID repeats the key that was passed to Alloc. The two must be edited together; if
				// they differ, the row is filed under one key but reports another.
				o.ID = E_BOSS_SKILL.NONE;
				// Every row in all four tables sets the same three language fields, KOR, ENG and
				// CHN, in that order. A new language needs a matching line in each of the 125
				// blocks.
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			// Boss skill rows go in enum-name order as listed, starting from NONE. NONE gets its
			// own row like every other key, so looking up NONE finds a row.
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.BUBBLE))
			{
				o.ID = E_BOSS_SKILL.BUBBLE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.FIRE))
			{
				o.ID = E_BOSS_SKILL.FIRE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.FOG))
			{
				// FOG, FIRE, ICE, JAM, STONE and THORN appear again as E_CELL and E_TUTORIAL
				// members. Those are different enums feeding different LIST tables, so the shared
				// names do not clash.
				o.ID = E_BOSS_SKILL.FOG;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.ICE))
			{
				o.ID = E_BOSS_SKILL.ICE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.JAM))
			{
				o.ID = E_BOSS_SKILL.JAM;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.SKULL))
			{
				o.ID = E_BOSS_SKILL.SKULL;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.STONE))
			{
				o.ID = E_BOSS_SKILL.STONE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.THORN))
			{
				o.ID = E_BOSS_SKILL.THORN;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.WOOD1))
			{
				// Boss skills spell the wood keys WOOD1 and WOOD2, while E_CELL uses WOOD and
				// WOOD_2. A block copied from one table to another must be given the target enum's
				// exact name.
				o.ID = E_BOSS_SKILL.WOOD1;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_BOSS_SKILL o = T_BOSS_SKILL.LIST.Alloc(E_BOSS_SKILL.WOOD2))
			{
				// This is the eleventh and last boss skill row: NONE, then BUBBLE, FIRE, FOG, ICE,
				// JAM, SKULL, STONE, THORN, WOOD1 and WOOD2.
				o.ID = E_BOSS_SKILL.WOOD2;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}

			// Cell rows start with MAX_COUNT, followed by DELETED through WOOD_2 in ascending
			// order, 76 rows in all. Adding a cell member means adding a matching block here.
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.MAX_COUNT))
			{
				// MAX_COUNT is allocated as an ordinary row, so T_CELL.LIST holds an entry keyed
				// by it, just like the playable cells that follow.
				o.ID = E_CELL.MAX_COUNT;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.DELETED))
			{
				o.ID = E_CELL.DELETED;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.EMPTY))
			{
				o.ID = E_CELL.EMPTY;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.RED_ANIMAL))
			{
				// From here, each colour has seven rows in a fixed sequence: ANIMAL, BEE, COIN,
				// EMPTY, MINUS, PLUS, then the colour's INK row. The seven colours (red, yellow,
				// blue, brown, green, purple, pink) give 7 × 7 = 49 rows, which with MAX_COUNT,
				// DELETED and EMPTY before them makes rows 4 through 52.
				o.ID = E_CELL.RED_ANIMAL;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.RED_BEE))
			{
				o.ID = E_CELL.RED_BEE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.RED_COIN))
			{
				o.ID = E_CELL.RED_COIN;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.RED_EMPTY))
			{
				o.ID = E_CELL.RED_EMPTY;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.RED_MINUS))
			{
				o.ID = E_CELL.RED_MINUS;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.RED_PLUS))
			{
				o.ID = E_CELL.RED_PLUS;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.INK_RED))
			{
				// The ink key puts the colour last (INK_RED), unlike the other six red keys, which
				// put it first (RED_PLUS). This ordering of the name parts repeats for every
				// colour.
				o.ID = E_CELL.INK_RED;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.YELLOW_ANIMAL))
			{
				// Yellow starts the second set of seven, at rows 11 to 17, and uses the same
				// suffix order as red.
				o.ID = E_CELL.YELLOW_ANIMAL;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.YELLOW_BEE))
			{
				o.ID = E_CELL.YELLOW_BEE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.YELLOW_COIN))
			{
				o.ID = E_CELL.YELLOW_COIN;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.YELLOW_EMPTY))
			{
				o.ID = E_CELL.YELLOW_EMPTY;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.YELLOW_MINUS))
			{
				o.ID = E_CELL.YELLOW_MINUS;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.YELLOW_PLUS))
			{
				o.ID = E_CELL.YELLOW_PLUS;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.INK_YELLOW))
			{
				o.ID = E_CELL.INK_YELLOW;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.BLUE_ANIMAL))
			{
				// Blue covers rows 18 to 24, brown follows at 25 to 31 and green at 32 to 38, each
				// in the same seven-suffix order.
				o.ID = E_CELL.BLUE_ANIMAL;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.BLUE_BEE))
			{
				o.ID = E_CELL.BLUE_BEE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.BLUE_COIN))
			{
				o.ID = E_CELL.BLUE_COIN;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.BLUE_EMPTY))
			{
				o.ID = E_CELL.BLUE_EMPTY;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.BLUE_MINUS))
			{
				o.ID = E_CELL.BLUE_MINUS;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.BLUE_PLUS))
			{
				o.ID = E_CELL.BLUE_PLUS;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.INK_BLUE))
			{
				o.ID = E_CELL.INK_BLUE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.BROWN_ANIMAL))
			{
				o.ID = E_CELL.BROWN_ANIMAL;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.BROWN_BEE))
			{
				o.ID = E_CELL.BROWN_BEE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.BROWN_COIN))
			{
				o.ID = E_CELL.BROWN_COIN;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.BROWN_EMPTY))
			{
				o.ID = E_CELL.BROWN_EMPTY;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.BROWN_MINUS))
			{
				o.ID = E_CELL.BROWN_MINUS;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.BROWN_PLUS))
			{
				o.ID = E_CELL.BROWN_PLUS;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.INK_BROWN))
			{
				o.ID = E_CELL.INK_BROWN;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.GREEN_ANIMAL))
			{
				o.ID = E_CELL.GREEN_ANIMAL;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.GREEN_BEE))
			{
				o.ID = E_CELL.GREEN_BEE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.GREEN_COIN))
			{
				o.ID = E_CELL.GREEN_COIN;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.GREEN_EMPTY))
			{
				o.ID = E_CELL.GREEN_EMPTY;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.GREEN_MINUS))
			{
				o.ID = E_CELL.GREEN_MINUS;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.GREEN_PLUS))
			{
				o.ID = E_CELL.GREEN_PLUS;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.INK_GREEN))
			{
				o.ID = E_CELL.INK_GREEN;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PURPLE_ANIMAL))
			{
				// Purple covers rows 39 to 45, and pink follows at 46 to 52.
				o.ID = E_CELL.PURPLE_ANIMAL;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PURPLE_BEE))
			{
				o.ID = E_CELL.PURPLE_BEE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PURPLE_COIN))
			{
				o.ID = E_CELL.PURPLE_COIN;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PURPLE_EMPTY))
			{
				o.ID = E_CELL.PURPLE_EMPTY;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PURPLE_MINUS))
			{
				o.ID = E_CELL.PURPLE_MINUS;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PURPLE_PLUS))
			{
				o.ID = E_CELL.PURPLE_PLUS;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.INK_PURPLE))
			{
				o.ID = E_CELL.INK_PURPLE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PINK_ANIMAL))
			{
				o.ID = E_CELL.PINK_ANIMAL;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PINK_BEE))
			{
				o.ID = E_CELL.PINK_BEE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PINK_COIN))
			{
				o.ID = E_CELL.PINK_COIN;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PINK_EMPTY))
			{
				o.ID = E_CELL.PINK_EMPTY;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PINK_MINUS))
			{
				o.ID = E_CELL.PINK_MINUS;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.PINK_PLUS))
			{
				o.ID = E_CELL.PINK_PLUS;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.INK_PINK))
			{
				o.ID = E_CELL.INK_PINK;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.RAINBOW))
			{
				// RAINBOW is row 53 and has no colour prefix. It ends the colour-grouped part of
				// the cell table.
				o.ID = E_CELL.RAINBOW;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.ARROW_DOWN))
			{
				// The seven arrow keys fill rows 54 to 60: DOWN, LEFT, LEFT_DOWN, LEFT_UP, RIGHT,
				// RIGHT_DOWN and RIGHT_UP.
				o.ID = E_CELL.ARROW_DOWN;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.ARROW_LEFT))
			{
				o.ID = E_CELL.ARROW_LEFT;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.ARROW_LEFT_DOWN))
			{
				o.ID = E_CELL.ARROW_LEFT_DOWN;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.ARROW_LEFT_UP))
			{
				o.ID = E_CELL.ARROW_LEFT_UP;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.ARROW_RIGHT))
			{
				o.ID = E_CELL.ARROW_RIGHT;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.ARROW_RIGHT_DOWN))
			{
				o.ID = E_CELL.ARROW_RIGHT_DOWN;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.ARROW_RIGHT_UP))
			{
				o.ID = E_CELL.ARROW_RIGHT_UP;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.BOMB))
			{
				// The single-name cells from BOMB to WOOD_2 are the last 16 rows, 61 to 76.
				o.ID = E_CELL.BOMB;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.BURN))
			{
				o.ID = E_CELL.BURN;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.COIN))
			{
				// E_CELL.COIN is a separate key from the seven colour-prefixed COIN keys above, so
				// it gets its own row.
				o.ID = E_CELL.COIN;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.FIRE))
			{
				o.ID = E_CELL.FIRE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.FOG))
			{
				o.ID = E_CELL.FOG;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.ICE_1))
			{
				// The cell table's ice key is ICE_1, while E_BOSS_SKILL and E_TUTORIAL use ICE.
				// STONE_2 and WOOD_2 below follow the same numbered-suffix spelling.
				o.ID = E_CELL.ICE_1;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.JAM))
			{
				o.ID = E_CELL.JAM;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.LIGHTNING))
			{
				o.ID = E_CELL.LIGHTNING;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.SKELETON))
			{
				o.ID = E_CELL.SKELETON;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.STAR))
			{
				o.ID = E_CELL.STAR;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.STEEL))
			{
				o.ID = E_CELL.STEEL;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.STONE))
			{
				o.ID = E_CELL.STONE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.STONE_2))
			{
				// STONE and STONE_2 are separate keys, each with its own row, and the same holds
				// for WOOD and WOOD_2.
				o.ID = E_CELL.STONE_2;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.THORN))
			{
				o.ID = E_CELL.THORN;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.WOOD))
			{
				o.ID = E_CELL.WOOD;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_CELL o = T_CELL.LIST.Alloc(E_CELL.WOOD_2))
			{
				// WOOD_2 is the 76th and last cell row. The next block moves on to T_GROUP.LIST.
				o.ID = E_CELL.WOOD_2;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}

			// Group rows are every E_GROUP member in order, ALL_CLEAR to SCORE.
			using (T_GROUP o = T_GROUP.LIST.Alloc(E_GROUP.ALL_CLEAR))
			{
				// The group table holds five rows: ALL_CLEAR, COLLECT, DROP, RESCUE and SCORE. It
				// uses the same Alloc, ID and Desc shape as the other tables.
				o.ID = E_GROUP.ALL_CLEAR;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_GROUP o = T_GROUP.LIST.Alloc(E_GROUP.COLLECT))
			{
				o.ID = E_GROUP.COLLECT;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_GROUP o = T_GROUP.LIST.Alloc(E_GROUP.DROP))
			{
				o.ID = E_GROUP.DROP;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_GROUP o = T_GROUP.LIST.Alloc(E_GROUP.RESCUE))
			{
				o.ID = E_GROUP.RESCUE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_GROUP o = T_GROUP.LIST.Alloc(E_GROUP.SCORE))
			{
				// SCORE is the fifth and last group row. After it, rows go into T_TUTORIAL.LIST.
				o.ID = E_GROUP.SCORE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}

			// Tutorial rows are every E_TUTORIAL member in order, NONE to WOOD2.
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.NONE))
			{
				// The tutorial table, like the boss skill table, starts with a NONE row, so NONE
				// is a key in T_TUTORIAL.LIST.
				o.ID = E_TUTORIAL.NONE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.BOSS))
			{
				o.ID = E_TUTORIAL.BOSS;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.SHOOTING))
			{
				o.ID = E_TUTORIAL.SHOOTING;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.ITEM_BOMB))
			{
				// Eight ITEM_ rows run from ITEM_BOMB to ITEM_008 and fill tutorial rows 4 to 11,
				// after NONE, BOSS and SHOOTING.
				o.ID = E_TUTORIAL.ITEM_BOMB;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.ITEM_GUIDE))
			{
				o.ID = E_TUTORIAL.ITEM_GUIDE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.ITEM_RAINBOW))
			{
				o.ID = E_TUTORIAL.ITEM_RAINBOW;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.ITEM_SHIELD))
			{
				o.ID = E_TUTORIAL.ITEM_SHIELD;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.ITEM_TELESCOPE))
			{
				o.ID = E_TUTORIAL.ITEM_TELESCOPE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.ITEM_006))
			{
				// ITEM_006, ITEM_007 and ITEM_008 are used exactly as the enum spells them. Their
				// rows follow the same three-step pattern as the named items.
				o.ID = E_TUTORIAL.ITEM_006;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.ITEM_007))
			{
				o.ID = E_TUTORIAL.ITEM_007;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.ITEM_008))
			{
				o.ID = E_TUTORIAL.ITEM_008;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.SKILL_FOG))
			{
				// Four SKILL_ rows follow, rows 12 to 15: SKILL_FOG, then the numbered SKILL_002,
				// SKILL_003 and SKILL_004.
				o.ID = E_TUTORIAL.SKILL_FOG;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.SKILL_002))
			{
				o.ID = E_TUTORIAL.SKILL_002;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.SKILL_003))
			{
				o.ID = E_TUTORIAL.SKILL_003;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.SKILL_004))
			{
				o.ID = E_TUTORIAL.SKILL_004;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.ANIMAL))
			{
				// The remaining 18 rows, from ANIMAL to WOOD2, have one-part names and fill
				// tutorial rows 16 to 33.
				o.ID = E_TUTORIAL.ANIMAL;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.ARROW))
			{
				o.ID = E_TUTORIAL.ARROW;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.COIN))
			{
				o.ID = E_TUTORIAL.COIN;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.EMPTY))
			{
				o.ID = E_TUTORIAL.EMPTY;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.FIRE))
			{
				o.ID = E_TUTORIAL.FIRE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.ICE))
			{
				o.ID = E_TUTORIAL.ICE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.INK))
			{
				o.ID = E_TUTORIAL.INK;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.JAM))
			{
				o.ID = E_TUTORIAL.JAM;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.LIGHTNING))
			{
				o.ID = E_TUTORIAL.LIGHTNING;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.PLUS))
			{
				// PLUS is listed before MINUS here, while every colour set in the cell table lists
				// MINUS before PLUS. Each table follows its own listed order.
				o.ID = E_TUTORIAL.PLUS;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.MINUS))
			{
				o.ID = E_TUTORIAL.MINUS;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.SKULL))
			{
				o.ID = E_TUTORIAL.SKULL;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.STAR))
			{
				o.ID = E_TUTORIAL.STAR;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.STONE))
			{
				o.ID = E_TUTORIAL.STONE;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.STEEL))
			{
				o.ID = E_TUTORIAL.STEEL;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.THORN))
			{
				o.ID = E_TUTORIAL.THORN;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.WOOD1))
			{
				o.ID = E_TUTORIAL.WOOD1;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}
			using (T_TUTORIAL o = T_TUTORIAL.LIST.Alloc(E_TUTORIAL.WOOD2))
			{
				// WOOD2 is the 33rd and last tutorial row. That brings the total to 11 + 76 + 5 +
				// 33 = 125 rows across the four tables.
				o.ID = E_TUTORIAL.WOOD2;
				o.Desc.KOR = @"";
				o.Desc.ENG = @"";
				o.Desc.CHN = @"";
			}

		}
	}
}
