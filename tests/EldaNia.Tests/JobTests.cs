/*
 * Drives whole jobs of the plug-in against the Host class. Each test fills Answers with replies
 * keyed by the exact script text, and On with actions that run when a given script is sent. The On
 * actions are how a test plays the host calling back into a form in the middle of an export or a
 * texture scan. The test then presses buttons or calls handlers, often private ones reached
 * through Field and Call. It checks the recorded Scripts, the forms' labels, and the files,
 * database or settings left behind. Modal dialogs and message boxes are answered by WhenOpen or
 * AnswerMessageBoxes, armed before the click, because the click does not return until the dialog
 * closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EldaNia.Code;
using EldaNia.Forms;
using EldaNiaControlLibrary;
using EldaNiaServices;
using Microsoft.Data.Sqlite;
using Microsoft.Win32;
using Xunit;
using YjMaxscriptCommand;
using static EldaNia.Tests.Host;

namespace EldaNia.Tests
{
    /// <summary>One test a job, through the plug-in's own classes as the host joins them.</summary>
    public class JobTests
    {
        /// <summary>
        /// xUnit builds a new JobTests for each test, so each one gets its own Host, temp settings
        /// folder and script record. The static fields of YJManage are not reset by this, so J1 and
        /// J8 clear the ones they check by hand.
        /// </summary>
        readonly Host host = new Host();

        [Fact]
        public void J1_StartShowsControlCenterThenToolboxAndResolvesHostAssemblies()
        {
            host.Answers["USER_MACRO_FOLDER"] = host.Dir;
            // Cleared first so the asserts see the forms this constructor makes, not ones left in
            // the statics by an earlier test.
            YJManage.controlCenter = null;
            YJManage.miNiTools = null;
            new YJManage(26000);
            Assert.True(YJManage.controlCenter.Visible);
            Assert.Equal(YJManage.controlCenter.Handle, YJManage.ControlCenterHandle);
            // The toolbox comes up on a timer rather than in the constructor, so the test pumps
            // messages for up to seven seconds until it exists.
            Assert.True(Until(() => YJManage.miNiTools != null, 7000));

            string lib = Path.Combine(host.Dir, "lib", "Max2020");
            Directory.CreateDirectory(lib);
            // A copy of the SDK assembly under lib/Max2020 gives the resolve handler a file to
            // load. The request carries a full name with a version, and the expected answer is the
            // assembly with the matching simple name. An unknown name yields null.
            File.Copy(typeof(MaxscriptSDK).Assembly.Location, Path.Combine(lib, "YjMaxscriptCommand.dll"));
            var loaded = YJManage.CurrentDomain_AssemblyResolve(null, new ResolveEventArgs("YjMaxscriptCommand, Version=1.0.0.0"));
            Assert.Equal("YjMaxscriptCommand", loaded.GetName().Name);
            Assert.Null(YJManage.CurrentDomain_AssemblyResolve(null, new ResolveEventArgs("Other, Version=1.0.0.0")));
        }

        [Fact]
        public void J2_ToolboxRunsAndPinsMacros()
        {
            // Eleven files: ten whose names start with MNTLS_ and other.mcr. The expected buttons
            // leave other.mcr out and cut only the final .mcr, so MNTLS_a.v2 keeps its inner dot.
            // It also comes before MNTLS_b, although it is written second.
            foreach (var name in new[] { "MNTLS_b.mcr", "MNTLS_a.v2.mcr", "other.mcr" }.Concat(Enumerable.Range(0, 8).Select(i => $"MNTLS_m{i}.mcr")))
                File.WriteAllText(Path.Combine(host.Dir, name), "");
            host.Answers["USER_MACRO_FOLDER"] = host.Dir;
            // A pinned name with no macro file behind it; the empty customise panel below shows
            // such a name does not become a button.
            IniFile.New().SetIniValue("MINITOOLS", "CUSTOMISE", "MNTLS_gone");
            var tools = new MiNiTools();
            var buttons = Field<FlowLayoutPanel>(tools, "fLPButton").Controls.Cast<Button>().ToList();
            Assert.Equal(new[] { "MNTLS_a.v2", "MNTLS_b" }, buttons.Take(2).Select(b => b.Text));
            Assert.Empty(Field<FlowLayoutPanel>(tools, "fLPCustomise").Controls);

            // A right press on the second button pins it. The setting then holds just MNTLS_b,
            // replacing the stale name, and one button appears in the customise panel.
            Call(tools, "Btn_MouseDown", buttons[1], new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            Assert.Equal("MNTLS_b", IniFile.New().GetIniValue("MINITOOLS", "CUSTOMISE"));
            var pinned = Field<FlowLayoutPanel>(tools, "fLPCustomise").Controls.Cast<Button>().Single();
            Assert.Equal("MNTLS_b", pinned.Text);
            Call(tools, "Customise_Click", pinned, EventArgs.Empty);
            // Pressing the pinned button sends the run script: FileFunction.MNTLS, then the full
            // .mcr path, then a closing quote and parenthesis.
            Assert.Contains(FileFunction.MNTLS + Path.Combine(host.Dir, "MNTLS_b.mcr") + "')", host.Scripts);

            // Ten buttons, three whole ones a row at the least width: four rows when the panel opens.
            tools.Show();
            // Waits for the height of 33 that the panel has before it opens; the left press then
            // both runs the macro and opens the panel.
            Assert.True(Until(() => tools.Height == 33));
            Call(tools, "Btn_MouseDown", buttons[0], new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.Contains(FileFunction.MNTLS + Path.Combine(host.Dir, "MNTLS_a.v2.mcr") + "')", host.Scripts);
            Assert.Equal(400, tools.Width);
            // 4 * 36 + 50 = 194, the height expected for the four rows.
            Assert.Equal(4 * 36 + 50, tools.Height);
        }

        [Fact]
        public void J3_MapManageListsSearchesAndCopiesTextures()
        {
            string save = Path.Combine(host.Dir, "save"), found = Path.Combine(save, "found.png");
            // The found copy sits under a folder whose name holds a double quote, so the relink
            // script built from its path must escape that quote.
            string search = Path.Combine(host.Dir, "search"), moved = Path.Combine(search, "a\"b", "missing.png");
            Directory.CreateDirectory(Path.GetDirectoryName(moved));
            Directory.CreateDirectory(save);
            File.WriteAllText(found, "");
            File.WriteAllText(moved, "");
            host.Answers["贴图保存目录"] = save;
            // The action runs when the form sends getMax(). It plays the host reporting two
            // textures: one that exists and one under a folder that does not.
            host.On["getMax()"] = () =>
            {
                YJManage.mapManage.BeginAddTexture(2);
                YJManage.mapManage.AddTexture(1, found);
                YJManage.mapManage.AddTexture(2, Path.Combine(host.Dir, "old", "missing.png"));
                YJManage.mapManage.EndAddTexture();
            };
            var form = YJManage.mapManage = new MapManage();
            form.Show();
            // Show starts the scan; the count label reaching 2 means the callbacks have run.
            Assert.True(Until(() => Field<Label>(form, "lbCount").Text == "贴图：2"));
            Assert.Equal("丢失：1", Field<Label>(form, "lbMissing").Text);
            var textures = Field<ListBox>(form, "lbTextures");
            // The missing texture is expected first in the list, though it was added second.
            Assert.True(((BitmapTexture)textures.Items[0]).Missing);
            // A ctrl-click that takes away the only selection leaves the info label empty.
            textures.SelectedIndex = -1;
            Call(form, "lbTextures_MouseClick", textures, new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
            Assert.Equal("", Field<Label>(form, "lbText").Text);

            var folders = Field<ListBox>(form, "lbSearch");
            folders.Items.Add(search);
            folders.SelectedIndex = 0;
            // bt6 searches the selected folder by file name and relinks texture 2 through
            // postProcessReferences, with the quote in the found path written backslash-escaped.
            Field<ButtonEx>(form, "bt6").PerformClick();
            Assert.Contains($"maxOps.postProcessReferences #filename 2 \"{moved.Replace("\"", "\\\"")}\"", host.Scripts);

            Field<ButtonEx>(form, "bt7").PerformClick();
            // bt7 copies the textures that exist on disk into a 重置贴图 folder under the save folder.
            string copy = Path.Combine(save, "重置贴图");
            Assert.True(File.Exists(Path.Combine(copy, "found.png")));
            // A fresh MapManage must list the hand-added folder and the copy folder, in that
            // order, so the list outlives the form.
            Assert.Equal(new[] { search, copy }, Field<ListBox>(new MapManage(), "lbSearch").Items.Cast<string>());
        }

        [Fact]
        public void J4_RenderToolLinksSizesAndSendsRenders()
        {
            host.Answers["分辨率倍数"] = "1920";
            host.Answers["分辨率Y值"] = "1080";
            host.Answers["忽略辅助图释放空间提醒"] = "true";
            YJManage.UserName = "tester";
            var tool = YJManage.renderTool = new RenderTool();
            tool.Show();
            // With the 1920 and 1080 answers, the 1200 preset keeps that ratio: 1200 × 1080 / 1920
            // = 675. Math.Round allows for a decimal that is not exact.
            Field<FlowLayoutPanel>(tool, "fpl_1").Controls.Cast<ButtonEx>().First(b => b.Text == "1200").PerformClick();
            Assert.Equal(675, Math.Round(Field<UserNumericUpDown>(tool, "nud_height").Value));

            // Before any output path or option is set, a render press sends the alpha-layer close
            // but no max render.
            Field<ButtonEx>(tool, "btn_sx").PerformClick();
            Assert.Contains("EldaNia.Forms.Yj_Settings.Close_Alpha_Layer()", host.Scripts);
            Assert.DoesNotContain("max render", host.Scripts);

            // Armed before the check, because checking ck_guangzi opens GuangZiForm modally and
            // only this timer can answer it from inside that loop; it enters 12.5 and confirms.
            WhenOpen(f => f is GuangZiForm, f =>
            {
                Field<NumericUpDown>(f, "nudSize").Value = 12.5m;
                Field<Button>(f, "btnOk").PerformClick();
            });
            Field<CheckBoxEx>(tool, "ck_guangzi").Checked = true;
            Assert.True(tool.IsGuangZi);
            string output = Path.Combine(host.Dir, "out", "a.png");
            Directory.CreateDirectory(Path.GetDirectoryName(output));
            Field<TextBox>(tool, "tb_path").Text = output;
            Field<CheckBoxEx>(tool, "ck_tqdh").Checked = true;
            // Message boxes raised by render or send are answered with OK until boxes is disposed
            // after the send.
            var boxes = AnswerMessageBoxes();
            // Under the comma culture the expected scripts still hold 12.5 with a point. They also
            // hold True as .NET writes a bool, so numbers must reach the scripts without the
            // current culture.
            InCommaCulture(() => Field<ButtonEx>(tool, "btn_sx").PerformClick());
            // pass is the output path without .png, with each backslash doubled because it sits in
            // a string nested inside a quoted MAXScript string. Each extra output is pass plus its
            // own suffix.
            string pass = (Path.GetDirectoryName(output) + "\\a").Replace("\\", "\\\\");
            Assert.Contains($"EldaNia.Forms.Yj_Settings.Changes_Output_File(true,\"AdditionalRenderOutputs=#(\\\"{pass}.bmp\\\",\\\"{pass}.ZDeph 32 Bits.exr\\\",\\\"{pass}.Shadow 32 Bits.exr\\\",\\\"{pass}.Reflect & Refract 32 Bits.exr\\\")\")", host.Scripts);
            Assert.Contains($"EldaNia.Forms.Yj_Settings.Changes_Output_File(True,12.5,\"{Path.GetDirectoryName(output)}\\a.mcr\")", host.Scripts);
            Assert.Contains("max render", host.Scripts);

            // stem is the scene path without .max, joined with a backslash as the expected script
            // writes it.
            string scene = Path.Combine(host.Dir, "s1.max"), stem = host.Dir + "\\s1";
            File.WriteAllText(scene, "");
            var queue = Field<ListBox>(tool, "lb_file");
            queue.Items.Add(scene);
            queue.Items.Add(Path.Combine(host.Dir, "gone.max"));
            // Sent with two queued files, one of which does not exist. The expected script lists
            // the outputs of the existing scene and then the scene itself.
            Call(tool, "btn_send_1_Click", null, EventArgs.Empty);
            boxes.Dispose();
            Assert.Contains($"EldaNia.Forms.Yj_Settings.Relocate_and_write_file(AdditionalRenderOutputs=#(\"{stem}.bmp\",\"{stem}.ZDeph 32 Bits.exr\",\"{stem}.Shadow 32 Bits.exr\",\"{stem}.Reflect & Refract 32 Bits.exr\",\"{scene}\"))", host.Scripts);
        }

        [Fact]
        public void J5_ExportWritesTheSceneToSQLite()
        {
            var export = new Export();
            export.Show();
            host.Answers["ASPECT_RATIO_SCRIPT"] = "1.5";
            // The action plays the host sending two meshes and two materials back into the form
            // while the export script runs.
            host.On["EXPORT_SCENE_SCRIPT"] = () =>
            {
                export.Begin(2);
                var box = export.CreateMesh("Box 1", 1, 7);
                box.AddVert(1, 2, 3);
                box.AddVert(4, 5, 6);
                box.AddTriangle(0, 1, 0);
                box.AddNormal(0, 0, 1);
                box.AddUvs(0.5f, 1);
                export.UpdateBar();
                export.CreateMesh("B", 2, 8).AddVert(7, 8, 9);
                export.UpdateBar();
                // Wall's carries a quote into the SQL text. This six-argument CreateMat is
                // expected to store 255 as the fourth colour value, where Floor's seven-argument
                // call stores 4.
                export.CreateMat(7, "Wall's", "", 10, 20, 30);
                export.CreateMat(8, "Floor", "", 1, 2, 3, 4);
                export.End();
            };
            // Exported under the comma culture, yet the rows below must read 1.5 and 0.5 with a
            // point.
            InCommaCulture(() => Field<ButtonEx>(export, "exportButton").PerformClick());
            Assert.Equal("导出完成", Field<Label>(export, "MeshLabel").Text);

            // Pooling=False makes disposing the connection close the file, so no handle stays open
            // after the test.
            using (var db = new SqliteConnection("Data Source=EXPORT_DB_PATH;Pooling=False"))
            {
                db.Open();
                string Rows(string table) => string.Join(";", Query(db, "SELECT * FROM " + table));
                Assert.Equal("2", Rows("MeshCount"));
                Assert.Equal("1.5", Rows("AspectRatio"));
                Assert.Equal("7|Wall's|10|20|30|255;8|Floor|1|2|3|4", Rows("MatConfig"));
                Assert.Equal("1|Box 1|7;2|B|8", Rows("Poly_Mesh"));
                // Each vertex row is mesh id, index within the mesh, then x, y and z. B gets its
                // one vertex at index 0, and it has no triangle, normal or UV rows.
                Assert.Equal("1|0|1|2|3;1|1|4|5|6;2|0|7|8|9", Rows("Corner_Vertices"));
                // One row for each index of AddTriangle(0, 1, 0), each paired with 1.
                Assert.Equal("0|1;1|1;0|1", Rows("NGon_List"));
                Assert.Equal("1|0|0|1", Rows("Corner_Normals"));
                Assert.Equal("1|0.5|1", Rows("Corner_UVs"));
            }

            // The end-export button before any export has run.
            var early = new Export();
            early.Show();
            Field<ButtonEx>(early, "button2").PerformClick();
            Assert.Equal("场景导出完成", Field<Label>(early, "MeshLabel").Text);
        }

        /// <summary>
        /// Reads all rows of a query as strings, one string per row with its columns joined by |.
        /// Each value is converted with the invariant culture, so a float reads 1.5 in any culture.
        /// TakeWhile calls reader.Read once per row and stops at the first false. ToArray must run
        /// inside the using blocks, because the query is lazy and the reader is gone after them.
        /// </summary>
        internal static string[] Query(SqliteConnection db, string sql)
        {
            using (var command = db.CreateCommand())
            {
                command.CommandText = sql;
                using (var reader = command.ExecuteReader())
                    return Enumerable.Range(0, int.MaxValue).TakeWhile(_ => reader.Read())
                        .Select(_ => string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture)))).ToArray();
            }
        }

        [Fact]
        public void J6_Export2WritesTheBinaryScene()
        {
            // MAX_TEMP_DIR puts export.yj in the test folder; 0.01 is the unit scale, read second
            // from the file.
            host.Answers["MAX_TEMP_DIR"] = host.Dir;
            host.Answers["UNIT_TO_METER_SCRIPT"] = "0.01";
            var export = new Export2();
            export.Show();
            string shown = null;
            host.On[MAXSCRIPT.EXPORT2] = () =>
            {
                export.Begin(1);
                var mesh = export.CreateMesh("Box", 3, 1);
                export.UpdateBar();
                // Captured right after UpdateBar on one mesh of one: the labels must read the name
                // script plus Box, and 100.00%.
                shown = Field<Label>(export, "label2").Text + " " + Field<Label>(export, "label1").Text;
                mesh.AddVert(new float[] { 1, 2, 3 });
                mesh.AddTriangle(new[] { 0, 1, 2, 3, 4, 5 });
                mesh.AddChannels(new[] { 5, 2 });
                mesh.AddNormal(new float[] { 0, 0, 1 });
                mesh.AddUvs(new float[] { 0.5f, 1 });
                export.CreateMat(1, "Wall", "", 10, 20, 30);
                export.CreateCam("Camera001", 45, 1, 2, 3, 90, 0);
                export.End();
            };
            bool check = Control.CheckForIllegalCrossThreadCalls;
            // With cross-thread checks on, touching the form's controls from a worker thread
            // throws, so the click must keep its label updates on the UI thread.
            Control.CheckForIllegalCrossThreadCalls = true;
            try { Field<ButtonEx>(export, "button1").PerformClick(); }
            finally { Control.CheckForIllegalCrossThreadCalls = check; }
            Assert.Equal(MAXSCRIPT.GETNAMEBYID + "Box 100.00%", shown);

            using (var r = new BinaryReader(File.OpenRead(Path.Combine(host.Dir, "export.yj"))))
            {
                // Read order: 1, the unit scale, then one camera with its name and six floats.
                // Next comes one material with its name, id, an empty texture name and four colour
                // bytes, and then the mesh.
                Assert.Equal(1, r.ReadInt32());
                Assert.Equal(0.01f, r.ReadSingle());
                Assert.Equal(1, r.ReadInt32());
                Assert.Equal("Camera001", r.ReadString());
                Assert.Equal(new[] { 45f, 1, 2, 3, 90, 0 }, Enumerable.Range(0, 6).Select(_ => r.ReadSingle()));
                Assert.Equal(1, r.ReadInt32());
                Assert.Equal("Wall", r.ReadString());
                Assert.Equal(1, r.ReadInt32());
                Assert.Equal("", r.ReadString());
                Assert.Equal(new byte[] { 10, 20, 30, 255 }, r.ReadBytes(4));
                Assert.Equal("Box", r.ReadString());
                Assert.Equal(new[] { 3, 1, 1, 3 }, Enumerable.Range(0, 4).Select(_ => r.ReadInt32()));
                Assert.Equal(new[] { 1f, 2, 3 }, Enumerable.Range(0, 3).Select(_ => r.ReadSingle()));
                // Two face groups, one for channel 5 and one for channel 2, each a count of 3 and
                // its three indices, in the form InitTriangle builds. The trailing 3 counts the
                // normal's floats.
                Assert.Equal(new[] { 2, 3, 0, 1, 2, 3, 3, 4, 5, 3 }, Enumerable.Range(0, 10).Select(_ => r.ReadInt32()));
                Assert.Equal(new[] { 0f, 0, 1 }, Enumerable.Range(0, 3).Select(_ => r.ReadSingle()));
                // 2 counts the UV floats; the last assert proves that nothing follows them.
                Assert.Equal(2, r.ReadInt32());
                Assert.Equal(new[] { 0.5f, 1 }, Enumerable.Range(0, 2).Select(_ => r.ReadSingle()));
                Assert.Equal(r.BaseStream.Length, r.BaseStream.Position);
            }
        }

        [Fact]
        public void J7_UnityExportAppendsRepeatedKeys()
        {
            var form = new ExportDataToUnity();
            form.Show();
            string file = Path.Combine(host.Dir, "data.json");
            Field<TextBox>(form, "exportLocation").Text = file;
            // Three Create calls, the second repeating a. The JSON must append 3 to a's array and
            // list a and b once each in co, in first-seen order, with floats written as 1.0.
            host.On["EXPORT_UNITY_DATA_SCRIPT"] = () =>
            {
                form.Create("a", new float[] { 1, 2 });
                form.Create("a", new float[] { 3 });
                form.Create("b", new float[] { 4 });
            };
            var boxes = AnswerMessageBoxes();
            Field<Button>(form, "exportButton").PerformClick();
            boxes.Dispose();
            Assert.Equal("{\"co\":[\"a\",\"b\"],\"a\":[1.0,2.0,3.0],\"b\":[4.0]}", File.ReadAllText(file));

            // The static JsonFile is what a new form shows in its location box.
            ExportDataToUnity.JsonFile = file;
            var again = new ExportDataToUnity();
            again.Show();
            Assert.Equal(file, Field<TextBox>(again, "exportLocation").Text);
        }

        [Fact]
        public void J8_SignInRefusedKeepsRenderToolClosed()
        {
            // Points the server setting at Host's local python http.server, which only serves the
            // files of the ServerFolder.
            host.UseServer();
            var yj = Plugin();
            YJManage.IsLogin = false;
            YJManage.renderTool = null;
            // Not signed in, so ShowRenderTool opens no tool. Instead a script with the login URL
            // is sent, carrying this machine's MAC address from Tool.GetMac; the test waits for
            // it.
            yj.ShowRenderTool();
            Assert.Null(YJManage.renderTool);
            Assert.True(Until(() => host.Scripts.Any(s => s.Contains("'" + IniFile.New().GetIniValue("SERVER", "Url") + "登录/index.php?m=Admin&c=login&a=login_id&user=passe&mac=" + Tool.GetMac() + "'"))));

            // A stored key that the server does not accept: CheckLogin returns false and clears
            // both the key and Tool.UserInfo.
            IniFile.New().SetIniValue("USER", "Key", "abc@12345678");
            Assert.False(Await(YJManage.CheckLogin()));
            Assert.Equal("", IniFile.New().GetIniValue("USER", "Key"));
            Assert.Equal("", Tool.UserInfo);
        }

        [Fact]
        public void J9_UpdateCheckReadsOnlineAndLocalVersions()
        {
            host.UseServer();
            string plugin = Path.Combine(ServerFolder, "YJCloud", "Plugin");
            // The online version and info must equal the served text files exactly, with nothing
            // trimmed.
            Assert.Equal(File.ReadAllText(Path.Combine(plugin, "online.txt")), Await(YJManage.GetOnlineVersion()));
            Assert.Equal(File.ReadAllText(Path.Combine(plugin, "info.txt")), Await(YJManage.GetOnlineInfo()));
            // Writes to the current user's real registry on the machine running the test.
            Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\微媒\yj\Setup").SetValue("Version", "1.0.7");
            Assert.Equal("1.0.7", YJManage.GetLocalVersion());
        }

        [Fact]
        public void J10_EncryptedScriptDecryptsBehindSignIn()
        {
            // Changes TEMP for the whole test process, so temp paths taken from here on fall in
            // the test folder.
            Environment.SetEnvironmentVariable("TEMP", host.Dir);
            // Decryption sits behind sign-in, so the static flag is set first.
            YJManage.IsLogin = true;
            var yj = Plugin();
            string plain = Path.Combine(host.Dir, "plain.ms");
            File.WriteAllText(plain, "print \"hello\"");
            yj.EncryptData(plain, Path.Combine(host.Dir, "script.mse"));
            Assert.NotEqual(File.ReadAllBytes(plain), File.ReadAllBytes(Path.Combine(host.Dir, "script.mse")));

            // The answer is a letter, @, then data: M with the path of the decrypted copy, or L
            // with a message. The limit of 2 on Split keeps any @ inside the path.
            var answer = Await(yj.DecraptData(host.Dir + "\\script.mse")).Split(new[] { '@' }, 2);
            Assert.Equal("M", answer[0]);
            Assert.Equal(File.ReadAllBytes(plain), File.ReadAllBytes(answer[1]));
            // With an explicit key, a missing file still gives the fixed L@ message.
            Assert.Equal("L@File not exist!", Await(yj.DecraptData(host.Dir + "\\none.mse", "12345678")));

            // A file that is not encrypted with the key is refused, and the run shows why.
            File.WriteAllText(Path.Combine(host.Dir, "bad.mse"), "not encrypted");
            Assert.StartsWith("L@", Await(yj.DecraptData(host.Dir + "\\bad.mse")));
            // The failure reaches the host as a messagebox script; the test waits for it.
            yj.YJ_RunMse(host.Dir + "\\bad.mse", "12345678");
            Assert.True(Until(() => host.Scripts.Any(s => s.StartsWith("messagebox @\""))));
        }
    }
}
