using ZalriLor.Interfaces;
using ZalriLor.Models.XML;
using Microsoft.Win32;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml.Serialization;

namespace ZalriLor.Models.Dal
{
    /// <summary>
    /// This loads memory images chosen by the user, and the hardware configuration list from the
    /// fixed path held in Global.
    /// </summary>
    public static class MPTXMLReader
    {
        /// <summary>
        /// Requests an OpenFileDialog be opened asking the user which file they want to open.
        /// </summary>
        /// <returns>A user chosen path, or null.</returns>
        private static string QueryUserForOpenDirectory()
        {
            OpenFileDialog dialog = new OpenFileDialog()
            {
                RestoreDirectory = true,
                Filter = "xml Files: | *.xml",
                Title = "Open...",
            };

            // ShowDialog returns bool?, so both false and null count as a cancel.
            if (dialog.ShowDialog() == true)
            {
                return dialog.FileName;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reads an Output XML file outputted by this program or by MPT
        /// and loads it into an ECU object.
        /// </summary>
        /// <returns>An ECU object, or null when the user cancels.</returns>
        public static ecu ReadOutputFile()
        {
            // ReadXML replaces this empty ecu with the deserialized one.
            ecu result = new ecu();

            string openpath = QueryUserForOpenDirectory();
            if (openpath == null)
                return null;
            
            ReadXML(ref result, openpath);

            return result;
        }

        public static ObservableCollection<HardwareConfiguration> ReadHWConfigurations()
        {
            // No dialog is shown. A missing file or folder makes the StreamReader throw.
            string xmlfile = Path.Combine(Global.HWConfigXMLFolderPath, Global.HWConfigXMLFileName);

            ObservableCollection<HardwareConfiguration> result = new ObservableCollection<HardwareConfiguration>();

            ReadXML(ref result, xmlfile);

            return result;

        }

        /// <summary>
        /// Helper function that handles the reading of the XML file by utilizing the Serializable properties
        /// of the parameters.
        /// </summary>
        /// <typeparam name="T">The allowed type of object to read from XML.</typeparam>
        /// <param name="ReadFile">The object to populate.</param>
        /// <param name="XMLFile">The path to the XML file to read from.</param>
        private static void ReadXML<T>(ref T ReadFile, string XMLFile)
        {
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add(string.Empty, string.Empty);

            // Construct an instance of the XmlSerializer with the type
            // of object that is being deserialized.
            XmlSerializer mySerializer =
                new XmlSerializer(typeof(T));

            XmlSerializerNamespaces xsn = new XmlSerializerNamespaces();
            xsn.Add("", "");
            
            using (StreamReader reader = new StreamReader(XMLFile, Encoding.GetEncoding("UTF-8")))
            {
                // Whatever ReadFile held before is discarded. XML that does not match T makes
                // Deserialize throw InvalidOperationException.
                ReadFile = (T)mySerializer.Deserialize(reader);
            }
        }

    }
}
