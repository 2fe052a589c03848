/*
 * Managed form of the USB monitor record, with the native GUID as Guid.
 */
using System;
using System.Collections.Generic;

namespace CdaWrapper
{
    /// <summary>
    /// USB monitor, filled from CDA.tagUSB_MONITOR2.
    /// </summary>
    public class USB_MONITOR2
    {
        public uint mVersion, mType, mPollingInterval, mFlags, mPort, mVIDPID, mIOControlCode;
        public Guid mDeviceInterface;
        public string mDeviceID, mPortName;
        /// <summary>
        /// Each list starts empty; the tests expect all three to hold 256 bytes after conversion.
        /// </summary>
        public List<byte> mInData = new List<byte>(), mOutData = new List<byte>(), mBitMask = new List<byte>();
    }
}
