/*
 * Builds the shared operator table in Global.Operators and converts between an operator with its
 * shift amount and the B index. LoadAllOperators must run before the other methods, since each of
 * them looks entries up in Global.Operators. The five shift and rotate entries all carry Type BUF,
 * so GetOperator tells them apart by B index range. The two Update methods turn a shift amount
 * into a B index and back. For example, R_SHIFT by 3 gives B index 13, which GetOperator maps back
 * to R_SHIFT.
 */
using ZalriLor.Models.Dal;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZalriLor.Models
{
	/// <summary>
	/// Every lookup here searches Global.Operators by DescriptiveKey or Type, so those keys must
	/// stay unique in the table.
	/// </summary>
	public static class OperatorHelper
	{
		/// <summary>
		/// Each call replaces Global.Operators with a new collection of new Operator objects.
		/// UniqueID runs from 0 to 30 and matches each entry's position in the list.
		/// </summary>
		public static void LoadAllOperators()
		{
			// Order matters for Type lookups: BUF is the first entry with Type BUF, so
			// GetOperator's Type search would reach it before the four shift and rotate entries
			// that share that Type.
			Global.Operators = new ObservableCollection<Operator>
			{
				new Operator
				{
					// BUF copies A to C with no B operand. It is the fallback whenever a BUF-type
					// B index lies outside 1 to 64.
					DescriptiveKey = "BUF",
					Type = OperatorType.BUF,
					VerboseDescription = "BUF (A) -> (C)",
					UsingB = false,
					SettingConst = false,
					UsingBVarAndIndex = false,
					UsingBValue = false,
					UniqueID = 0
				},
				new Operator
				{
					DescriptiveKey = "R_SHIFT",
					Type = OperatorType.BUF,
					VerboseDescription = "(A) >> (B) -> (C)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = false,
					UsingBValue = true,
					UniqueID = 1
				},
				new Operator
				{
					DescriptiveKey = "L_SHIFT",
					Type = OperatorType.BUF,
					VerboseDescription = "(A) << (B) -> (C)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = false,
					UsingBValue = true,
					UniqueID = 2
				},
				new Operator
				{
					DescriptiveKey = "R_ROTATE",
					Type = OperatorType.BUF,
					VerboseDescription = "ROT RGHT (A) BY (B) -> (C)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = false,
					UsingBValue = true,
					UniqueID = 3
				},
				new Operator
				{
					DescriptiveKey = "L_ROTATE",
					Type = OperatorType.BUF,
					VerboseDescription = "ROT LEFT (A) BY (B) -> (C)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = false,
					UsingBValue = true,
					UniqueID = 4
				},
				new Operator
				{
					DescriptiveKey = "AND",
					Type = OperatorType.AND,
					VerboseDescription = "(A) AND (B) -> (C)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 5
				},
				new Operator
				{
					DescriptiveKey = "OR",
					Type = OperatorType.OR,
					VerboseDescription = "(A) OR (B) -> (C)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 6
				},
				new Operator
				{
					DescriptiveKey = "XOR",
					Type = OperatorType.XOR,
					VerboseDescription = "(A) XOR (B) -> (C)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 7
				},
				new Operator
				{
					DescriptiveKey = "NOT",
					Type = OperatorType.NOT,
					VerboseDescription = "NOT (A) -> (C)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = false,
					UsingBValue = false,
					UniqueID = 8
				},
				new Operator
				{
					DescriptiveKey = "NAND",
					Type = OperatorType.NAND,
					VerboseDescription = "(A) NAND (B) -> (C)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 9
				},
				new Operator
				{
					DescriptiveKey = "NOR",
					Type = OperatorType.NOR,
					VerboseDescription = "(A) NOR (B) -> (C)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 10
				},
				new Operator
				{
					DescriptiveKey = "XNOR",
					Type = OperatorType.XNOR,
					VerboseDescription = "(A) XNOR (B) -> (C)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 11
				},
				new Operator
				{
					DescriptiveKey = "EQ",
					Type = OperatorType.EQ,
					VerboseDescription = "IF(A) = (B), then (C) = TRUE(1)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 12
				},
				new Operator
				{
					DescriptiveKey = "LT",
					Type = OperatorType.LT,
					VerboseDescription = "IF(A) < (B), then (C) = TRUE(1)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 13
				},
				new Operator
				{
					DescriptiveKey = "GT",
					Type = OperatorType.GT,
					VerboseDescription = "IF(A) > (B), then (C) = TRUE(1)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 14
				},
				new Operator
				{
					DescriptiveKey = "NEQ",
					Type = OperatorType.NEQ,
					VerboseDescription = "IF(A) != (B), then (C) = TRUE(1)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 15
				},
				new Operator
				{
					DescriptiveKey = "LTEQ",
					Type = OperatorType.LTEQ,
					VerboseDescription = "IF(A) <= (B), then (C) = TRUE(1)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 16
				},
				new Operator
				{
					DescriptiveKey = "GTEQ",
					Type = OperatorType.GTEQ,
					VerboseDescription = "IF(A) >= (B), then (C) = TRUE(1)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 17
				},
				new Operator
				{
					DescriptiveKey = "U_ADD",
					Type = OperatorType.U_ADD,
					VerboseDescription = "u(A) + u(B) -> (C)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 18
				},
				new Operator
				{
					DescriptiveKey = "U_SUB",
					Type = OperatorType.U_SUB,
					VerboseDescription = "u(A) - u(B) -> (C)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 19
				},
				new Operator
				{
					DescriptiveKey = "U_MUL",
					Type = OperatorType.U_MUL,
					VerboseDescription = "u(A) * u(B) -> (C)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 20
				},
				new Operator
				{
					DescriptiveKey = "U_DIV",
					Type = OperatorType.U_DIV,
					VerboseDescription = "u(A) / u(B) -> (C)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 21
				},
				new Operator
				{
					DescriptiveKey = "S_ADD",
					Type = OperatorType.S_ADD,
					VerboseDescription = "s(A) + s(B) -> (C)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 22
				},
				new Operator
				{
					DescriptiveKey = "S_SUB",
					Type = OperatorType.S_SUB,
					VerboseDescription = "s(A) - s(B) -> (C)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 23
				},
				new Operator
				{
					DescriptiveKey = "S_MUL",
					Type = OperatorType.S_MUL,
					VerboseDescription = "s(A) * s(B) -> (C)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 24
				},
				new Operator
				{
					DescriptiveKey = "S_DIV",
					Type = OperatorType.S_DIV,
					VerboseDescription = "s(A) / s(B) -> (C)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 25
				},
				new Operator
				{
					DescriptiveKey = "IF_SET_",
					Type = OperatorType.IF_SET_,
					VerboseDescription = "IF(A)=TRUE, then (B) -> (C)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 26
				},
				new Operator
				{
					DescriptiveKey = "IF_INC_",
					Type = OperatorType.IF_INC_,
					VerboseDescription = "IF(A)=TRUE, then (C) + 1",
					UsingB = false,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 27
				},
				new Operator
				{
					DescriptiveKey = "IF_DEC_",
					Type = OperatorType.IF_DEC_,
					VerboseDescription = "IF(A)=TRUE, then (C) - 1",
					UsingB = false,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 28
				},
				new Operator
				{
					DescriptiveKey = "IF_OR_",
					Type = OperatorType.IF_OR_,
					VerboseDescription = "IF(A)=TRUE, then [(B) OR (C)] -> (C)",
					UsingB = true,
					SettingConst = false,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 29
				},
				new Operator
				{
					DescriptiveKey = "SETV",
					Type = OperatorType.SETV,
					VerboseDescription = "SET VARIABLE",
					UsingB = false,
					SettingConst = true,
					UsingBVarAndIndex = true,
					UsingBValue = false,
					UniqueID = 30
				}
			};
		}

		/// <summary>
		/// Returns the table entry for a stored operator type and B index. A null result is
		/// possible if no entry matches, because FirstOrDefault is used.
		/// </summary>
		public static Operator GetOperator (OperatorType Type, int BIndex)
		{
			// Type alone cannot tell BUF from the shift and rotate entries, so the B index range
			// picks the entry instead.
			if (Type == OperatorType.BUF)
			{
				// B index 1 to 16 means a right shift. For example, 13 comes from R_SHIFT with
				// shift 3.
				if (BIndex > 0 && BIndex <= 16)
				{
					// This and the other DescriptiveKey lookups must use the same key strings as
					// LoadAllOperators.
					return Global.Operators.FirstOrDefault (p => p.DescriptiveKey == "R_SHIFT");
				}
				else if (BIndex > 16 && BIndex <= 32)
				{
					// B index 17 to 32 means a left shift. For example, 19 comes from L_SHIFT with
					// shift 3.
					return Global.Operators.FirstOrDefault (p => p.DescriptiveKey == "L_SHIFT");
				}
				else if (BIndex > 32 && BIndex <= 48)
				{
					// B index 33 to 48 means a right rotate. For example, 43 comes from R_ROTATE
					// with shift 5.
					return Global.Operators.FirstOrDefault (p => p.DescriptiveKey == "R_ROTATE");
				}
				else if (BIndex > 48 && BIndex <= 64)
				{
					// B index 49 to 64 means a left rotate. For example, 53 comes from L_ROTATE
					// with shift 5.
					return Global.Operators.FirstOrDefault (p => p.DescriptiveKey == "L_ROTATE");
				}
				else
				{
					// Reached for B index 0, negative values or anything above 64.
					return Global.Operators.FirstOrDefault (p => p.DescriptiveKey == "BUF");
				}
			}
			else
			{
				// For non-BUF types, each Type other than BUF appears only once in the table, so
				// the first match is the only match.
				return Global.Operators.FirstOrDefault (p => p.Type == Type);
			}
		}

		/// <summary>
		/// Encodes ShiftValue into BIndex around a base of 16 for shifts or 48 for rotates. Right
		/// moves go below the base and left moves above it, which puts each result in the range
		/// GetOperator reads back. If Op matches none of the five entries, BIndex keeps its
		/// incoming value.
		/// </summary>
		public static void UpdateBIndexFromShiftValue (Operator Op, int ShiftValue, ref int BIndex)
		{
			// Op is compared with the table entry using ==, so the Operator passed in should be
			// the one taken from Global.Operators.
			if (Op == Global.Operators.FirstOrDefault (p => p.DescriptiveKey == "R_SHIFT"))
			{
				// R_SHIFT by 3 gives 16 - 3 = 13.
				BIndex = 16 - ShiftValue;
			}
			else if (Op == Global.Operators.FirstOrDefault (p => p.DescriptiveKey == "L_SHIFT"))
			{
				// L_SHIFT by 3 gives 16 + 3 = 19.
				BIndex = 16 + ShiftValue;
			}
			else if (Op == Global.Operators.FirstOrDefault (p => p.DescriptiveKey == "R_ROTATE"))
			{
				// R_ROTATE by 5 gives 48 - 5 = 43.
				BIndex = 48 - ShiftValue;
			}
			else if (Op == Global.Operators.FirstOrDefault (p => p.DescriptiveKey == "L_ROTATE"))
			{
				// L_ROTATE by 5 gives 48 + 5 = 53.
				BIndex = 48 + ShiftValue;
			}
			else if (Op == Global.Operators.FirstOrDefault (p => p.DescriptiveKey == "BUF"))
			{
				// Plain BUF uses B index 0, which GetOperator maps back to BUF.
				BIndex = 0;
			}

		}

		/// <summary>
		/// Performs the inverse of UpdateBIndexFromShiftValue, using the same bases of 16 and 48.
		/// If Op matches none of the five entries, ShiftValue keeps its incoming value.
		/// </summary>
		public static void UpdateShiftValueFromBIndex (Operator Op, ref int ShiftValue, int BIndex)
		{
			// Uses the same == comparison against the table entries as UpdateBIndexFromShiftValue.
			if (Op == Global.Operators.FirstOrDefault (p => p.DescriptiveKey == "R_SHIFT"))
			{
				// B index 13 with R_SHIFT gives 16 - 13 = 3.
				ShiftValue = 16 - BIndex;
			}
			else if (Op == Global.Operators.FirstOrDefault (p => p.DescriptiveKey == "L_SHIFT"))
			{
				// B index 19 with L_SHIFT gives 19 - 16 = 3.
				ShiftValue = BIndex - 16;
			}
			else if (Op == Global.Operators.FirstOrDefault (p => p.DescriptiveKey == "R_ROTATE"))
			{
				// B index 43 with R_ROTATE gives 48 - 43 = 5.
				ShiftValue = 48 - BIndex;
			}
			else if (Op == Global.Operators.FirstOrDefault (p => p.DescriptiveKey == "L_ROTATE"))
			{
				// B index 53 with L_ROTATE gives 53 - 48 = 5.
				ShiftValue = BIndex - 48;
			}
			else if (Op == Global.Operators.FirstOrDefault (p => p.DescriptiveKey == "BUF"))
			{
				// BUF has no shift amount, so the value is reset to 0 whatever BIndex holds.
				ShiftValue = 0;
			}

		}

	}
}
