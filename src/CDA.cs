namespace CdaWrapper
{
    /// <summary>
    /// Native monitor records as the native layer lays them out (sequential, blittable), and the
    /// type codes that a record's mType carries.
    /// </summary>
    public static unsafe class CDA
    {
        public const uint S2PC_CUSTOM_MONITOR_TYPE = 1;
        public const uint F2PC_CUSTOM_MONITOR_TYPE = 2;
        public const uint SNMP_AGENT_MONITOR2_TYPE = 3;
        public const uint USB_MONITOR2_TYPE = 4;
        public const uint SPOOLER_MONITOR_TYPE = 5;
        public const uint SYSTRAY_MONITOR_TYPE = 6;
        public const uint ALERT_CUSTOM_MONITOR_TYPE = 7;

        /// <summary>
        /// Native GUID.
        /// </summary>
        public struct GUID
        {
            public uint Data1;
            public ushort Data2;
            public ushort Data3;
            public fixed byte Data4[8];
        }

        /// <summary>
        /// Null-terminated WCHAR string whose address is the address of its first character.
        /// </summary>
        public struct WSTR256
        {
            public fixed char mChars[256];
        }

        /// <summary>
        /// Scan-to-PC custom monitor record.
        /// </summary>
        public struct tagS2PC_CUSTOM_MONITOR
        {
            public uint mVersion, mType, mFlags;
            public GUID mMonitorCLSID;
            public WSTR256 mDeviceCommIdentifier, mDeviceUniqueKey, mVendorName;
            public uint mConnectionType, mScanDeviceType;
        }

        /// <summary>
        /// Fax-to-PC custom monitor record.
        /// </summary>
        public struct tagF2PC_CUSTOM_MONITOR
        {
            public uint mVersion, mType, mFlags;
            public GUID mMonitorCLSID;
            public WSTR256 mDeviceCommIdentifier, mDeviceUniqueKey, mVendorName;
            public uint mConnectionType;
        }

        /// <summary>
        /// SNMP agent monitor record.
        /// </summary>
        public struct tagSNMP_AGENT_MONITOR2
        {
            public uint mVersion, mType, mPollingInterval, mFlags;
            public fixed char mCommunityName[256];
            public uint mPort, mPDUType, mErrorStatus, mTimeOut, mRetryCount, mVBIndex, mVBASN1Type;
            public fixed byte mVBValue[256];
            public fixed byte mBitMask[256];
        }

        /// <summary>
        /// USB monitor record.
        /// </summary>
        public struct tagUSB_MONITOR2
        {
            public uint mVersion, mType, mPollingInterval, mFlags;
            public GUID mDeviceInterface;
            public uint mPort, mVIDPID;
            public fixed char mDeviceID[256];
            public fixed char mPortName[256];
            public uint mIOControlCode;
            public fixed byte mInData[256];
            public fixed byte mOutData[256];
            public fixed byte mBitMask[256];
        }

        /// <summary>
        /// Spooler monitor record.
        /// </summary>
        public struct tagSPOOLER_MONITOR
        {
            public uint mVersion, mType;
            public fixed char mPrinterName[256];
            public fixed char mDriverName[256];
            public fixed char mPortName[256];
        }

        /// <summary>
        /// System-tray monitor record.
        /// </summary>
        public struct tagSYSTRAY_MONITOR
        {
            public uint mVersion, mType, mFlags, mIconID, mIconIndex;
            public fixed char mIconPath[256];
            public fixed char mMenuPath[256];
            public fixed char mToolTip[256];
        }

        /// <summary>
        /// Alert custom monitor record.
        /// </summary>
        public struct tagALERT_CUSTOM_MONITOR
        {
            public uint mVersion, mType, mFlags;
            public GUID mMonitorCLSID;
            public uint mAlertTypeFlags, mPrinterAlertInterval, mEmailAlertInterval;
            public fixed char mVendorName[256];
            public uint mMaxLogSize;
        }
    }
}
