using System;
using TransStructures;

namespace Model
{
    /// <summary>
    /// This software's identity, as TransBatchMsg sends it:
    /// ManufID - blank (3), no manufacturer id is assigned to this library;
    /// ManufUse - 0 for a terminal run, 1 for a web-service run (6);
    /// VersionDetails - this assembly's major version (2);
    /// HostVersion - the protocol version of the transport header, TransHdr.Version (2);
    /// ManufDetails - this assembly's version as major.minor.build (7).
    /// </summary>
    public class SoftwareTypeInfo
    {
        public string ManufID = "";
        public int ManufUse;
        public int VersionDetails;
        public int HostVersion;
        public string ManufDetails = "";

        public SoftwareTypeInfo(bool bRunByWebService)
        {
            Version ver = typeof(SoftwareTypeInfo).Assembly.GetName().Version;
            ManufUse = bRunByWebService ? 1 : 0;
            VersionDetails = ver.Major;
            HostVersion = Convert.ToInt32(TransHdr.Version);
            ManufDetails = ver.ToString(3);
        }
    }
}
