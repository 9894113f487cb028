using ZalriLor.Interfaces;

namespace ZalriLor.Models
{
    /// <summary>
    /// No explicit values, so members number 0 to 3 in declaration order.
    /// </summary>
    public enum VariableArrayType
    {
        Physical,   //V[0-511]   temp vars
        Temp,       //TMP[0-63]  persisted intermidiate values
        CAN,        //CAN[0-511] CAN TX message data
        Params,     //PAR[0-131] Output parameters     
    }
}
