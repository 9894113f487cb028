/*
 * Holds one physical variable's index, descriptions, type, notes and connector, and reports its
 * array type as Physical for IVariable lookups.
 */
using System;
using System.Windows;
using ZalriLor.Interfaces;

namespace ZalriLor.Models
{
    public class PhysicalVariable : IVariable
    {
        public int Index { get; set; }
        public string Description { get; set; }
        public string InternalDescription { get; set; }
        public PhyVarType Type { get; set; }
        public string Notes { get; set; }
        public ConnectorInfo Connector { get; set; }
        public VariableArrayType VariableType
        {
            get
            {
                // Every instance returns this fixed value and there is no setter, so the array
                // type cannot change.
                return VariableArrayType.Physical;
            }
        }


        public PhysicalVariable()
        {

        }
        /// <summary>
        /// Throws if PhyVar is null, since its members are read directly.
        /// </summary>
        public PhysicalVariable(PhysicalVariable PhyVar)
        {
            this.Index = PhyVar.Index;
            this.Description = PhyVar.Description;
            this.InternalDescription = PhyVar.InternalDescription;
            this.Type = PhyVar.Type;
            this.Notes = PhyVar.Notes;
            // A new ConnectorInfo is built from the source's, so the copy holds its own object.
            this.Connector = new ConnectorInfo(PhyVar.Connector);
        }
    }
}
