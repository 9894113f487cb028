using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ZalriLor.Interfaces;
using System.ComponentModel;
using ZalriLor.Models.Dal;

namespace ZalriLor.Models
{
	/// <summary>
	/// Class containing the hardware configuration information of an IOC
	/// </summary>
	[Serializable]
	public class HardwareConfiguration : IEquatable<HardwareConfiguration>
	{
		/// <summary>
		/// Configuration name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Module type
		/// </summary>
		public ModuleType Type { get; set; }

		/// <summary>
		/// Flag indicating whether to use Extended Addressing or not
		/// </summary>
		public bool ExtendedAddressing { get; set; }

		/// <summary>
		/// Maximum number of operators allowable for this configuration
		/// </summary>
		public uint NumMaxInstructions { get; set; }

		/// <summary>
		/// Specifies the version that the configuration is targeted for
		/// This version MUST MATCH the version of the compiler
		/// </summary>
		public string Version { get; set; }

		/// <summary>
		/// Hardware ID for the hardware against which this program
		/// is supposed to run
		/// </summary>
		public uint HWID { get; set; }

		/// <summary>
		/// Software ID for the program that is able to run on the hardware.
		/// </summary>
		public uint? SWID { get; set; }

		/// <summary>
		/// Start address within EEPROM memory space where HW_ID and SW_ID can be found
		/// </summary>
		public uint EEPROMStartAddress { get; set; }

		/// <summary>
		/// Size of the array used to map physical data points to messages
		/// </summary>
		public uint PhyArraySize { get; set; }

		/// <summary>
		/// Size of the array used to map CAN data points to messages
		/// </summary>
		public uint CanArraySize { get; set; }

		/// <summary>
		/// Size of the array that stores CPU processing results and can be temporarily
		/// used to send values out onto the CAN bus
		/// </summary>
		public uint TempArraySize { get; set; }

		/// <summary>
		/// Size of the array where "parameters" are stored. Parameters are referred to as
		/// write protected variables in this configuration
		/// </summary>
		public uint ParamArraySize { get; set; }

		/// <summary>
		/// Address in EEPROM to get Source Address for multimodule OneOne
		/// </summary>
		public uint SourceAddressEEPromAddress { get; set; }

		/// <summary>
		/// Minimum allowable source address for multi-module OneOne
		/// </summary>
		public uint SourceAddressMinimum { get; set; }

		/// <summary>
		/// Maximum allowable source address for multi-module OneOne
		/// </summary>
		public uint SourceAddressMaximum { get; set; }

		/// <summary>
		/// Address in EEPROM to get Baud rate for CAN bus
		/// </summary>
		public uint BaudRateEEPromAddress { get; set; }

		/// <summary>
		/// Baud rates offered for this configuration. The copy constructor copies each entry into a
		/// new BaudRate.
		/// </summary>
		public ObservableCollection<BaudRate> SupportedBaudRates { get; set; }

		/// <summary>
		/// List of all variables (physical, CAN, temp, param) for 
		/// this configuration
		/// </summary>
		public ListOfVariables Variables { get; set; }
		
		/// <summary>
		/// Boolean flag which tells if a configuration is complete and ok to write
		/// </summary>
		public bool ValidConfiguration
		{
			// A configuration is incomplete if a required field is still at the default set by the
			// parameterless constructor. SWID, the addresses and the baud rates are not checked.
			get
			{
				// Return false if the configuration isn't even populated yet...
				if (Name == "" || Name == null)
					return false;
				if (Version == "" || Version == null)
					return false;
				// HWID 0 counts as unset. LoadHWConfigFromXML also selects a configuration by
				// HWID.
				if (HWID == 0)
					return false;
				if (PhyArraySize == 0)
					return false;
				if (CanArraySize == 0)
					return false;
				if (TempArraySize == 0)
					return false;
				if (ParamArraySize == 0)
					return false;
				return true;
			}
		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		/// <param name="Config"></param>
		public HardwareConfiguration(HardwareConfiguration Config)
		{
			// Scalar values are copied field by field. Type, ExtendedAddressing and
			// NumMaxInstructions are not copied and keep their defaults.
			Name = Config.Name;
			Version = Config.Version;
			HWID = Config.HWID;
			SWID = Config.SWID;
			EEPROMStartAddress = Config.EEPROMStartAddress;
			PhyArraySize = Config.PhyArraySize;
			CanArraySize = Config.CanArraySize;
			TempArraySize = Config.TempArraySize;
			ParamArraySize = Config.ParamArraySize;
			SourceAddressEEPromAddress = Config.SourceAddressEEPromAddress;
			SourceAddressMinimum = Config.SourceAddressMinimum;
			SourceAddressMaximum = Config.SourceAddressMaximum;
			// Builds new collections so edits to the copy do not change the source lists.
			this.Variables = new ListOfVariables();
			this.SupportedBaudRates = new ObservableCollection<BaudRate>();
			this.BaudRateEEPromAddress = Config.BaudRateEEPromAddress;

			// Only Physical, CAN and Temp variables are copied, each through its own copy
			// constructor. Variables of other types, such as Param, are left out of the copy.
			foreach (PhysicalVariable p in Config.Variables.Where (x => x.VariableType == VariableArrayType.Physical))
				this.Variables.Add (new PhysicalVariable (p));

			foreach (CANVariable c in Config.Variables.Where (x => x.VariableType == VariableArrayType.CAN))
				this.Variables.Add (new CANVariable (c));

			foreach (TempVariable t in Config.Variables.Where (x => x.VariableType == VariableArrayType.Temp))
				this.Variables.Add (new TempVariable (t));

			foreach (var br in Config.SupportedBaudRates)
				this.SupportedBaudRates.Add (new BaudRate { DisplayName = br.DisplayName, Value = br.Value });
		}

		/// <summary>
		/// Parameterless contructor
		/// </summary>
		public HardwareConfiguration()
		{
			Name = "";
			Version = "";
			HWID = 0;
			// SWID is nullable but starts at 0 here, not null.
			SWID = 0;
			EEPROMStartAddress = 0;
			PhyArraySize = 0;
			CanArraySize = 0;
			TempArraySize = 0;
			ParamArraySize = 0;
			SourceAddressEEPromAddress = 0;
			SourceAddressMinimum = 0;
			SourceAddressMaximum = 0;
			BaudRateEEPromAddress = 0;

			this.Variables = new ListOfVariables();
			this.SupportedBaudRates = new ObservableCollection<BaudRate>();
		}


	

		/// <summary>
		/// Compares scalar values only. Variables, SupportedBaudRates, Type, ExtendedAddressing and
		/// NumMaxInstructions are not compared. A null other throws.
		/// </summary>
		public bool Equals(HardwareConfiguration other)
		{
			// Name same?
			if (this.Name != other.Name)
				return false;
			// version same?
			if (this.Version != other.Version)
				return false;
			// hw config same?
			if (this.HWID != other.HWID)
				return false;
			// hw config same?
			if (this.SWID != other.SWID)
				return false;
			// eeprom start same?
			if (this.EEPROMStartAddress != other.EEPROMStartAddress)
				return false;
			// hw config same?
			if (this.PhyArraySize != other.PhyArraySize)
				return false;
			// hw config same?
			if (this.CanArraySize != other.CanArraySize)
				return false;
			// hw config same?
			if (this.TempArraySize != other.TempArraySize)
				return false;
			// hw config same?
			if (this.ParamArraySize != other.ParamArraySize)
				return false;
			// source addr same?
			if (this.SourceAddressEEPromAddress != other.SourceAddressEEPromAddress)
				return false;
			// source addr same?
			if (this.SourceAddressMinimum != other.SourceAddressMinimum)
				return false;
			// source addr same?
			if (this.SourceAddressMaximum != other.SourceAddressMaximum)
				return false;
			// baud same?
			if (this.BaudRateEEPromAddress != other.BaudRateEEPromAddress)
				return false;

			// all is well!
			return true;
		}

	}
}
