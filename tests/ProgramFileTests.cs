/*
 * Tests saving and opening a program. A controller with three logic lines is written to an ecu
 * object by UpdateOutputXML and serialized to a file and back. It is then loaded into a new
 * controller by LoadFromOutputXML and compared line by line. Another test opens a saved file on
 * the shipped configurations, and others check controller equality and the XML root name.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Xunit;
using ZalriLor.Models;
using ZalriLor.Models.XML;

namespace ZalriLor.Tests
{
    public class ProgramFileTests
    {
        private static IOController ProgramWithLines()
        {
            TestSetup.Start();
            var controller = Global.ActiveIOController;
            foreach (var key in new[] { "AND", "L_SHIFT", "SETV" })
            {
                controller.Logic.Add(new LogicLine() { Operator = TestSetup.Op(key), UniqueIndex = Global.UniqueID });
            }
            // The first line gets a comment so the round trip covers both a set and an unset
            // comment.
            controller.Logic[0].AIndex = 2;
            controller.Logic[0].CIndex = 24;
            controller.Logic[0].Comment = "J1-6 to Out1";
            controller.Logic[1].NumBitsToShift = "4";
            controller.Logic[2].AVariableType = VariableArrayType.Temp;
            controller.Logic[2].AIndex = 10;
            controller.Logic[2].ConstSetValue = "500";
            controller.SourceAddress = 0x80;
            controller.BaudRate = 2;
            return controller;
        }

        /// <summary>
        /// Writes and reads the ecu as MPTXMLWriter.WriteFile and MPTXMLReader do, with the file
        /// name that their dialogs would give.
        /// </summary>
        private static ecu SaveAndRead(ecu ECU)
        {
            string path = Path.Combine(Global.HWConfigXMLFolderPath, "program.xml");
            var serializer = new XmlSerializer(typeof(ecu));
            var xsn = new XmlSerializerNamespaces();
            // An empty prefix and namespace keep XmlSerializer from adding its default xsi and xsd
            // declarations to the root.
            xsn.Add("", "");
            using (var wr = new StreamWriter(path, false, Encoding.GetEncoding("UTF-8")))
            {
                serializer.Serialize(wr, ECU, xsn);
            }
            using (var reader = new StreamReader(path, Encoding.GetEncoding("UTF-8")))
            {
                return (ecu)serializer.Deserialize(reader);
            }
        }

        private static IOController Open(ecu ECU)
        {
            var opened = new IOController();
            // The new controller is made active before loading, so anything that reads
            // Global.ActiveIOController during the load sees it.
            Global.ActiveIOController = opened;
            opened.OutputXML = ECU;
            opened.LoadFromOutputXML();
            return opened;
        }

        [Fact]
        public void SavedProgramOpensWithTheSameLines()
        {
            var saved = ProgramWithLines();

            saved.UpdateOutputXML();
            var read = SaveAndRead(saved.OutputXML);
            var opened = Open(read);

            // For three lines the ecu holds 2 + 4 * 3 + 4 = 18 location entries.
            Assert.Equal(2 + 4 * 3 + 4, read.location.Count);
            Assert.Same(saved.Configuration, opened.Configuration);
            Assert.Equal(saved.Logic.Select(l => l.HexCode), opened.Logic.Select(l => l.HexCode));
            // Lines saved without a comment come back with an empty string, not null.
            Assert.Equal(saved.Logic.Select(l => l.Comment ?? ""), opened.Logic.Select(l => l.Comment));
            Assert.Equal("4", opened.Logic[1].NumBitsToShift);
            Assert.Equal((byte)0x80, opened.SourceAddress);
            Assert.Equal((byte)2, opened.BaudRate);
        }

        [Fact]
        public void FileOfThe031AModuleOpensOnTheShippedConfiguration()
        {
            var saved = ProgramWithLines();
            saved.UpdateOutputXML();
            TestSetup.CopyShippedFile();
            // Rereading after the copy swaps the single default configuration for the two shipped
            // ones.
            Global.AllHWConfigs.ReadAllConfigurations();

            var read = SaveAndRead(saved.OutputXML);
            // 794, the HWID of the configuration Start picks, is 0x31A; 797, the second shipped
            // configuration, is 0x31D.
            Assert.Equal("031A", read.hwid);
            // OpenXML turns 031A into 031D before it loads the file.
            read.hwid = "031D";
            var opened = Open(read);

            Assert.Equal("IO Box Gold", opened.Configuration.Name);
            Assert.Equal(saved.Logic.Select(l => l.HexCode), opened.Logic.Select(l => l.HexCode));
        }

        [Fact]
        public void CopyOfAProgramEqualsItUntilALineChanges()
        {
            var active = ProgramWithLines();

            var lastSaved = new IOController(active);
            Assert.True(active.Equals(lastSaved));

            active.Logic[0].BIndex = 9;
            // Changing one operand of one line is enough to break equality with the copy.
            Assert.False(active.Equals(lastSaved));
        }

        [Fact]
        public void ToXMLNamesTheRootAfterTheObject()
        {
            var saved = ProgramWithLines();
            saved.UpdateOutputXML();

            Assert.Equal("ecu", saved.OutputXML.ToXML().Name.LocalName);
        }
    }
}
