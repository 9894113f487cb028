/*
 * Defines two variable kinds with the same shape, each reporting a fixed array type, and a list of
 * them that serializes to XML by each element's own type. Writing tags each item with its runtime
 * assembly-qualified type name and serializes it with a serializer built for that type. Reading
 * resolves the name back to a type, checks that it is a concrete class implementing IVariable, and
 * deserializes with it. The enclosing element is written by whoever serializes the list, while
 * ReadXml consumes it itself.
 */
using System;
using System.Xml.Serialization;
using ZalriLor.Interfaces;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Schema;

namespace ZalriLor.Models
{
    public class TempVariable : IVariable
    {
        public int Index { get; set; }

        public string Description { get; set; }

        public string InternalDescription { get; set; }

        public string Notes { get; set; }

        public VariableArrayType VariableType
        {
            get { return VariableArrayType.Temp; }
        }

        public TempVariable()
        {

        }

        /// <summary>
        /// Copies all four stored fields; VariableType needs no copy because it is fixed by the
        /// class.
        /// </summary>
        public TempVariable(TempVariable CANVar)
        {
            this.Index = CANVar.Index;
            this.Description = CANVar.Description;
            this.InternalDescription = CANVar.InternalDescription;
            this.Notes = CANVar.Notes;
        }
    }


    public class CANVariable : IVariable
    {
        public int Index { get; set; }

        public string Description { get; set; }

        public string InternalDescription { get; set; }

        public string Notes { get; set; }

        public VariableArrayType VariableType
        {
            get { return VariableArrayType.CAN; }
        }

        public CANVariable()
        {

        }

        public CANVariable(CANVariable CANVar)
        {
            this.Index = CANVar.Index;
            this.Description = CANVar.Description;
            this.InternalDescription = CANVar.InternalDescription;
            this.Notes = CANVar.Notes;
        }
    }

    public class ListOfVariables : ObservableCollection<IVariable>, IXmlSerializable
    {

        public ListOfVariables() { }

        public XmlSchema GetSchema()
        {
            return (null);
        }

        public void ReadXml(XmlReader reader)
        {
            // Captured before the start element is read, since an empty Variables element has no
            // end element to consume.
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement("Variables");
            if (isEmpty)
            {
                return;
            }

            if (reader.IsStartElement("IVariable") )
            {
                while (reader.IsStartElement("IVariable"))
                {
                    // The type attribute has to be read while the reader still sits on the
                    // IVariable start element, before ReadStartElement moves past it.
                    XmlSerializer sr = new XmlSerializer(ResolveVariableType(reader.GetAttribute("AssemblyQualifiedName")));
                    reader.ReadStartElement("IVariable");
                    Add((IVariable)sr.Deserialize(reader));
                    reader.ReadEndElement();
                }

            }
            reader.ReadEndElement();
        }

        private static Type ResolveVariableType(string name)
        {
            Type type = name == null ? null : Type.GetType(name);
            // Rejects a missing name, an unknown type, interfaces, abstract classes and any type
            // not implementing IVariable by throwing an XmlException.
            if (type == null || !type.IsClass || type.IsAbstract || !typeof(IVariable).IsAssignableFrom(type))
            {
                throw new XmlException("Unsupported variable type: " + name);
            }
            return type;
        }

        public void WriteXml(XmlWriter writer)
        {
            foreach (var var in this)
            {
                writer.WriteStartElement("IVariable");

                writer.WriteAttributeString("AssemblyQualifiedName", var.GetType().AssemblyQualifiedName);

                //serialize it based on its run-time type
                XmlSerializer sr = new XmlSerializer(var.GetType());

                sr.Serialize(writer, var);
                writer.WriteEndElement();
            }
        }
    }
}
