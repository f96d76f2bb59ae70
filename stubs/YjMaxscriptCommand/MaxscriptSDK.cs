// Stand-in for 3ds Max's MAXScript engine (not the host itself). Every script is written to the
// console as the MAXScript listener would show it, then handed to Host, which the program playing
// the host sets (the example, or a test). With no Host, or no answer, a query gets "", 0 or false.
using System;
using System.Globalization;

namespace YjMaxscriptCommand
{
    public static class MaxscriptSDK
    {
        /// <summary>Runs a script or answers a query as the host; returns the answer as text.</summary>
        public static Func<string, string> Host;

        static string Run(string script)
        {
            Console.WriteLine(script);
            return Host?.Invoke(script) ?? "";
        }

        public static void ExecuteMaxscriptCommand(string script) => Run(script);

        public static string ExecuteStringMaxscriptQuery(string script) => Run(script);

        public static int ExecuteIntMaxscriptQuery(string script)
        {
            int.TryParse(Run(script), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value);
            return value;
        }

        public static bool ExecuteBooleanMaxscriptQuery(string script)
        {
            bool.TryParse(Run(script), out bool value);
            return value;
        }

        public static float ExecuteFloatMaxscriptQuery(string script)
        {
            float.TryParse(Run(script), NumberStyles.Float, CultureInfo.InvariantCulture, out float value);
            return value;
        }
    }
}
