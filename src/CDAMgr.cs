/*
 * Turns a pointer to a native monitor record into a filled CLR monitor object. GetClrMonitor reads
 * the record's type code, creates the matching CLR type, and passes the raw pointer to one private
 * filler. Each filler reinterprets the bytes as the matching CDA native struct and copies the
 * fields across. Fillers do no validation, so the caller must pass a pointer to a complete, live
 * record of the stated type. The CLR object is filled in place, so its list members must already
 * be non-null when a filler runs.
 */
using System;

namespace CdaWrapper
{
    /// <summary>
    /// Converts native monitor records into their CLR counterparts.
    /// </summary>
    public partial class CDAMgr
    {
        /// <summary>
        /// Fill in Clr S2PCCustomMonitor from native pointer
        /// </summary>
        private unsafe void FillClrS2PcCustomMonitor(byte* pMonitor, S2PC_CUSTOM_MONITOR Monitor)
        {
            // The byte pointer is cast to the native struct so that field offsets come from the
            // struct's declared layout rather than hand-computed byte offsets.
            CDA.tagS2PC_CUSTOM_MONITOR* pNativeMonitorInfo = ((CDA.tagS2PC_CUSTOM_MONITOR*)pMonitor);

            // Each numeric field is read through an int pointer and then cast to uint, which keeps
            // the bit pattern. A native value of -1 arrives as 4294967295.
            Monitor.mVersion      = (uint)(*(int*)&pNativeMonitorInfo->mVersion);
            Monitor.mType         = (uint)(*(int*)&pNativeMonitorInfo->mType);
            Monitor.mFlags        = (uint)(*(int*)&pNativeMonitorInfo->mFlags);
            // FromNativeGUID dereferences the native GUID into a managed Guid value, so the CLR
            // object keeps no pointer into native memory.
            Monitor.mMonitorCLSID = FromNativeGUID(&pNativeMonitorInfo->mMonitorCLSID);
            // new String(char*) reads UTF-16 characters from the field's address up to the first
            // null character, so each native text buffer must contain a terminator.
            Monitor.mDeviceCommIdentifier = new String((char *)&pNativeMonitorInfo->mDeviceCommIdentifier);
            Monitor.mDeviceUniqueKey = new String((char *)&pNativeMonitorInfo->mDeviceUniqueKey);
            Monitor.mVendorName = new String((char *)&pNativeMonitorInfo->mVendorName);
            Monitor.mConnectionType =   (uint)(*(int*)&pNativeMonitorInfo->mConnectionType);
            // mScanDeviceType is the one field this record carries beyond those the fax filler
            // below reads.
            Monitor.mScanDeviceType = (uint)(*(int*)&pNativeMonitorInfo->mScanDeviceType);
        }

        /// <summary>
        /// Fill in CLR Fax2PCCustomMonitor from native pointer
        /// </summary>
        private unsafe void FillClrFax2PcCustomMonitor(byte* pMonitor, F2PC_CUSTOM_MONITOR Monitor)
        {
            // Uses the same copy pattern as the S2PC filler, applied to the fax record's struct
            // layout. No scan device type is read here.
            CDA.tagF2PC_CUSTOM_MONITOR* pNativeMonitorInfo = ((CDA.tagF2PC_CUSTOM_MONITOR*)pMonitor);

            Monitor.mVersion      = (uint)(*(int*)&pNativeMonitorInfo->mVersion);
            Monitor.mType         = (uint)(*(int*)&pNativeMonitorInfo->mType);
            Monitor.mFlags        = (uint)(*(int*)&pNativeMonitorInfo->mFlags);
            Monitor.mMonitorCLSID = FromNativeGUID(&pNativeMonitorInfo->mMonitorCLSID);
            Monitor.mDeviceCommIdentifier = new String((char *)&pNativeMonitorInfo->mDeviceCommIdentifier);
            Monitor.mDeviceUniqueKey = new String((char *)&pNativeMonitorInfo->mDeviceUniqueKey);
            Monitor.mVendorName = new String((char *)&pNativeMonitorInfo->mVendorName);
            Monitor.mConnectionType =   (uint)(*(int*)&pNativeMonitorInfo->mConnectionType);
        }

        /// <summary>
        /// Fill in CLR SNMP Agent Monitor from native pointer
        /// </summary>
        private unsafe void FillClrSnmpCustomMonitor(byte* pMonitor, SNMP_AGENT_MONITOR2 Monitor)
        {

            // On top of version, type and flags, SNMP records add polling, port, PDU, timeout,
            // retry and variable-binding fields. All the numeric ones use the same int-to-uint
            // reinterpretation.
            CDA.tagSNMP_AGENT_MONITOR2* pNativeMonitorInfo = ((CDA.tagSNMP_AGENT_MONITOR2*)pMonitor);

            Monitor.mVersion      = (uint)(*(int*)&pNativeMonitorInfo->mVersion);
            Monitor.mType         = (uint)(*(int*)&pNativeMonitorInfo->mType);
            Monitor.mPollingInterval = (uint)(*(int*)&pNativeMonitorInfo->mPollingInterval);
            Monitor.mFlags        = (uint)(*(int*)&pNativeMonitorInfo->mFlags);
            // mCommunityName is passed directly as a char pointer, so it is read only up to its
            // first null character.
            Monitor.mCommunityName = new String(pNativeMonitorInfo->mCommunityName);
            Monitor.mPort = (uint)(*(int*)&pNativeMonitorInfo->mPort);
            Monitor.mPDUType = (uint)(*(int*)&pNativeMonitorInfo->mPDUType);
            Monitor.mErrorStatus = (uint)(*(int*)&pNativeMonitorInfo->mErrorStatus);
            Monitor.mTimeOut = (uint)(*(int*)&pNativeMonitorInfo->mTimeOut);
            Monitor.mRetryCount = (uint)(*(int*)&pNativeMonitorInfo->mRetryCount);
            Monitor.mVBIndex = (uint)(*(int*)&pNativeMonitorInfo->mVBIndex);
            Monitor.mFlags = (uint)(*(int*)&pNativeMonitorInfo->mFlags);
            Monitor.mVBASN1Type = (uint)(*(int*)&pNativeMonitorInfo->mVBASN1Type);

            // Exactly 256 elements are appended from the native array. Add appends, so a reused
            // object would build up 512, 768 and more entries. GetClrMonitor passes a new instance
            // each time, so each list ends with 256 entries.
            for(int i = 0; i < 256; i++)
                Monitor.mVBValue.Add(*(pNativeMonitorInfo->mVBValue+i));

            // The bit mask is copied the same way, element by element, into a second 256-entry
            // list.
            for(int i = 0; i < 256; i++)
                Monitor.mBitMask.Add(*(pNativeMonitorInfo->mBitMask+i));
        }

        /// <summary>
        /// Fill in CLR USB Monitor from native pointer
        /// </summary>
        private unsafe void FillClrUsbMonitor(byte* pMonitor, USB_MONITOR2 Monitor)
        {

            // USB records carry a device interface GUID, a port, the mVIDPID value, an I/O control
            // code, two strings and three 256-element arrays.
            CDA.tagUSB_MONITOR2* pNativeMonitorInfo = ((CDA.tagUSB_MONITOR2*)pMonitor);

            Monitor.mVersion = (uint)(*(int*)&pNativeMonitorInfo->mVersion);
            Monitor.mType = (uint)(*(int*)&pNativeMonitorInfo->mType);
            Monitor.mPollingInterval = (uint)(*(int*)&pNativeMonitorInfo->mPollingInterval);
            Monitor.mFlags = (uint)(*(int*)&pNativeMonitorInfo->mFlags);
            // mDeviceInterface goes through FromNativeGUID, the same 16-byte reinterpretation used
            // for the monitor CLSIDs.
            Monitor.mDeviceInterface = FromNativeGUID(&pNativeMonitorInfo->mDeviceInterface);
            Monitor.mPort = (uint)(*(int*)&pNativeMonitorInfo->mPort);
            Monitor.mVIDPID = (uint)(*(int*)&pNativeMonitorInfo->mVIDPID);
            // The device ID and port name are null-terminated native char buffers converted to
            // managed strings.
            Monitor.mDeviceID = new string(pNativeMonitorInfo->mDeviceID);
            Monitor.mPortName = new string(pNativeMonitorInfo->mPortName);
            Monitor.mIOControlCode = (uint)(*(int*)&pNativeMonitorInfo->mIOControlCode);
            // mInData, mOutData and mBitMask are each copied in full, 256 elements apiece, with
            // the same append behaviour as the SNMP arrays.
            for(int i = 0; i < 256; i++)
                Monitor.mInData.Add(*(pNativeMonitorInfo->mInData+i));

            for(int i = 0; i < 256; i++)
                Monitor.mOutData.Add(*(pNativeMonitorInfo->mOutData+i));

            for(int i = 0; i < 256; i++)
                Monitor.mBitMask.Add(*(pNativeMonitorInfo->mBitMask+i));
        }

        /// <summary>
        /// Fill in CLR Spooler Monitor from native pointer
        /// </summary>
        private unsafe void FillClrSpoolerMonitor(byte* pMonitor, SPOOLER_MONITOR Monitor)
        {

            // Spooler records hold only version, type and three strings. Unlike the other fillers,
            // this one reads no flags field.
            CDA.tagSPOOLER_MONITOR* pNativeMonitorInfo = ((CDA.tagSPOOLER_MONITOR*)pMonitor);

            Monitor.mVersion = (uint)(*(int*)&pNativeMonitorInfo->mVersion);
            Monitor.mType = (uint)(*(int*)&pNativeMonitorInfo->mType);
            Monitor.mPrinterName = new string(pNativeMonitorInfo->mPrinterName);
            Monitor.mDriverName = new string(pNativeMonitorInfo->mDriverName);
            Monitor.mPortName = new string(pNativeMonitorInfo->mPortName);
        }

        /// <summary>
        /// Fill in CLR SysTray Monitor from native pointer
        /// </summary>
        private unsafe void FillClrSysTrayMonitor(byte* pMonitor, SYSTRAY_MONITOR Monitor)
        {

            // System tray records add an icon id and icon index as numbers, plus null-terminated
            // strings for the icon path, menu path and tool tip.
            CDA.tagSYSTRAY_MONITOR* pNativeMonitorInfo = ((CDA.tagSYSTRAY_MONITOR*)pMonitor);

            Monitor.mVersion = (uint)(*(int*)&pNativeMonitorInfo->mVersion);
            Monitor.mType = (uint)(*(int*)&pNativeMonitorInfo->mType);
            Monitor.mFlags = (uint)(*(int*)&pNativeMonitorInfo->mFlags);
            Monitor.mIconID = (uint)(*(int*)&pNativeMonitorInfo->mIconID);
            Monitor.mIconIndex = (uint)(*(int*)&pNativeMonitorInfo->mIconIndex);
            Monitor.mIconPath = new string(pNativeMonitorInfo->mIconPath);
            Monitor.mMenuPath = new string(pNativeMonitorInfo->mMenuPath);
            Monitor.mToolTip = new string(pNativeMonitorInfo->mToolTip);
        }

        /// <summary>
        /// Fill in Clr Alert Monitor from native pointer
        /// </summary>
        private unsafe void FillClrAlertCustomMonitor(byte* pMonitor, ALERT_CUSTOM_MONITOR Monitor)
        {

            // Alert records add a CLSID, alert type flags, two alert intervals, a vendor name and
            // a maximum log size.
            CDA.tagALERT_CUSTOM_MONITOR* pNativeMonitorInfo = ((CDA.tagALERT_CUSTOM_MONITOR*)pMonitor);

            Monitor.mVersion = (uint)(*(int*)&pNativeMonitorInfo->mVersion);
            Monitor.mType = (uint)(*(int*)&pNativeMonitorInfo->mType);
            Monitor.mFlags = (uint)(*(int*)&pNativeMonitorInfo->mFlags);
            Monitor.mMonitorCLSID = FromNativeGUID(&pNativeMonitorInfo->mMonitorCLSID);
            Monitor.mAlertTypeFlags = (uint)(*(int*)&pNativeMonitorInfo->mAlertTypeFlags);
            Monitor.mPrinterAlertInterval = (uint)(*(int*)&pNativeMonitorInfo->mPrinterAlertInterval);
            Monitor.mEmailAlertInterval = (uint)(*(int*)&pNativeMonitorInfo->mEmailAlertInterval);
            Monitor.mVendorName = new string(pNativeMonitorInfo->mVendorName);
            Monitor.mMaxLogSize = (uint)(*(int*)&pNativeMonitorInfo->mMaxLogSize);
        }

        /// <summary>
        /// Convert native GUID to CLR Guid; both hold Data1, Data2, Data3 and Data4[8] in the same layout
        /// </summary>
        private unsafe Guid FromNativeGUID(CDA.GUID* pGuid)
        {
            // The pointer is reinterpreted as a 16-byte System.Guid and dereferenced, which gives
            // a managed copy. This holds only while the two layouts match field for field.
            return *(Guid*)pGuid;
        }

        /// <summary>
        /// Create the CLR monitor that the native record's mType names and fill it from the record
        /// </summary>
        public unsafe object GetClrMonitor(IntPtr pMonitor)
        {
            // Every native record begins with mVersion, mType.
            byte* pNative = (byte*)pMonitor;
            // The type code is the second 32-bit field, so it is read at byte offset 4. For a
            // record whose bytes 4 to 7 are 1, 0, 0, 0 on a little-endian machine, type is 1.
            uint type = *(uint*)(pNative + sizeof(uint));
            // Each case pairs a CDA type constant with a new CLR object and the filler for its
            // struct. Adding a monitor kind needs a new case, a CLR type and a filler together.
            switch (type)
            {
                case CDA.S2PC_CUSTOM_MONITOR_TYPE:
                    // The object is created before filling because the fillers write into an
                    // existing instance and return nothing.
                    S2PC_CUSTOM_MONITOR s2pc = new S2PC_CUSTOM_MONITOR();
                    FillClrS2PcCustomMonitor(pNative, s2pc);
                    return s2pc;
                case CDA.F2PC_CUSTOM_MONITOR_TYPE:
                    F2PC_CUSTOM_MONITOR f2pc = new F2PC_CUSTOM_MONITOR();
                    FillClrFax2PcCustomMonitor(pNative, f2pc);
                    return f2pc;
                case CDA.SNMP_AGENT_MONITOR2_TYPE:
                    SNMP_AGENT_MONITOR2 snmp = new SNMP_AGENT_MONITOR2();
                    FillClrSnmpCustomMonitor(pNative, snmp);
                    return snmp;
                case CDA.USB_MONITOR2_TYPE:
                    USB_MONITOR2 usb = new USB_MONITOR2();
                    FillClrUsbMonitor(pNative, usb);
                    return usb;
                case CDA.SPOOLER_MONITOR_TYPE:
                    SPOOLER_MONITOR spooler = new SPOOLER_MONITOR();
                    FillClrSpoolerMonitor(pNative, spooler);
                    return spooler;
                case CDA.SYSTRAY_MONITOR_TYPE:
                    SYSTRAY_MONITOR sysTray = new SYSTRAY_MONITOR();
                    FillClrSysTrayMonitor(pNative, sysTray);
                    return sysTray;
                case CDA.ALERT_CUSTOM_MONITOR_TYPE:
                    ALERT_CUSTOM_MONITOR alert = new ALERT_CUSTOM_MONITOR();
                    FillClrAlertCustomMonitor(pNative, alert);
                    return alert;
                default:
                    // An unrecognised code raises ArgumentException naming pMonitor and giving the
                    // numeric type. No object is created or returned in that case.
                    throw new ArgumentException("Unknown native monitor type " + type, nameof(pMonitor));
            }
        }
    }
}
