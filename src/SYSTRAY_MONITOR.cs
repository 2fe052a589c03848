namespace CdaWrapper
{
    /// <summary>
    /// System-tray monitor, filled from CDA.tagSYSTRAY_MONITOR.
    /// </summary>
    public class SYSTRAY_MONITOR
    {
        public uint mVersion, mType, mFlags, mIconID, mIconIndex;
        public string mIconPath, mMenuPath, mToolTip;
    }
}
