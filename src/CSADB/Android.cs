namespace CSADB
{
    /// <summary>
    /// The adb runner that every call shares, and the text of the last adb call.
    /// </summary>
    public static class Android
    {
        public static ADBCmd ADB = new ADBCmd();
        public static string Output = "";
    }
}
