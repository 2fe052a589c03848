/*
 * Managed form of the SNMP agent record, with the native fixed buffers held as a string and byte
 * lists.
 */
using System.Collections.Generic;

namespace CdaWrapper
{
    /// <summary>
    /// SNMP agent monitor, filled from CDA.tagSNMP_AGENT_MONITOR2.
    /// </summary>
    public class SNMP_AGENT_MONITOR2
    {
        public uint mVersion, mType, mPollingInterval, mFlags, mPort, mPDUType, mErrorStatus;
        public uint mTimeOut, mRetryCount, mVBIndex, mVBASN1Type;
        public string mCommunityName;
        /// <summary>
        /// Both lists start empty; the tests expect 256 bytes each after conversion.
        /// </summary>
        public List<byte> mVBValue = new List<byte>(), mBitMask = new List<byte>();
    }
}
