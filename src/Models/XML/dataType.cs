/*
 * Holds a single type string and has a parameterless constructor.
 */
using System.Xml.Serialization;

namespace ZalriLor.Models.XML
{
    public class dataType
    {
        public string type { get; set; }

        public dataType()
        {

        }
    }
}
