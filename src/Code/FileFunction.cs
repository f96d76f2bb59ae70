namespace EldaNia.Code
{
    public static class FileFunction
    {
        /// <summary>The host's user macro folder, asked from the host.</summary>
        public static string UserMCRFolder => Command.GetString("USER_MACRO_FOLDER", false);

        /// <summary>The start of the host call that runs a macro file; the caller appends the path and "')".</summary>
        public const string MNTLS = "RUN_MACRO_FILE('";
    }
}
