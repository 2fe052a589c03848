namespace CdaWrapper
{
    /// <summary>
    /// Spooler monitor, filled from CDA.tagSPOOLER_MONITOR.
    /// </summary>
    public class SPOOLER_MONITOR
    {
        public uint mVersion, mType;
        public string mPrinterName, mDriverName, mPortName;
    }
}
