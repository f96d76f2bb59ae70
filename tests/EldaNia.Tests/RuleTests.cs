/*
 * Checks the smaller rules that the jobs depend on, one plug-in class at a time. It covers file
 * search, the settings file, window positions, texture relinking, SQL batches, render presets, the
 * photon dialog and script escaping. It also covers face grouping, vector parsing, binary mesh
 * output and a thread latch. Each test gets its own Host, so settings and scripts start empty.
 * Asserts read the recorded Scripts, private fields through Field, or the files written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EldaNia.Code;
using EldaNia.Data;
using EldaNia.ExportClass;
using EldaNia.Forms;
using EldaNiaControlLibrary;
using EldaNiaServices;
using Microsoft.Data.Sqlite;
using Xunit;
using static EldaNia.Tests.Host;

namespace EldaNia.Tests
{
    /// <summary>The rules, branches and error paths that the jobs rest on.</summary>
    public class RuleTests
    {
        readonly Host host = new Host();

        [Fact]
        public void SearchFile_GivesEmptyWhenNothingMatches()
        {
            File.WriteAllText(Path.Combine(host.Dir, "other.png"), "");
            // A file with another name in the folder is no match; the answer is the empty string,
            // not null.
            Assert.Equal("", new SearchFile().GetFile(host.Dir, "t.png"));
        }

        [Fact]
        public void IniFile_KeysCanBeDeletedWhileWalkedAndTheRestSurvives()
        {
            var ini = IniFile.New();
            ini.SetIniValue("搜索目录列表", "0", @"C:\a");
            // A value holding = must read back whole.
            ini.SetIniValue("搜索目录列表", "1", @"D:\b=c");
            ini.SetIniValue("USER", "Key", "k");
            Assert.Equal(@"D:\b=c", IniFile.New().GetIniValue("搜索目录列表", "1"));

            ini = IniFile.New();
            // Every key is deleted during the walk over GetKeys. This must not throw, the section
            // must end empty, the USER section must survive, and a missing key must read as empty.
            foreach (var pair in ini.GetKeys("搜索目录列表"))
                ini.DeleteKey("搜索目录列表", pair.Key);
            Assert.Empty(IniFile.New().GetKeys("搜索目录列表"));
            Assert.Equal("k", IniFile.New().GetIniValue("USER", "Key"));
            Assert.Equal("", IniFile.New().GetIniValue("USER", "None"));
        }

        [Fact]
        public void WindowPosition_SurvivesReopening()
        {
            var form = new Export();
            form.Show();
            // Moved after Show and saved on Close; the next Export must open at the same point.
            form.Location = new Point(321, 123);
            form.Close();
            var again = new Export();
            again.Show();
            Assert.Equal(new Point(321, 123), again.Location);
        }

        [Fact]
        public void Refresh_PrefersTheBitmapLibraryFolder()
        {
            string library = Path.Combine(host.Dir, "MaterialLibrary.2016.Bitmaps", "x");
            Directory.CreateDirectory(library);
            File.WriteAllText(Path.Combine(host.Dir, "t.png"), "");
            File.WriteAllText(Path.Combine(library, "t.png"), "");
            // The stored path is gone. Of the two t.png files, the one under the
            // MaterialLibrary.2016.Bitmaps tree must win over the one directly in the search
            // folder. The new path reaches the host as a script naming handle 7.
            var texture = new BitmapTexture(new IntPtr(7), Path.Combine(host.Dir, "gone", "t.png"), "Bitmap");
            texture.Refresh(host.Dir);
            Assert.Equal(Path.Combine(library, "t.png"), texture.FileName);
            Assert.False(texture.Missing);
            Assert.Contains($"(getTimeControllers 7)[1].filenames[1] =\"{Path.Combine(library, "t.png")}\"", host.Scripts);
        }

        [Fact]
        public void Batch_ReadsMeshNumbersInTheCurrentCultureAndIsAllOrNothing()
        {
            string file = Path.Combine(host.Dir, "scene.db");
            var helper = ExportData.New(file);
            // Written under the comma culture, the vertex must still come back from the database
            // as 1.5 and -2.25.
            InCommaCulture(() =>
            {
                var mesh = new Mesh("m", 1, 4);
                mesh.AddVert(1.5f, -2.25f, 3);
                var list = new List<string>();
                mesh.WriteData(ref list);
                helper.ExecuteNonQueryBatch(list);
            });
            // One bad statement fails the whole batch: its valid insert of mesh 9 must not be
            // kept, so Poly_Mesh holds only mesh 1.
            Assert.ThrowsAny<SqliteException>(() => helper.ExecuteNonQueryBatch(new List<string> { "INSERT INTO Poly_Mesh VALUES (9,'x',9)", "NOT SQL" }));
            // Closed before the file is opened again below.
            helper.CloseDb();

            using (var db = new SqliteConnection("Data Source=" + file + ";Pooling=False"))
            {
                db.Open();
                Assert.Equal(new[] { "1|0|1.5|-2.25|3" }, JobTests.Query(db, "SELECT * FROM Corner_Vertices"));
                Assert.Equal(new[] { "1|m|4" }, JobTests.Query(db, "SELECT * FROM Poly_Mesh"));
            }
        }

        [Fact]
        public void Settings_GiveTheRenderToolItsPresetsOnTheNextOpening()
        {
            host.Answers["分辨率倍数"] = "1920";
            host.Answers["分辨率Y值"] = "1080";
            string[] Presets(RenderTool tool, string panel) => Field<FlowLayoutPanel>(tool, panel).Controls.Cast<Control>().Select(c => c.Text).ToArray();
            // With no saved presets, the width panel shows Config.btn_w_names.
            Assert.Equal(Config.btn_w_names, Presets(new RenderTool(), "fpl_1"));

            var settings = new YJ_Seting(0);
            settings.Show();
            // Saved widths are comma-separated, and each becomes a button in the next RenderTool;
            // the size text goes to fpl_other.
            Field<TextBox>(settings, "tbW").Text = "640,1280";
            Field<TextBox>(settings, "tbWH").Text = "1024x768";
            Field<Button>(settings, "btnSave").PerformClick();
            var next = new RenderTool();
            Assert.Equal(new[] { "640", "1280" }, Presets(next, "fpl_1"));
            Assert.Equal(new[] { "1024x768" }, Presets(next, "fpl_other"));
        }

        [Fact]
        public void PhotonDialog_CancelTurnsThePhotonBoxOff()
        {
            host.Answers["分辨率倍数"] = "1920";
            host.Answers["分辨率Y值"] = "1080";
            YJManage.UserName = "tester";
            var tool = YJManage.renderTool = new RenderTool();
            tool.Show();
            // Cancelling the photon dialog must undo the check that opened it.
            WhenOpen(f => f is GuangZiForm, f => Field<Button>(f, "btnCancel").PerformClick());
            var photon = Field<CheckBoxEx>(tool, "ck_guangzi");
            photon.Checked = true;
            Assert.False(photon.Checked);
            Assert.False(tool.IsGuangZi);
        }

        [Fact]
        public void ExecuteMaxscript_EscapesThePathIntoAString()
        {
            var form = new MapManage();
            form.ExecuteMaxscript("C:\\a\"b");
            form.ExecuteMaxscript(null);
            // Input C:\a"b becomes a = "C:\\a\"b": the backslash is doubled and the quote escaped.
            // Null gives a = "".
            Assert.Equal(new[] { "a = \"C:\\\\a\\\"b\"", "a = \"\"" }, host.Scripts.Where(s => s.StartsWith("a = ")));
        }

        [Fact]
        public void InitTriangle_GroupsFacesByMaterialInFirstSeenOrder()
        {
            var faces = Enumerable.Range(10, 9).ToList();
            var ids = new[] { 5, 2, 5 };
            // Faces 10 to 18, three indices each, with ids 5, 2, 5. Group 5, seen first, takes
            // 10-12 and 16-18, and group 2 takes 13-15. Output is the group count 2, then each
            // group's index count and its indices.
            var expected = new[] { 2, 6, 10, 11, 12, 16, 17, 18, 3, 13, 14, 15 };
            Assert.Equal(expected, new Mesh2("m", 1, 1).InitTriangle(faces, ids));
            Assert.Equal(expected, new Mesh3("m", 1, 1).InitTriangle(faces, ids));
        }

        [Fact]
        public void VectorParse_AcceptsBracedOrBareAndRefusesOtherCounts()
        {
            // Braces are optional, and a wrong count gives null rather than an error. Text that is
            // not a number throws FormatException, and ToString output parses back.
            Assert.Equal(2f, Vector2.Parse("{1,2}").Y);
            Assert.Equal(1f, Vector2.Parse("1,2").X);
            Assert.Null(Vector2.Parse("1,2,3"));
            Assert.Equal(3f, Vector3.Parse("{1,2,3}").Z);
            Assert.Null(Vector3.Parse("1,2"));
            Assert.Throws<FormatException>(() => Vector3.Parse("a,b,c"));
            Assert.Equal(1f, Vector2.Parse(new Vector2(1, 2).ToString()).X);
            Assert.Equal(1f, Vector3.Parse(new Vector3(1, 2, 3).ToString()).X);
        }

        [Fact]
        public void Mesh3_CountsItsFacesSoNormalsAndUvsReadBack()
        {
            // One vertex, one triangle, one normal and one UV pair. After skipping the vertex and
            // normal floats, the reads must land on the UV count 2, so every count before it must
            // match what was added.
            var mesh = new Mesh3("m", 4, 2);
            mesh.AddVert(new float[] { 1, 2, 3 });
            mesh.AddTriangle(new[] { 0, 0, 0 });
            mesh.AddNormal(new float[] { 0, 0, 1 });
            mesh.AddUvs(new float[] { 0.5f, 1 });
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            mesh.WriteData(ref writer);
            stream.Position = 0;
            var r = new BinaryReader(stream);
            Assert.Equal("m", r.ReadString());
            Assert.Equal(new[] { 4, 1, 2, 3 }, Enumerable.Range(0, 4).Select(_ => r.ReadInt32()));
            r.ReadBytes(3 * 4);
            Assert.Equal(new[] { 3, 0, 0, 0, 3 }, Enumerable.Range(0, 5).Select(_ => r.ReadInt32()));
            r.ReadBytes(3 * 4);
            Assert.Equal(2, r.ReadInt32());
            Assert.Equal(new[] { 0.5f, 1 }, Enumerable.Range(0, 2).Select(_ => r.ReadSingle()));
        }

        [Fact]
        public void Latch_ReleasesOnlyAfterEveryThreadSignals()
        {
            int done = 0;
            // Three work items each sleep, count and signal. WaitAll must not return until all
            // three have signalled, so done reads 3.
            using (var latch = new MutipleThreadResetEvent(3))
            {
                for (int i = 0; i < 3; i++)
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        Thread.Sleep(20);
                        Interlocked.Increment(ref done);
                        latch.SetOne();
                    });
                latch.WaitAll();
            }
            Assert.Equal(3, done);
        }
    }
}
