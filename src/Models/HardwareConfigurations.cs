using System.Collections.ObjectModel;
using System.Xml.Serialization;
using ZalriLor.Models.Dal;

namespace ZalriLor.Models
{
	/// <summary>
	/// Holds every hardware configuration read from MPT.XML.
	/// </summary>
	public class HardwareConfigurations
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public HardwareConfigurations()
		{
			// Starts as an empty collection so it can be read before ReadAllConfigurations runs.
			AllHardwareConfigurations = new ObservableCollection <HardwareConfiguration>();
		}

		/// <summary>
		/// Reads all configurations in MPT.XML
		/// </summary>
		public void ReadAllConfigurations()
		{
			// Replaces the collection instance rather than filling it. Anything holding the old
			// reference will not see the new entries.
			AllHardwareConfigurations = MPTXMLReader.ReadHWConfigurations();
		}

		/// <summary>
		/// All DAL configurations
		/// </summary>
		public ObservableCollection<HardwareConfiguration> AllHardwareConfigurations;
	}
}
