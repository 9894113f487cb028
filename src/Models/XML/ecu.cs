using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;

namespace ZalriLor.Models.XML
{
    /// <summary>
    /// One memory image as XML: the hardware id as hex text, the software id, and an ordered list
    /// of single-byte memory locations.
    /// </summary>
    public class ecu : IEquatable<ecu>
    {
        #region Constructors
        public string hwid { get; set; }
        public uint? swid { get; set; }
        /// <summary>
        /// Each location is written as a repeated element directly under the root, with no wrapper
        /// element.
        /// </summary>
        [XmlElement]
        public List<location> location { get; set; }

        public ecu(ecu ECU)
        {
            hwid = ECU.hwid;
            swid = ECU.swid;
            // This is a deep copy: each location goes through its own copy constructor.
            location = new List<XML.location>();
            foreach (XML.location Loc in ECU.location)
            {
                location.Add(new XML.location(Loc));
            }
        }

        public ecu()
        {
            // The list starts empty so that GetECU can add to it.
            location = new List<XML.location>();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns an ecu object representation of the configuration and the logic.
        /// </summary>
        /// <param name="Config">The Hardware configuration to use when creating the hardware id and software id.</param>
        /// <param name="Logic">The logic lines that should be converted into memory locations.</param>
        /// <param name="SourceAddr">The outputted source address if using certain hardware configurations that support it.</param>
        /// <param name="BaudRate">The outputted baudrate if using certain hardware configurations that support it.</param>
        /// <returns>An XML.ecu object that represents the logic and hardware provided.</returns>
        public XML.ecu GetECU(HardwareConfiguration Config, ObservableCollection<LogicLine> Logic, byte? SourceAddr, byte? BaudRate)
        {
            // This builds a new ecu; the current instance is neither read nor changed.
            XML.ecu ECUToWrite = new XML.ecu();

            // The id is written as at least four upper-case hex digits, so HWID 0x1A3 gives
            // "01A3". SetECU parses it back as hex.
            ECUToWrite.hwid = Config.HWID.ToString("X4");
            ECUToWrite.swid = Config.SWID;

            uint startingaddr = (uint)Config.EEPROMStartAddress;
            uint blocks = 0;
            uint bytes = 0;

            //Save the source address to the first memory location.
            ECUToWrite.location.Add(new XML.location() { startAddress = Config.SourceAddressEEPromAddress, endAddress = Config.SourceAddressEEPromAddress, label = "Configured Source Address", value = SourceAddr });
           
            //Save the Baud rate to the second memory location.
            ECUToWrite.location.Add(new XML.location() { startAddress = Config.BaudRateEEPromAddress, endAddress = Config.BaudRateEEPromAddress, label = "Configured BaudRate", value = BaudRate });

            //Iterate through all the logic lines and form them into a list of logic.
            string label;
            // The source address and baud rate come first, at their own EEPROM addresses. Each
            // line then takes four bytes from EEPROMStartAddress, most significant first, for
            // example HexCode 0x12345678 at 0x100 gives 0x12, 0x34, 0x56, 0x78 at 0x100-0x103.
            foreach (LogicLine Line in Logic)
            {
                bytes = 0;
                // Labels count blocks and bytes in hex, so the third byte of the second line is
                // "Block 0001 Byte 0002".
                label = "Block " + blocks.ToString("X4") + " Byte ";
                //Add the comment if one exists to the first byte
                location newloc = new XML.location()
                {
                    startAddress = startingaddr,
                    endAddress = startingaddr,
                    label = label + bytes.ToString("X4"),
                    value = (byte)((Line.HexCode & 0xFF000000) >> 24),
                    comment = Line.Comment,
                };
                // Only the first byte carries the comment. A null comment becomes empty so the
                // serializer still writes the element.
                if(newloc.comment == null)
                {
                    newloc.comment = "";
                }
                ECUToWrite.location.Add(newloc);
                startingaddr += 1;
                bytes += 1;

                ECUToWrite.location.Add(new XML.location() { startAddress = startingaddr, endAddress = startingaddr, label = label + bytes.ToString("X4"), value = (byte)((Line.HexCode & 0x00FF0000) >> 16) });
                startingaddr += 1;
                bytes += 1;

                ECUToWrite.location.Add(new XML.location() { startAddress = startingaddr, endAddress = startingaddr, label = label + bytes.ToString("X4"), value = (byte)((Line.HexCode & 0x0000FF00) >> 8) });
                startingaddr += 1;
                bytes += 1;

                ECUToWrite.location.Add(new XML.location() { startAddress = startingaddr, endAddress = startingaddr, label = label + bytes.ToString("X4"), value = (byte)(Line.HexCode & 0x000000FF) });
                startingaddr += 1;
                bytes += 1;

                blocks += 1;
            }
            //Write out 0x0000 to signal an ending.
            bytes = 0;
            // The four zero bytes are labelled as one more block after the last line.
            label = "Block " + blocks.ToString("X4") + " Byte ";

            ECUToWrite.location.Add(new XML.location() { startAddress = startingaddr, endAddress = startingaddr, label = label + bytes.ToString("X4"), value = 0x00 });
            startingaddr += 1;
            bytes += 1;

            ECUToWrite.location.Add(new XML.location() { startAddress = startingaddr, endAddress = startingaddr, label = label + bytes.ToString("X4"), value = 0x00 });
            startingaddr += 1;
            bytes += 1;

            ECUToWrite.location.Add(new XML.location() { startAddress = startingaddr, endAddress = startingaddr, label = label + bytes.ToString("X4"), value = 0x00 });
            startingaddr += 1;
            bytes += 1;

            ECUToWrite.location.Add(new XML.location() { startAddress = startingaddr, endAddress = startingaddr, label = label + bytes.ToString("X4"), value = 0x00 });
            return ECUToWrite;
        }

        /// <summary>
        /// Uses the ECU object to populate the rest of the objects provided in the parameters.
        /// </summary>
        /// <param name="Config">The hardware configuration to populate.</param>
        /// <param name="Logic">The logic lines to populate.</param>
        /// <param name="SourceAddr">The source address to populate.</param>
        /// <param name="BaudRate">The baud rate to populate.</param>
        public void SetECU(ref HardwareConfiguration Config, ref ObservableCollection<LogicLine> Logic, ref byte SourceAddr, ref byte BaudRate)
        {
            int i = 0;

            // Config is null when no known configuration has this HWID. An hwid that is not hex
            // text throws FormatException.
            Config = Global.AllHWConfigs.AllHardwareConfigurations.FirstOrDefault(x => x.HWID == Convert.ToUInt32(hwid, 16));

            Logic = new ObservableCollection<LogicLine>();
            
            //If the location has an extra location in it, load it appropriately.
            //This is used in cases like the MS42 where it needs to load source address and baud rate only if it was used.
            if(location.Count % 4 == 1)
            {
                // Everything after the header comes in fours, so the remainder gives the header
                // size: 1 means the source address only, 2 adds the baud rate, and 0 means no
                // header. Values that are absent leave the ref arguments unchanged. GetECU always
                // writes both, so 3 lines + terminator + 2 = 18 locations, remainder 2.
                SourceAddr = Convert.ToByte(location[i].value);
                ++i;
            }
            else if (location.Count % 4 == 2)
            {
                SourceAddr = Convert.ToByte(location[i].value);
                ++i;
                BaudRate = Convert.ToByte(location[i].value);
                ++i;
            }

            LogicLine NewLine;
            for (; i < location.Count; i += 4)
            {
                NewLine = new LogicLine()
                {
                    HexCode = 0,
                    Comment = location[i].comment, //Copy the comment regardless it'll be "" when nothing is there.
                };
                // Bytes are reassembled most significant first, matching GetECU.
                NewLine.HexCode += (uint)(location[i].value << 24);
                NewLine.HexCode += (uint)(location[i + 1].value << 16);
                NewLine.HexCode += (uint)(location[i + 2].value << 8);
                NewLine.HexCode += (uint)location[i + 3].value;
                // The code is passed by value, so the setters re-encoding HexCode during decoding
                // do not change what is being decoded.
                NewLine.LoadFromHexCode(NewLine.HexCode);
                NewLine.UniqueIndex = Global.UniqueID;
                // This tests HexCode as re-encoded from the decoded fields, not the raw bytes.
                if (NewLine.HexCode != 0) //Do not add the terminating empty line.
                {
                    Logic.Add(NewLine);
                }
            }
        }
        #endregion

        #region IEquatable Methods

        public bool Equals(ecu other)
        {
            // Passing null throws. Locations are compared element by element, so their order
            // matters.
            if(hwid != other.hwid)
            {
                return false;
            }
            if (swid != other.swid)
            {
                return false;
            }
            if(location != null && other.location == null)
            {
                return false;
            }
            if(location.Count != other.location.Count)
            {
                return false;
            }
            for(int i = 0; i < location.Count; ++i)
            {
                if(!location[i].Equals(other.location[i]))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}
