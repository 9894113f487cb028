namespace ZalriLor.Models
{
    /// <summary>
    /// Members number from 0 in declaration order, so each OpN matches its value. The first six
    /// mirror OperandEnum's order.
    /// </summary>
    public enum PhyVarType
    {
        Zero,    //Op0       single constant value
        Input,   //Op1       assign hardware module inputs
        Output,  //Op2       assign hardware module outputs
        CAN_IN,  //Op3       assign CAN Inputs
        CAN_OUT, //Op4        assign CAN Outputs
        CONFIG,  //Op5      assign configuration variables
        Limit,   //Op6       1: used for rate-of-change limit
        Thres,   //Op7       2: used for lag
        Hyst,    //Op8       3: Used for lead
        P_Term,  //Op9       4: 
        I_Term,  //Op10      5:
        D_Term,  //Op11      6:
        OnDly,   //Op12      7: 
        OffDly,  //Op13      8:
    }
}
