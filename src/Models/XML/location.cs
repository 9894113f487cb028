/*
 * Holds one addressed entry of an XML memory map: a labelled address range with a type, an
 * optional byte value, an access mode, a constraint and a comment. Two entries can be compared
 * property by property.
 */
using System;
namespace ZalriLor.Models.XML
{
    public class location : IEquatable<location>
    {
        public string label { get; set; }
        public dataType dataType { get; set; }
        public uint startAddress { get; set; }
        public uint endAddress { get; set; }
        public byte? value { get; set; }
        public string access { get; set; }
        public constraint constraint { get; set; }

        public string comment { get; set; }
        /// <summary>
        /// Copies each of the eight properties from the given entry.
        /// </summary>
        public location(location Location)
        {
            this.label = Location.label;
            this.dataType = Location.dataType;
            this.startAddress = Location.startAddress;
            this.endAddress = Location.endAddress;
            this.value = Location.value;
            this.access = Location.access;
            this.constraint = Location.constraint;
            this.comment = Location.comment;
        }
        /// <summary>
        /// Defaults are a Byte type, a Null constraint, ReadWrite access, an empty comment and no
        /// value.
        /// </summary>
        public location()
        {
            this.dataType = new XML.dataType() { type = "Byte" };
            this.constraint = new constraint() { type = "Null" };
            this.access = "ReadWrite";    
            comment = "";
            this.value = null;
        }
        public bool Equals(location other)
        {
            if (this.label != other.label) return false;
            if (this.dataType != other.dataType) return false;
            if (this.startAddress != other.startAddress) return false;
            if (this.endAddress != other.endAddress) return false;
            // Lifting to int? makes two unset values equal, and an unset value unequal to any set
            // one, including 0.
            if ((int?)this.value != (int?)other.value) return false;
            if (this.access != other.access) return false;
            if (this.constraint != other.constraint) return false;
            if (this.comment != other.comment) return false;
            return true;
        }
    }
}
