/*
 * Defines the packed 32-bit form of a logic line and the set of operators it may carry. The union
 * lets the same four bytes be read either as one uint or as a command byte plus three operand
 * index bytes. The Description texts on OperatorType name operands A and B as inputs and C as the
 * result, in the form EnumDescriptionConverter reads.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

using ZalriLor.Interfaces;

namespace ZalriLor.Models
{
    /// <summary>
    /// All fields overlap at fixed offsets with no padding. On a little-endian machine, value
    /// 0x0C0B0A01 gives CmdByte 0x01, IndexAByte 0x0A, IndexBByte 0x0B and IndexCByte 0x0C.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    public struct LogicLineByteUnion
    {
        [FieldOffset(0)]
        public uint value;
        [FieldOffset(0)]
        public byte CmdByte;

        [FieldOffset(1)]
        public byte IndexAByte;

        [FieldOffset(2)]
        public byte IndexBByte;

        [FieldOffset(3)]
        public byte IndexCByte;
    }

    public enum OperatorType
    {
        /// <summary>
        /// Five names share 0, so a stored 0 cannot say which of them was chosen.
        /// </summary>
        [Description("BUF (A) -> (C)")]
        BUF = 0,
        [Description("(A)>>(B) -> (C)")]
        R_SHIFT = 0,
        [Description("(A)<<(B) -> (C)")]
        L_SHIFT = 0,
        [Description("ROT RGHT (A) BY (B) -> (C)")]
        R_ROTATE = 0,
        [Description("ROT LEFT (A) BY (B) -> (C)")]
        L_ROTATE = 0,

        [Description("(A) AND (B) -> (C)")]
        AND = 1,
        [Description("(A) OR (B) -> (C)")]
        OR = 2,
        [Description("(A) XOR (B) -> (C)")]
        XOR = 3,
        [Description("NOT (A) -> (C)")]
        NOT = 4,
        [Description("(A) NAND (B) -> (C)")]
        NAND = 5,
        [Description("(A) NOR (B) -> (C)")]
        NOR = 6,
        [Description("(A) XNOR (B) -> (C)")]
        XNOR = 7,
        /// <summary>
        /// Values 11 and 15 are not assigned to any operator.
        /// </summary>
        [Description("IF(A) = (B), then (C) = TRUE(1)")]
        EQ = 8,
        [Description("IF(A) < (B), then (C) = TRUE(1)")]
        LT = 9,
        [Description("IF(A) > (B), then (C) = TRUE(1)")]
        GT = 10,
        [Description("IF(A) != (B), then (C) = TRUE(1)")]
        NEQ = 12,
        [Description("IF(A) <= (B), then (C) = TRUE(1)")]
        LTEQ = 13,
        [Description("IF(A) >= (B), then (C) = TRUE(1)")]
        GTEQ = 14,
        [Description("u(A) + u(B) -> (C)")]
        U_ADD = 16,
        [Description("u(A) - u(B) -> (C)")]
        U_SUB = 17,
        [Description("u(A) * u(B) -> (C)")]
        U_MUL = 18,
        [Description("u(A) / u(B) -> (C)")]
        U_DIV = 19,
        [Description("s(A) + s(B) -> (C)")]
        S_ADD = 20,
        [Description("s(A) - s(B) -> (C)")]
        S_SUB = 21,
        [Description("s(A) * s(B) -> (C)")]
        S_MUL = 22,
        [Description("s(A) / s(B) -> (C)")]
        S_DIV = 23,
        [Description("IF(A)=TRUE, then (B) -> (C)")]
        IF_SET_ = 24,
        [Description("IF(A)=TRUE, then (C) + 1")]
        IF_INC_ = 25,
        [Description("IF(A)=TRUE, then (C) - 1")]
        IF_DEC_ = 26,
        [Description("IF(A)=TRUE, then (C = B || C)")]
        IF_OR_ = 27,
        [Description("Set Variable")]
        SETV = 28,
    }
}
