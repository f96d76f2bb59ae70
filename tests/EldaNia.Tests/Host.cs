using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EldaNiaServices;
using Xunit;
using YjMaxscriptCommand;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EldaNia.Tests
{
    /// <summary>
    /// Plays 3ds Max for one test, as the example does: answers queries, runs the scripts that call
    /// back into the plug-in, and records every script. The plug-in's folder is a new temp folder.
    /// </summary>
    public class Host
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "eldania-" + Guid.NewGuid().ToString("N"));
        public readonly Dictionary<string, string> Answers = new Dictionary<string, string>();
        public readonly Dictionary<string, Action> On = new Dictionary<string, Action>();
        public readonly ConcurrentQueue<string> Scripts = new ConcurrentQueue<string>();

        public Host()
        {
            Directory.CreateDirectory(Dir);
            Config.YJ_SettingPath = Dir + Path.DirectorySeparatorChar;
            MaxscriptSDK.Host = script =>
            {
                Scripts.Enqueue(script);
                if (On.TryGetValue(script, out var run))
                    run();
                return Answers.TryGetValue(script, out var answer) ? answer : "";
            };
        }

        /// <summary>Points the plug-in's server setting at the local stand-in in stubs/server.</summary>
        public void UseServer() => IniFile.New().SetIniValue("SERVER", "Url", Server.Value);

        /// <summary>The checkout's stubs/server folder: the sign-in and update server's stand-in.</summary>
        public static readonly string ServerFolder = Path.Combine(new Uri(typeof(Host).Assembly.CodeBase).LocalPath.Split(new[] { "tests" }, StringSplitOptions.None)[0], "stubs", "server");

        static readonly Lazy<string> Server = new Lazy<string>(() =>
        {
            var free = new TcpListener(System.Net.IPAddress.Loopback, 0);
            free.Start();
            int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // The shell ends the server once its input closes, which happens however the test host ends.
            var server = Process.Start(new ProcessStartInfo("sh", $"-c \"python3 -m http.server {port} --bind 127.0.0.1 --directory '{ServerFolder}' & read x; kill $!\"") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardError = true });
            server.BeginErrorReadLine();
            Until(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } }, 10000);
            return "http://127.0.0.1:" + port + "/";
        });

        /// <summary>Pumps window messages until the condition holds or the time is up.</summary>
        public static bool Until(Func<bool> done, int ms = 3000)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds > ms)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>Pumps window messages until the task ends: the plug-in's awaits come back to this thread.</summary>
        public static T Await<T>(System.Threading.Tasks.Task<T> task)
        {
            Until(() => task.IsCompleted, 10000);
            return task.Result;
        }

        /// <summary>While a modal loop runs, acts once on the first open form that the test picks.</summary>
        public static void WhenOpen(Func<Form, bool> pick, Action<Form> act)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && pick(f));
                if (form == null)
                    return;
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        /// <summary>Answers every message box that opens from now on with OK.</summary>
        public static System.Windows.Forms.Timer AnswerMessageBoxes()
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                    box.DialogResult = DialogResult.OK;
            };
            timer.Start();
            return timer;
        }

        /// <summary>Runs the action in a culture that writes a comma for the decimal point.</summary>
        public static void InCommaCulture(Action act)
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try { act(); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        public static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

        public static object Call(object target, string name, params object[] args) =>
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);

        /// <summary>A YJManage whose 5-second toolbox timer is stopped, for tests of its other calls.</summary>
        public static YJManage Plugin()
        {
            var yj = new YJManage(26000);
            Field<System.Windows.Forms.Timer>(yj, "timer").Stop();
            return yj;
        }
    }
}
