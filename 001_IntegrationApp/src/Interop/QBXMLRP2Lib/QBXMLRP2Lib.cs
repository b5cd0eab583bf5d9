#pragma warning disable CS1591

namespace Interop.QBXMLRP2Lib
{
    /// <summary>
    /// The QBXMLRPConnectionType enumeration.
    /// </summary>
    public enum QBXMLRPConnectionType
    {
        
        /// <summary>
        /// The unknown value of the QBXMLRPConnectionType enumeration.
        /// </summary>
        unknown = 0,
        
        /// <summary>
        /// The localQBD value of the QBXMLRPConnectionType enumeration.
        /// </summary>
        localQBD = 1,
        
        /// <summary>
        /// The remoteQBD value of the QBXMLRPConnectionType enumeration.
        /// </summary>
        remoteQBD = 2,
        
        /// <summary>
        /// The localQBDLaunchUI value of the QBXMLRPConnectionType enumeration.
        /// </summary>
        localQBDLaunchUI = 3,
        
        /// <summary>
        /// The remoteQBOE value of the QBXMLRPConnectionType enumeration.
        /// </summary>
        remoteQBOE = 4,
    }
    
    /// <summary>
    /// The QBFileMode enumeration.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("1BF2FE55-3BE7-44F7-AEC4-157814B73ADB")]
    public enum QBFileMode
    {
        
        /// <summary>
        /// The qbFileOpenSingleUser value of the QBFileMode enumeration.
        /// </summary>
        qbFileOpenSingleUser = 0,
        
        /// <summary>
        /// The qbFileOpenMultiUser value of the QBFileMode enumeration.
        /// </summary>
        qbFileOpenMultiUser = 1,
        
        /// <summary>
        /// The qbFileOpenDoNotCare value of the QBFileMode enumeration.
        /// </summary>
        qbFileOpenDoNotCare = 2,
    }
}
