using System;

namespace CdaWrapper
{
    /// <summary>
    /// Alert custom monitor, filled from CDA.tagALERT_CUSTOM_MONITOR.
    /// </summary>
    public class ALERT_CUSTOM_MONITOR
    {
        public uint mVersion, mType, mFlags, mAlertTypeFlags, mPrinterAlertInterval, mEmailAlertInterval, mMaxLogSize;
        public Guid mMonitorCLSID;
        public string mVendorName;
    }
}
