using ZalriLor.Models;
using System.ComponentModel;

namespace ZalriLor.Interfaces
{
    public interface IVariable
    {
        int Index { get; set; } //index within physical location array
        string Description { get; set; } //user friendly description
        string InternalDescription { get; set; } //more geeky internal description
        string Notes { get; set; }
        /// <summary>
        /// Read-only here, so an implementer fixes which array it belongs to.
        /// </summary>
        VariableArrayType VariableType { get; }
    }
}
