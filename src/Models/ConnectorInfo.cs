namespace ZalriLor.Models
{
    /// <summary>
    /// Class that is used to tell what connectors a device is connected to so we don't 
    /// configure elements that aren't needed for the particular variable
    /// </summary>
    public class ConnectorInfo
    {
        /// <summary>
        /// Reference designator for the connector
        /// </summary>
        public string ReferenceDes { get; set; }

        /// <summary>
        /// Pin number the device is connected to
        /// </summary>
        public int PinNumber { get; set; }

        /// <summary>
        /// Parameterless constructor, with ReferenceDes null and PinNumber 0.
        /// </summary>
        public ConnectorInfo () { }

        /// <summary>
        /// Copies both fields into a new instance.
        /// </summary>
        public ConnectorInfo (ConnectorInfo ConInfo)
        {
            ReferenceDes = ConInfo.ReferenceDes;
            PinNumber = ConInfo.PinNumber;
        }
    }
}
