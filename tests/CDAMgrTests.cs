/*
 * Builds each kind of native record as a stack local and fills its fields with distinct values.
 * The test then passes the record's address to CDAMgr.GetClrMonitor, casts the result to the class
 * matching mType and checks it field by field. Strings are written with Put, so a buffer the test
 * leaves alone stays zero and is expected back as an empty string. Byte buffers are checked by
 * their length and by their first and last bytes, and an unknown type code is expected to raise an
 * ArgumentException.
 */
using System;
using CdaWrapper;
using Xunit;

public unsafe class CDAMgrTests
{
    /// <summary>
    /// Its text form gives Data1 0x01020304, Data2 0x0506, Data3 0x0708 and Data4 bytes 0x09 to
    /// 0x10, the values the scan-to-PC test writes field by field.
    /// </summary>
    static readonly Guid Clsid = new Guid("01020304-0506-0708-090a-0b0c0d0e0f10");

    /// <summary>
    /// Writes into at most the first 255 of the 256 chars, so the zeroed last char always ends the
    /// string; text longer than 255 chars makes CopyTo throw.
    /// </summary>
    static void Put(char* buffer, string text)
    {
        text.AsSpan().CopyTo(new Span<char>(buffer, 255));
    }

    [Fact]
    public void ScanToPcRecordConverts()
    {
        // 0xFFFFFFFF checks that the top of the uint range comes through unchanged, as 4294967295.
        CDA.tagS2PC_CUSTOM_MONITOR r = new CDA.tagS2PC_CUSTOM_MONITOR { mVersion = 10, mType = CDA.S2PC_CUSTOM_MONITOR_TYPE, mFlags = 11, mConnectionType = 12, mScanDeviceType = 0xFFFFFFFF };
        r.mMonitorCLSID.Data1 = 0x01020304;
        r.mMonitorCLSID.Data2 = 0x0506;
        r.mMonitorCLSID.Data3 = 0x0708;
        // i from 0 to 7 gives bytes 9 to 16, matching Data4 of Clsid.
        for (int i = 0; i < 8; i++)
            r.mMonitorCLSID.Data4[i] = (byte)(9 + i);
        Put(r.mDeviceCommIdentifier.mChars, "usb:1");
        Put(r.mVendorName.mChars, "Acme");
        // r is a stack local, so its address needs no fixed statement and stays valid for the
        // whole call.
        S2PC_CUSTOM_MONITOR m = (S2PC_CUSTOM_MONITOR)new CDAMgr().GetClrMonitor((IntPtr)(&r));
        Assert.Equal(new uint[] { 10, 1, 11, 12, 4294967295 }, new[] { m.mVersion, m.mType, m.mFlags, m.mConnectionType, m.mScanDeviceType });
        Assert.Equal(Clsid, m.mMonitorCLSID);
        // mDeviceUniqueKey is never written, so its all-zero buffer must come back as an empty
        // string.
        Assert.Equal(new[] { "usb:1", "", "Acme" }, new[] { m.mDeviceCommIdentifier, m.mDeviceUniqueKey, m.mVendorName });
    }

    [Fact]
    public void FaxToPcRecordConverts()
    {
        CDA.tagF2PC_CUSTOM_MONITOR r = new CDA.tagF2PC_CUSTOM_MONITOR { mVersion = 20, mType = CDA.F2PC_CUSTOM_MONITOR_TYPE, mFlags = 21, mConnectionType = 22 };
        Guid clsid = Clsid;
        // System.Guid has the same int, short, short, 8-byte layout as CDA.GUID, so a bitwise
        // reinterpretation copies the value.
        r.mMonitorCLSID = *(CDA.GUID*)&clsid;
        Put(r.mDeviceCommIdentifier.mChars, "fax:2");
        Put(r.mDeviceUniqueKey.mChars, "key-2");
        Put(r.mVendorName.mChars, "FaxCo");
        F2PC_CUSTOM_MONITOR m = (F2PC_CUSTOM_MONITOR)new CDAMgr().GetClrMonitor((IntPtr)(&r));
        Assert.Equal(new uint[] { 20, 2, 21, 22 }, new[] { m.mVersion, m.mType, m.mFlags, m.mConnectionType });
        Assert.Equal(Clsid, m.mMonitorCLSID);
        Assert.Equal(new[] { "fax:2", "key-2", "FaxCo" }, new[] { m.mDeviceCommIdentifier, m.mDeviceUniqueKey, m.mVendorName });
    }

    [Fact]
    public void SnmpAgentRecordConvertsValueAndBitMaskApart()
    {
        CDA.tagSNMP_AGENT_MONITOR2 r = new CDA.tagSNMP_AGENT_MONITOR2 { mVersion = 30, mType = CDA.SNMP_AGENT_MONITOR2_TYPE, mPollingInterval = 31, mFlags = 32, mPort = 161, mPDUType = 33, mErrorStatus = 34, mTimeOut = 35, mRetryCount = 36, mVBIndex = 37, mVBASN1Type = 38 };
        Put(r.mCommunityName, "public");
        // Writing the first and last slot of each buffer, with different values, checks that all
        // 256 bytes are read and that value and mask do not overlap.
        r.mVBValue[0] = 1; r.mVBValue[255] = 2;
        r.mBitMask[0] = 3; r.mBitMask[255] = 4;
        SNMP_AGENT_MONITOR2 m = (SNMP_AGENT_MONITOR2)new CDAMgr().GetClrMonitor((IntPtr)(&r));
        Assert.Equal(new uint[] { 30, 3, 31, 32, 161, 33, 34, 35, 36, 37, 38 }, new[] { m.mVersion, m.mType, m.mPollingInterval, m.mFlags, m.mPort, m.mPDUType, m.mErrorStatus, m.mTimeOut, m.mRetryCount, m.mVBIndex, m.mVBASN1Type });
        Assert.Equal("public", m.mCommunityName);
        Assert.Equal(new[] { 256, 1, 2, 256, 3, 4 }, new[] { m.mVBValue.Count, m.mVBValue[0], m.mVBValue[255], m.mBitMask.Count, m.mBitMask[0], m.mBitMask[255] });
    }

    [Fact]
    public void UsbRecordConverts()
    {
        // The underscore is only a digit separator; the value is 0x04F90042.
        CDA.tagUSB_MONITOR2 r = new CDA.tagUSB_MONITOR2 { mVersion = 40, mType = CDA.USB_MONITOR2_TYPE, mPollingInterval = 41, mFlags = 42, mPort = 43, mVIDPID = 0x04F9_0042, mIOControlCode = 44 };
        Guid clsid = Clsid;
        r.mDeviceInterface = *(CDA.GUID*)&clsid;
        // The escaped backslash stores a single backslash in the record.
        Put(r.mDeviceID, "USB\\VID_04F9");
        Put(r.mPortName, "USB001");
        r.mInData[0] = 5; r.mInData[255] = 6;
        r.mOutData[0] = 7; r.mOutData[255] = 8;
        r.mBitMask[0] = 9; r.mBitMask[255] = 10;
        USB_MONITOR2 m = (USB_MONITOR2)new CDAMgr().GetClrMonitor((IntPtr)(&r));
        Assert.Equal(new uint[] { 40, 4, 41, 42, 43, 0x04F9_0042, 44 }, new[] { m.mVersion, m.mType, m.mPollingInterval, m.mFlags, m.mPort, m.mVIDPID, m.mIOControlCode });
        Assert.Equal(Clsid, m.mDeviceInterface);
        Assert.Equal(new[] { "USB\\VID_04F9", "USB001" }, new[] { m.mDeviceID, m.mPortName });
        Assert.Equal(new[] { 256, 5, 6, 256, 7, 8, 256, 9, 10 }, new[] { m.mInData.Count, m.mInData[0], m.mInData[255], m.mOutData.Count, m.mOutData[0], m.mOutData[255], m.mBitMask.Count, m.mBitMask[0], m.mBitMask[255] });
    }

    [Fact]
    public void SpoolerRecordConverts()
    {
        CDA.tagSPOOLER_MONITOR r = new CDA.tagSPOOLER_MONITOR { mVersion = 50, mType = CDA.SPOOLER_MONITOR_TYPE };
        Put(r.mPrinterName, "Office");
        Put(r.mDriverName, "PCL6");
        Put(r.mPortName, "LPT1:");
        SPOOLER_MONITOR m = (SPOOLER_MONITOR)new CDAMgr().GetClrMonitor((IntPtr)(&r));
        Assert.Equal(new uint[] { 50, 5 }, new[] { m.mVersion, m.mType });
        Assert.Equal(new[] { "Office", "PCL6", "LPT1:" }, new[] { m.mPrinterName, m.mDriverName, m.mPortName });
    }

    [Fact]
    public void SysTrayRecordConverts()
    {
        CDA.tagSYSTRAY_MONITOR r = new CDA.tagSYSTRAY_MONITOR { mVersion = 60, mType = CDA.SYSTRAY_MONITOR_TYPE, mFlags = 61, mIconID = 62, mIconIndex = 63 };
        Put(r.mIconPath, "icon.ico");
        Put(r.mMenuPath, "menu.xml");
        Put(r.mToolTip, "Ready");
        SYSTRAY_MONITOR m = (SYSTRAY_MONITOR)new CDAMgr().GetClrMonitor((IntPtr)(&r));
        Assert.Equal(new uint[] { 60, 6, 61, 62, 63 }, new[] { m.mVersion, m.mType, m.mFlags, m.mIconID, m.mIconIndex });
        Assert.Equal(new[] { "icon.ico", "menu.xml", "Ready" }, new[] { m.mIconPath, m.mMenuPath, m.mToolTip });
    }

    [Fact]
    public void AlertRecordConverts()
    {
        CDA.tagALERT_CUSTOM_MONITOR r = new CDA.tagALERT_CUSTOM_MONITOR { mVersion = 70, mType = CDA.ALERT_CUSTOM_MONITOR_TYPE, mFlags = 71, mAlertTypeFlags = 72, mPrinterAlertInterval = 73, mEmailAlertInterval = 74, mMaxLogSize = 75 };
        Guid clsid = Clsid;
        r.mMonitorCLSID = *(CDA.GUID*)&clsid;
        Put(r.mVendorName, "AlertCo");
        ALERT_CUSTOM_MONITOR m = (ALERT_CUSTOM_MONITOR)new CDAMgr().GetClrMonitor((IntPtr)(&r));
        Assert.Equal(new uint[] { 70, 7, 71, 72, 73, 74, 75 }, new[] { m.mVersion, m.mType, m.mFlags, m.mAlertTypeFlags, m.mPrinterAlertInterval, m.mEmailAlertInterval, m.mMaxLogSize });
        Assert.Equal(Clsid, m.mMonitorCLSID);
        Assert.Equal("AlertCo", m.mVendorName);
    }

    [Fact]
    public void UnknownTypeCodeThrows()
    {
        // 8 is one past ALERT_CUSTOM_MONITOR_TYPE, the highest code CDA defines, and every other
        // field is zero.
        CDA.tagSPOOLER_MONITOR r = new CDA.tagSPOOLER_MONITOR { mType = 8 };
        // The address is taken here because C# forbids taking the address of a local captured by a
        // lambda.
        IntPtr record = (IntPtr)(&r);
        ArgumentException e = Assert.Throws<ArgumentException>(() => new CDAMgr().GetClrMonitor(record));
        Assert.Contains("type 8", e.Message);
    }
}
