/*
 * Holds the program's shared static state and two XML helpers. ToXML turns any object into an
 * XElement with DataContractSerializer and registers the runtime types behind interface-typed
 * properties. WriteHWXML builds one fixed hardware configuration in code and writes it to a file
 * with XmlSerializer. Static field initializers run in textual order when the class is first used:
 * the counter and folder path are set first and the IOController pair last. The first controller
 * must exist before the second one is built from it. Operators and AllHWConfigs are shared by
 * reference, so any code that changes them changes them for every caller.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using ZalriLor.Models;

namespace ZalriLor
{
    /// <summary>
    /// Must stay a static, non-generic, top-level class, because ToXML is declared as an extension
    /// method and C# allows extension methods only in such classes.
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// Has no initializer, so it stays null until some code assigns a collection; readers must
        /// not enumerate it before that.
        /// </summary>
        public static ObservableCollection<Operator> Operators { get; set; }
        /// <summary>
        /// Backing counter for UniqueID, starting at 0; nothing else in this class resets it.
        /// </summary>
        private static int _uniqueID= 0;
        /// <summary>
        /// Each read increments the counter before returning it, so the first read gives 1, the
        /// second 2, and so on. Reading it is a state change: two reads in one expression give two
        /// different numbers, and a value that was read and then discarded is used up.
        /// </summary>
        public static int UniqueID { get { _uniqueID++; return _uniqueID; } }

        /// <summary>
        /// Serializes o through DataContractSerializer, parses the text back into a tree, and
        /// returns the root element. Precondition: every public property whose declared type is an
        /// interface must hold a non-null value, because GetType is called on each value to learn
        /// its concrete type. A property declared as an interface tells the serializer nothing
        /// about what it will meet, so each concrete type is passed in as a known type.
        /// </summary>
        public static XElement ToXML(this object o)
        {            // Create the DataContractSerializer using the main object's type and the types of implemented interfaces
            // Uses the runtime type rather than a static type, so a derived object is serialized
            // with its own contract and root element name.
            Type tt = o.GetType();
            // Only the object's own public properties are checked, one level deep. An
            // interface-typed property nested inside another property gets no known-type entry
            // from this step.
            var types = tt.GetProperties()
                   .Where(p => p.PropertyType.IsInterface)
                   .Select(p => p.GetValue(o, null).GetType())
                   .ToArray();
            // The root type plus the collected concrete types make up the whole known-type set for
            // this one call; a new serializer is built on every call.
            DataContractSerializer ds = new DataContractSerializer(tt, types);

            XmlTextWriter xtw;
            StringWriter tw;

            // The XML goes into an in-memory string rather than a file or stream. Both writers are
            // disposed when the block exits, including when the return inside leaves it.
            using (tw = new StringWriter())
            using (xtw = new XmlTextWriter(tw))
            {
                // Serialize the object
                ds.WriteObject(xtw, o);
                // Parsing the serializer's text output is how the result becomes an XElement. The
                // caller gets a detached tree it can query or edit without keeping either writer
                // alive.
                XElement root = XElement.Parse(tw.ToString());
                return root;
            }
        }

        /// <summary>
        /// Evaluated once, when the class is initialized: the roaming application-data folder with
        /// a fixed subfolder name added. It is a public mutable field, so any code can redirect it
        /// later.
        /// </summary>
        public static string HWConfigXMLFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MarlinIOConfigTool");
        /// <summary>
        /// A bare file name with no folder. A full path needs it combined with a folder such as
        /// HWConfigXMLFolderPath.
        /// </summary>
        public static string HWConfigXMLFileName = "HWConfigurations.xml";

        /// <summary>
        /// Writes a list holding one hard-coded HardwareConfiguration to the path given, replacing
        /// any existing file there. Inside this method the parameter named File hides
        /// System.IO.File, so the static File class cannot be reached by its short name here. The
        /// folder in the path must already exist; StreamWriter will not create directories.
        /// </summary>
        public static void WriteHWXML( string File)
        {
            // The collection gets exactly one entry, so the written file always holds one
            // configuration whatever its previous contents were.
            var configs = new ObservableCollection<HardwareConfiguration>();
            // The variable list mixes three subclasses, and each one numbers its Index from 0:
            // physical variables 0–63 (64 entries, equal to PhyArraySize), CAN variables 0–35 (36
            // entries), temp variables 0–1 (2 entries). An Index is unique only within its own
            // subclass. The 36 CAN entries are six blocks of six: for each of Rx1, Tx1, Rx2, Tx2,
            // Rx3 and Tx3, a PGN, then a source address or message rate, then four two-byte data
            // words. Pin numbers repeat across physical entries: J1 pin 6 appears at indices 2, 6,
            // 7, 18, 19 and 20 as analog, digital high, digital low, duty cycle, period and
            // frequency. The pin therefore cannot serve as a key; Index is the key. Entries not
            // tied to a J1 pin carry PinNumber -1 with an empty reference designator. Scaling is
            // documented only in Notes, for example analog inputs at 1 mV per bit, so a reading of
            // 12000 counts means 12000 mV within the 0–36000 range.
            configs.Add(new HardwareConfiguration()
            {
                Name = "505004 4I/4O",
                EEPROMStartAddress = 16,
                NumMaxInstructions = 64,
                HWID = 794,
                SWID = 0,
                PhyArraySize = 64,
                CanArraySize = 64,
                TempArraySize = 64,
                ParamArraySize = 64,
                Version = "2.0",
                Variables = new ListOfVariables()
                {
                    new PhysicalVariable() { Index = 0,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="NOT SUPPORTED",InternalDescription="phy_null = 0", Type = PhyVarType.Zero , Notes="NOP() instruction"},
                    new PhysicalVariable() { Index = 1,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=12},Description="J1-12 (Pwr) Analog",InternalDescription="phy_J101_A", Type = PhyVarType.Input , Notes="(0-36000mV), 1 mV/Bit"},
                    new PhysicalVariable() { Index = 2,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=6},Description="J1-6 (In1) Analog",InternalDescription="phy_J106_A", Type = PhyVarType.Input , Notes="(0-36000mV), 1 mV/Bit"},
                    new PhysicalVariable() { Index = 3,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=5},Description="J1-5 (In2) Analog",InternalDescription="phy_J105_A", Type = PhyVarType.Input , Notes="(0-36000mV), 1 mV/Bit"},
                    new PhysicalVariable() { Index = 4,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=9},Description="J1-9 (In3) Analog",InternalDescription="phy_J109_A", Type = PhyVarType.Input , Notes="(0-36000mV), 1 mV/Bit"},
                    new PhysicalVariable() { Index = 5,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=10},Description="J1-10 (In4) Analog",InternalDescription="phy_J110_A", Type = PhyVarType.Input , Notes="(0-36000mV), 1 mV/Bit"},
                    new PhysicalVariable() { Index = 6,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=6},Description="J1-6 (In1) Dig Highh",InternalDescription="phy_J106_Hi", Type = PhyVarType.Input , Notes="(1)TRUE / (0)FALSE"},
                    new PhysicalVariable() { Index = 7,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=6},Description="J1-6 (In1) Dig Low",InternalDescription="phy_J106_Lo", Type = PhyVarType.Input , Notes="(1)TRUE / (0)FALSE"},
                    new PhysicalVariable() { Index = 8,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=5},Description="J1-5 (In2) Dig High",InternalDescription="phy_J105_Hi", Type = PhyVarType.Input , Notes="(1)TRUE / (0)FALSE"},
                    new PhysicalVariable() { Index = 9,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=5},Description="J1-5 (In2) Dig Low",InternalDescription="phy_J105_Lo", Type = PhyVarType.Input , Notes="(1)TRUE / (0)FALSE"},
                    new PhysicalVariable() { Index = 10,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=9},Description="J1-9 (In3) Dig High",InternalDescription="phy_J109_Hi", Type = PhyVarType.Input , Notes="(1)TRUE / (0)FALSE"},
                    new PhysicalVariable() { Index = 11,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=9},Description="J1-9 (In3) Dig Low",InternalDescription="phy_J109_Lo", Type = PhyVarType.Input , Notes="(1)TRUE / (0)FALSE"},
                    new PhysicalVariable() { Index = 12,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=10},Description="J1-10 (In4) Dig High",InternalDescription="phy_J110_Hi", Type = PhyVarType.Input , Notes="(1)TRUE / (0)FALSE"},
                    new PhysicalVariable() { Index = 13,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=10},Description="J1-10 (In4) Dig Low",InternalDescription="phy_J110_Lo", Type = PhyVarType.Input , Notes="(1)TRUE / (0)FALSE"},
                    new PhysicalVariable() { Index = 14,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=7},Description="J1-7 (Fdbk1) Current",InternalDescription="phy_J107_I", Type = PhyVarType.Input , Notes="(0to3000mA), 1mA/Bit"},
                    new PhysicalVariable() { Index = 15,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=8},Description="J1-8 (Fdbk2) Current",InternalDescription="phy_J108_I", Type = PhyVarType.Input , Notes="(0to3000mA), 1mA/Bit"},
                    new PhysicalVariable() { Index = 16,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=4},Description="J1-4 (Fdbk3) Current",InternalDescription="phy_J104_I", Type = PhyVarType.Input , Notes="(0to3000mA), 1mA/Bit"},
                    new PhysicalVariable() { Index = 17,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=3},Description="J1-3 (Fdbk4) Current",InternalDescription="phy_J103_I", Type = PhyVarType.Input , Notes="(0to3000mA), 1mA/Bit"},
                    new PhysicalVariable() { Index = 18,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=6},Description="J1-6 (In1) DutyCycle",InternalDescription="phy_J106_DC", Type = PhyVarType.Input , Notes="0.1 %/bit"},
                    new PhysicalVariable() { Index = 19,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=6},Description="J1-6 (In1) Period",InternalDescription="phy_J106_Period", Type = PhyVarType.Input , Notes="1 uS/bit"},
                    new PhysicalVariable() { Index = 20,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=6},Description="J1-6 (In1) Frequency",InternalDescription="phy_J106_Freq", Type = PhyVarType.Input , Notes="0.1 Hz/bit"},
                    new PhysicalVariable() { Index = 21,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=5},Description="J1-5 (In2) DutyCycle",InternalDescription="phy_J105_DC", Type = PhyVarType.Input , Notes="0.1 %/bit"},
                    new PhysicalVariable() { Index = 22,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=5},Description="J1-5 (In2) Period",InternalDescription="phy_J105_Period", Type = PhyVarType.Input , Notes="1 uS/bit"},
                    new PhysicalVariable() { Index = 23,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=5},Description="J1-5 (In2) Frequency",InternalDescription="phy_J105_Freq", Type = PhyVarType.Input , Notes="0.1 Hz/bit"},
                    new PhysicalVariable() { Index = 24,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=7},Description="J1-7 Out1 Cmd",InternalDescription="phy_J107_HS_Cmd", Type = PhyVarType.Output , Notes="(0)=Off, (1)= On"},
                    new PhysicalVariable() { Index = 25,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=8},Description="J1-8 Out2 Cmd",InternalDescription="phy_J107_LS_Cmd", Type = PhyVarType.Output , Notes="(0)=Off, (1)= On"},
                    new PhysicalVariable() { Index = 26,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=4},Description="J1-4 Out3 Cmd",InternalDescription="phy_J108_HS_Cmd", Type = PhyVarType.Output , Notes="(0)=Off, (1)= On"},
                    new PhysicalVariable() { Index = 27,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=3},Description="J1-3 Out4 Cmd",InternalDescription="phy_J108_LS_Cmd", Type = PhyVarType.Output , Notes="(0)=Off, (1)= On"},
                    new PhysicalVariable() { Index = 28,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=7},Description="J1-7 (Out1) DC/mA Cmd",InternalDescription="phy_J104_HS_Cmd", Type = PhyVarType.Output , Notes="(0)=Off, (1)= On"},
                    new PhysicalVariable() { Index = 29,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=8},Description="J1-8 (Out2) DC/mA Cmd",InternalDescription="phy_J104_LS_Cmd", Type = PhyVarType.Output , Notes="(0)=Off, (1)= On"},
                    new PhysicalVariable() { Index = 30,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=4},Description="J1-4 (Out3) DC/mA Cmd",InternalDescription="phy_J103_HS_Cmd", Type = PhyVarType.Output , Notes="(0)=Off, (1)= On"},
                    new PhysicalVariable() { Index = 31,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=3},Description="J1-3 (Out4) DC/mA Cmd",InternalDescription="phy_J103_LS_Cmd", Type = PhyVarType.Output , Notes="(0)=Off, (1)= On"},
                    new PhysicalVariable() { Index = 32,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=7},Description="Out1 ClosedLoop PWM Nom. Load Resistance",InternalDescription="phy_J107_DC_mA_Cmd", Type = PhyVarType.Output , Notes="(0-100.0%)if DC, (0-3000mA) if Current"},
                    new PhysicalVariable() { Index = 33,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=8},Description="Out2 ClosedLoop PWM Nom. Load Resistance",InternalDescription="phy_J108_DC_mA_Cmd", Type = PhyVarType.Output , Notes="(0-100.0%)if DC, (0-3000mA) if Current"},
                    new PhysicalVariable() { Index = 34,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=4},Description="Out3 ClosedLoop PWM Nom. Load Resistance",InternalDescription="phy_J104_DC_mA_Cmd", Type = PhyVarType.Output , Notes="(0-100.0%)if DC, (0-3000mA) if Current"},
                    new PhysicalVariable() { Index = 35,Connector=new ConnectorInfo() { ReferenceDes="J1",PinNumber=3},Description="Out4 ClosedLoop PWM Nom. Load Resistance",InternalDescription="phy_J103_DC_mA_Cmd", Type = PhyVarType.Output , Notes="(0-100.0%)if DC, (0-3000mA) if Current"},
                    new PhysicalVariable() { Index = 36,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Out1 Current Limit Cnfg",InternalDescription="phy_Kypd_Button1", Type = PhyVarType.Limit, Notes="(0)=Open, (1)=Pressed Down"},
                    new PhysicalVariable() { Index = 37,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Out2 Current Limit Cnfg",InternalDescription="phy_Kypd_Button2", Type = PhyVarType.CAN_IN, Notes="(0)=Open, (1)=Pressed Down"},
                    new PhysicalVariable() { Index = 38,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Out3 Current Limit Cnfg",InternalDescription="phy_Kypd_Button3", Type = PhyVarType.CAN_IN, Notes="(0)=Open, (1)=Pressed Down"},
                    new PhysicalVariable() { Index = 39,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Out4 Current Limit Cnfg",InternalDescription="phy_Kypd_Button4", Type = PhyVarType.CAN_IN, Notes="(0)=Open, (1)=Pressed Down"},
                    new PhysicalVariable() { Index = 40,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Threshold Voltage Dig Inputs Cnfg",InternalDescription="phy_Kypd_LED1", Type = PhyVarType.CAN_OUT, Notes="[0-1]LED1 Cmd,[2-3]LED2 Cmd, [4-5]LED3 Cmd, (0=Off,1=On,2=Blink1Hz,3=Blink2Hz)"},
                    new PhysicalVariable() { Index = 41,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Hysteresis Voltage Dig Inputs Cnfg",InternalDescription="phy_Kypd_LED2", Type = PhyVarType.Hyst, Notes="[0-1]LED1 Cmd,[2-3]LED2 Cmd, [4-5]LED3 Cmd, (0=Off,1=On,2=Blink1Hz,3=Blink2Hz)"},
                    new PhysicalVariable() { Index = 42,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="P-Term Closed Loop Outputs Cnfg",InternalDescription="phy_Kypd_LED3", Type = PhyVarType.CAN_OUT, Notes="[0-1]LED1 Cmd,[2-3]LED2 Cmd, [4-5]LED3 Cmd, (0=Off,1=On,2=Blink1Hz,3=Blink2Hz)"},
                    new PhysicalVariable() { Index = 43,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="I-Term Closed Loop Outputs Cnfg",InternalDescription="phy_Kypd_LED4", Type = PhyVarType.CAN_OUT, Notes="[0-1]LED1 Cmd,[2-3]LED2 Cmd, [4-5]LED3 Cmd, (0=Off,1=On,2=Blink1Hz,3=Blink2Hz)"},
                    new PhysicalVariable() { Index = 44,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="D-Term Closed Loop Outputs Cnfg",InternalDescription=@"phy_44", Type = PhyVarType.Zero , Notes=""},
                    new PhysicalVariable() { Index = 45,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Out1 Relay On Delay Cnfg",InternalDescription="phy_45", Type = PhyVarType.Zero , Notes=""},
                    new PhysicalVariable() { Index = 46,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Out2 Relay On Delay Cnfg",InternalDescription="phy_46", Type = PhyVarType.Zero , Notes=""},
                    new PhysicalVariable() { Index = 47,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Out3 Relay On Delay Cnfg",InternalDescription="phy_47", Type = PhyVarType.Zero , Notes=""},
                    new PhysicalVariable() { Index = 48,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Out4 Relay On Delay Cnfg",InternalDescription="phy_48", Type = PhyVarType.Zero , Notes=""},
                    new PhysicalVariable() { Index = 49,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Out1 Relay Off Delay Cnfg",InternalDescription="phy_49", Type = PhyVarType.Zero , Notes=""},
                    new PhysicalVariable() { Index = 50,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Out2 Relay Off Delay Cnfg",InternalDescription="phy_50", Type = PhyVarType.Zero , Notes=""},
                    new PhysicalVariable() { Index = 51,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Out3 Relay Off Delay Cnfg",InternalDescription="phy_51", Type = PhyVarType.Zero , Notes=""},
                    new PhysicalVariable() { Index = 52,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Out4 Relay Off Delay Cnfg",InternalDescription="phy_52", Type = PhyVarType.Zero , Notes=""},
                    new PhysicalVariable() { Index = 53,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Output PWM Freq Cnfg",InternalDescription="phy_PWM_Freq_Cfg", Type = PhyVarType.CONFIG , Notes="(30-1000Hz)"},
                    new PhysicalVariable() { Index = 54,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Output1 Cnfg",InternalDescription="phy_Output1_Cfg", Type = PhyVarType.CONFIG , Notes="0=Disabled,1=DigHi,2=DigLo,3=ClosedLoopHi,4=OpenLoopHi,5=ClosedLoopLo,6=OpenLoopLo"},
                    new PhysicalVariable() { Index = 55,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Output2 Cnfg",InternalDescription="phy_Output2_Cfg", Type = PhyVarType.CONFIG , Notes="0=Disabled,1=DigHi,2=DigLo,3=ClosedLoopHi,4=OpenLoopHi,5=ClosedLoopLo,6=OpenLoopLo"},
                    new PhysicalVariable() { Index = 56,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Output3 Cnfg",InternalDescription="phy_Output3_Cfg", Type = PhyVarType.CONFIG , Notes="0=Disabled,1=DigHi,2=DigLo,3=ClosedLoopHi,4=OpenLoopHi,5=ClosedLoopLo,6=OpenLoopLo"},
                    new PhysicalVariable() { Index = 57,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Output4 Cnfg",InternalDescription="phy_Output4_Cfg", Type = PhyVarType.CONFIG , Notes="0=Disabled,1=DigHi,2=DigLo,3=ClosedLoopHi,4=OpenLoopHi,5=ClosedLoopLo,6=OpenLoopLo"},
                    new PhysicalVariable() { Index = 58,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Keypad Button1 Cnfg",InternalDescription="phy_Kypd_Cnfg_B1", Type = PhyVarType.CONFIG, Notes="[0-7]Which Keypad Button/LEDs for Output1, [8-9] ButtonType, 0=Momentary,1=On/Off"},
                    new PhysicalVariable() { Index = 59,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Keypad Button2 Cnfg",InternalDescription="phy_Kypd_Cnfg_B2", Type = PhyVarType.CONFIG, Notes="[0-7]Which Keypad Button/LEDs for Output1, [8-9] ButtonType, 0=Momentary,1=On/Off"},
                    new PhysicalVariable() { Index = 60,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Keypad Button3 Cnfg",InternalDescription="phy_Kypd_Cnfg_B3", Type = PhyVarType.CONFIG, Notes="[0-7]Which Keypad Button/LEDs for Output1, [8-9] ButtonType, 0=Momentary,1=On/Off"},
                    new PhysicalVariable() { Index = 61,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Keypad Button4 Cnfg",InternalDescription="phy_Kypd_Cnfg_B4", Type = PhyVarType.CONFIG, Notes="[0-7]Which Keypad Button/LEDs for Output1, [8-9] ButtonType, 0=Momentary,1=On/Off"},
                    new PhysicalVariable() { Index = 62,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="KeyPad SourceAddr",InternalDescription="phy_Kypd_Cnfg_SA", Type = PhyVarType.CONFIG , Notes="Keypad's Source Address"},
                    new PhysicalVariable() { Index = 63,Connector=new ConnectorInfo() { ReferenceDes="",PinNumber=-1},Description="Module Mode Cnfg",InternalDescription="phy_Slave_or_XML_Cnfg", Type = PhyVarType.CONFIG , Notes="0=XML Mode, 1=Slave Mode, 2=Hardware Mode, 3=Keypad Mode"},
                    new CANVariable() { Index = 0, Description="Rx1 PGN" },
                    new CANVariable() { Index = 1, Description="Rx1 SrcAddr" },
                    new CANVariable() { Index = 2, Description="Rx1 Data 1:0" },
                    new CANVariable() { Index = 3, Description="Rx1 Data 3:2" },
                    new CANVariable() { Index = 4, Description="Rx1 Data 5:4" },
                    new CANVariable() { Index = 5, Description="Rx1 Data 7:6" },
                    new CANVariable() { Index = 6, Description="Tx1 PGN" },
                    new CANVariable() { Index = 7, Description="Tx1 MsgRate" },
                    new CANVariable() { Index = 8, Description="Tx1 Data 1:0" },
                    new CANVariable() { Index = 9, Description="Tx1 Data 3:2" },
                    new CANVariable() { Index = 10, Description="Tx1 Data 5:4" },
                    new CANVariable() { Index = 11, Description="Tx1 Data 7:6" },
                    new CANVariable() { Index = 12, Description="Rx2 PGN" },
                    new CANVariable() { Index = 13, Description="Rx2 SrcAddr" },
                    new CANVariable() { Index = 14, Description="Rx2 Data 1:0" },
                    new CANVariable() { Index = 15, Description="Rx2 Data 3:2" },
                    new CANVariable() { Index = 16, Description="Rx2 Data 5:4" },
                    new CANVariable() { Index = 17, Description="Rx2 Data 7:6" },
                    new CANVariable() { Index = 18, Description="Tx2 PGN" },
                    new CANVariable() { Index = 19, Description="Tx2 MsgRate"},
                    new CANVariable() { Index = 20, Description="Tx2 Data 1:0"},
                    new CANVariable() { Index = 21, Description="Tx2 Data 3:2"},
                    new CANVariable() { Index = 22, Description="Tx2 Data 5:4"},
                    new CANVariable() { Index = 23, Description="Tx2 Data 7:6"},
                    new CANVariable() { Index = 24, Description="Rx3 PGN" },
                    new CANVariable() { Index = 25, Description="Rx3 SrcAddr" },
                    new CANVariable() { Index = 26, Description="Rx3 Data 1:0" },
                    new CANVariable() { Index = 27, Description="Rx3 Data 3:2" },
                    new CANVariable() { Index = 28, Description="Rx3 Data 5:4" },
                    new CANVariable() { Index = 29, Description="Rx3 Data 7:6" },
                    new CANVariable() { Index = 30, Description="Tx3 PGN" },
                    new CANVariable() { Index = 31, Description="Tx3 MsgRate"},
                    new CANVariable() { Index = 32, Description="Tx3 Data 1:0"},
                    new CANVariable() { Index = 33, Description="Tx3 Data 3:2"},
                    new CANVariable() { Index = 34, Description="Tx3 Data 5:4"},
                    new CANVariable() { Index = 35, Description="Tx3 Data 7:6"},
                    new TempVariable() { Index = 0, Description="False (0)"},
                    new TempVariable() { Index = 1, Description="True (1)"},
                }
            });
            // A second name for the same collection, not a copy; serializing Xdata writes exactly
            // what configs holds.
            ObservableCollection<HardwareConfiguration> Xdata = configs;
            {
                var xnsEmpty = new XmlSerializerNamespaces();
                xnsEmpty.Add("", "");
                // Just the target path, passed straight on to StreamWriter.
                var SavedXML = File;
                // Create the XmlSerializer and suppress the namespaces in the output
                XmlSerializer SavedSerializer = new XmlSerializer(typeof(ObservableCollection<HardwareConfiguration>));

                // Passing false for append means an existing file is truncated and overwritten,
                // and a missing file is created. The encoding object returned for "UTF-8" writes a
                // byte-order mark at the start of the file.
                using (StreamWriter file = new StreamWriter(SavedXML, false, Encoding.GetEncoding("UTF-8")))
                {

                    // Mapping the empty prefix to the empty namespace stops XmlSerializer from
                    // adding its default xsi and xsd namespace declarations to the root element.
                    XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                    ns.Add("", "");
                    // The root element is named after the collection type's item type,
                    // ArrayOfHardwareConfiguration, with one child per configuration. Anything
                    // that reads the file back must deserialize it as the same
                    // ObservableCollection<HardwareConfiguration> type.
                    SavedSerializer.Serialize(file, Xdata, ns);
                }
            }
        }

        /// <summary>
        /// Created when the class is initialized, so a controller object exists before any other
        /// code touches Global.
        /// </summary>
        public static ZalriLor.Models.IOController ActiveIOController = new ZalriLor.Models.IOController();
        /// <summary>
        /// Static initializers run in the order they are written, so ActiveIOController is already
        /// built when it is passed to this constructor. Moving this line above the previous one
        /// would pass null instead.
        /// </summary>
        public static ZalriLor.Models.IOController LastSavedIOController = new ZalriLor.Models.IOController(ActiveIOController);
        /// <summary>
        /// A separate, newly constructed HardwareConfigurations instance. WriteHWXML neither reads
        /// nor fills it, so writing the file leaves this object unchanged.
        /// </summary>
        public static HardwareConfigurations AllHWConfigs = new HardwareConfigurations();


    }
}
