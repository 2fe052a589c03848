using System;

namespace CdaWrapper
{
    /// <summary>
    /// Fax-to-PC custom monitor, filled from CDA.tagF2PC_CUSTOM_MONITOR.
    /// </summary>
    public class F2PC_CUSTOM_MONITOR
    {
        public uint mVersion, mType, mFlags, mConnectionType;
        public Guid mMonitorCLSID;
        public string mDeviceCommIdentifier, mDeviceUniqueKey, mVendorName;
    }
}
