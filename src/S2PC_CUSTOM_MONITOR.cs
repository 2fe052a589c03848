using System;

namespace CdaWrapper
{
    /// <summary>
    /// Scan-to-PC custom monitor, filled from CDA.tagS2PC_CUSTOM_MONITOR.
    /// </summary>
    public class S2PC_CUSTOM_MONITOR
    {
        public uint mVersion, mType, mFlags, mConnectionType, mScanDeviceType;
        public Guid mMonitorCLSID;
        public string mDeviceCommIdentifier, mDeviceUniqueKey, mVendorName;
    }
}
