using System;
using System.Runtime.InteropServices;
using CdaWrapper;

// Lays out a native spooler record in native memory, as the native layer hands it over, with the
// printer, driver and port names given as arguments, and prints the CLR monitor made from it.
if (args.Length != 3)
{
    Console.WriteLine("usage: Example PRINTER DRIVER PORT");
    return 1;
}
unsafe
{
    CDA.tagSPOOLER_MONITOR* pNative = (CDA.tagSPOOLER_MONITOR*)NativeMemory.AllocZeroed((nuint)sizeof(CDA.tagSPOOLER_MONITOR));
    pNative->mVersion = 1;
    pNative->mType = CDA.SPOOLER_MONITOR_TYPE;
    args[0].AsSpan().CopyTo(new Span<char>(pNative->mPrinterName, 255));
    args[1].AsSpan().CopyTo(new Span<char>(pNative->mDriverName, 255));
    args[2].AsSpan().CopyTo(new Span<char>(pNative->mPortName, 255));
    SPOOLER_MONITOR monitor = (SPOOLER_MONITOR)new CDAMgr().GetClrMonitor((IntPtr)pNative);
    NativeMemory.Free(pNative);
    Console.WriteLine($"version {monitor.mVersion}, type {monitor.mType}");
    Console.WriteLine($"printer {monitor.mPrinterName}, driver {monitor.mDriverName}, port {monitor.mPortName}");
}
return 0;
