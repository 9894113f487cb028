using ZalriLor.Models.XML;
using Microsoft.Win32;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace ZalriLor.Models.Dal
{
    /// <summary>
    /// This writes ecu memory images to a file chosen by the user.
    /// </summary>
    public static class MPTXMLWriter
    {
        /// <summary>
        /// Requests a SaveFileDialog be opened asking the user where they want to save.
        /// </summary>
        /// <returns>A user chosen path, or null.</returns>
        private static string QueryUserForSaveDirectory()
        {
            SaveFileDialog dialog = new SaveFileDialog()
            {
                RestoreDirectory = true,
                Filter = "xml Files: | *.xml",
                Title = "Save File As...",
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
        /// Writes an ECU representation of all the data.
        /// </summary>
        /// <param name="ECUToWrite">The ECU that needs to be written out.</param>
        /// <returns>True if the file was written, false if the user cancelled.</returns>
        public static bool WriteFile(ecu ECUToWrite)
        {
            string FileOutput = QueryUserForSaveDirectory();

            //Check for cancel
            if (FileOutput == null)
                return false;

            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add(string.Empty, string.Empty);


            XmlSerializer ecuSerializer = new XmlSerializer(typeof(ecu));
            XmlSerializerNamespaces xsn = new XmlSerializerNamespaces();
            // The empty prefix and namespace stop the serializer adding xsi and xsd declarations
            // to the root element.
            xsn.Add("", "");
            // Append is false, so an existing file is overwritten.
            using (StreamWriter wr = new StreamWriter(FileOutput, false, Encoding.GetEncoding("UTF-8")))
            {
                ecuSerializer.Serialize(wr, ECUToWrite, xsn);
            }

            return true;
        }
    }
}
