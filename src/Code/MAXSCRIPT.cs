namespace EldaNia.Code
{
    /// <summary>Host scripts and texts of the binary scene export.</summary>
    public static class MAXSCRIPT
    {
        public const string EXPORT2 = "EXPORT2_SCENE_SCRIPT";
        public const string UNITTOM = "UNIT_TO_METER_SCRIPT";
        public const string GETNAMEBYID = "GET_NAME_BY_ID_SCRIPT";
        public const string TESTEXPORT = "TEST_EXPORT_SCRIPT";
        public const string ERROR = "导出失败";
        public const string FINISHENG = "导出完成";
        public const string TESTEXPORTINFO = "场景导出完成";

        public static class MXS
        {
            /// <summary>The host's temp folder, asked from the host.</summary>
            public static string Globaldir_maxtemp => Command.GetString("MAX_TEMP_DIR", false);
        }
    }

    public static class CONST
    {
        /// <summary>The key of Export2's window position.</summary>
        public const string EXPORT2POINT = "Export2";
    }
}
