/*
 * Describes an operand by its user name, its description, its OperandEnum kind, and a slot in a
 * variable array given by array type and index.
 */
using ZalriLor.Models;

namespace ZalriLor.Interfaces
{
    internal interface IOperand
    {
        string UserAssignedName { get; set; }
        string VerboseDescription { get; set; }
        OperandEnum OperandType { get; set; }
        VariableArrayType VarArrayType { get; set; }
        int VarArrayIndex { get; set; }
    }

    public enum OperandEnum
    {
        ZERO,     //0
        INPUT,    //1
        OUTPUT,   //2
        CAN_IN,   //3
        CAN_OUT,  //4
        CNFG      //5
    }
}
