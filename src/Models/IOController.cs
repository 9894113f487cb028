using ZalriLor.Models.Dal;
using ZalriLor.Models.XML;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;

namespace ZalriLor.Models
{
    /// <summary>
    /// A controller program: hardware configuration, logic lines, source address, baud rate, and
    /// the ecu object used for XML conversion.
    /// </summary>
    public class IOController : IEquatable<IOController>
    {
        private HardwareConfiguration _configuration;
        private ObservableCollection<LogicLine> _logic;
        /// <summary>
        /// Backing fields exist so LoadFromOutputXML can pass them by ref to SetECU.
        /// </summary>
        private byte _sourceaddress;
        private byte _baudrate;

        public ecu OutputXML { get; set; }
        public HardwareConfiguration Configuration { get { return _configuration; } set { _configuration = value; } }
        public ObservableCollection<LogicLine> Logic { get { return _logic; } set { _logic = value; } }
        public byte SourceAddress { get { return _sourceaddress; } set { _sourceaddress = value; } }
        public byte BaudRate { get { return _baudrate; } set { _baudrate = value; } }

        /// <summary>
        /// Valid only if the configuration is complete and there is at least one logic line.
        /// </summary>
        public bool ValidController
        {
            get
            {
                if (Configuration.ValidConfiguration == false)
                    return false;
                if (Logic.Count < 1)
                    return false;
                return true;
            }
        }


        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="Controller"></param>
        public IOController(IOController Controller)
        {
            this.BaudRate = Controller.BaudRate;
            this.SourceAddress = Controller.SourceAddress;
            // The configuration is copied before the logic, because each LogicLine copy is built
            // against the new Configuration.
            this.OutputXML = new ecu(Controller.OutputXML);
            this.Configuration = new HardwareConfiguration(Controller.Configuration);
            this.Logic = new ObservableCollection<LogicLine>();

            foreach (LogicLine l in Controller.Logic)
                this.Logic.Add(new LogicLine(l, Configuration) { UniqueIndex = l.UniqueIndex });
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public IOController()
        {
            this.SourceAddress = 0;
            this.BaudRate = 0;
            this.OutputXML = new ecu();
            this.Configuration = new HardwareConfiguration();
            this.Logic = new ObservableCollection<LogicLine>();
        }

        /// <summary>
        ///     Function to Update the XML File based on input settings from user
        /// </summary>
        public void UpdateOutputXML()
        {
            // Get the output XML
            OutputXML = OutputXML.GetECU(Configuration, Logic, SourceAddress, this.BaudRate);
        }

        /// <summary>
        ///     Function to set the internal local variables with that desired in OutputXML file
        /// </summary>
        public void LoadFromOutputXML()
        {
            // Set configuration, logic, source address and baud rate from the output xml
            OutputXML.SetECU(ref _configuration, ref _logic, ref _sourceaddress, ref _baudrate);
        }

        /// <summary>
        /// Function to load HW configuration of this instance based on
        /// matching HWID with configurations in MPT.XML
        /// </summary>
        /// <param name="HWID"></param>
        public void LoadHWConfigFromXML(UInt32 HWID)
        {
            // Reads MPT.XML again on every call instead of using HardwareConfigurations. First
            // throws InvalidOperationException if no configuration has a matching HWID.
            ObservableCollection<HardwareConfiguration> hardwareconfiguration = new ObservableCollection<HardwareConfiguration>();

            // read all hardware configurations
            hardwareconfiguration = Dal.MPTXMLReader.ReadHWConfigurations();

            // find the desired configuration pointed to by HWID
            Configuration = hardwareconfiguration.First(c => c.HWID == HWID);

        }

		/// <summary>
		/// Function to find if other is equal to this controller
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public bool Equals (IOController other)
		{
			// baud rates not the same?
			if (this.BaudRate != other.BaudRate)
				return false;

			// source addresses not the same?
			if (this.SourceAddress != other.SourceAddress)
				return false;

			// XML not same?
			if (this.OutputXML.Equals (other.OutputXML) == false)
				return false;

			// config not same?
			if (this.Configuration.Equals (other.Configuration) == false)
				return false;

			// Not same number of logic items?
			if (Logic.Count != other.Logic.Count)
				return false;

			// compare logic item by item
			for (int i = 0; i < Logic.Count; i++)
			{
				// logic item not same?
				if (Logic[i].Equals(other.Logic[i]) == false)
					return false;
			}

			// Logic lines must match in the same order. A null other throws.
			return true;
		}
	}
}
