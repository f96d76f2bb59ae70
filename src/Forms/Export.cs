/*
 * Exports a scene into a SQLite database file while showing progress. The export button deletes
 * any old file at the fixed path, opens a new helper, and runs a script command. Begin, CreateMesh
 * and CreateMat gather table statements, meshes and materials, and the three Begin/UpdateBar pairs
 * drive the total, object and material progress bars. End turns the materials and each mesh into
 * SQL, adds them to the same shared list, runs the whole list as one batch and closes the
 * database. End needs the helper that the export button creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using EldaNia.Code;
using EldaNia.Data;
using EldaNia.ExportClass;
using EldaNiaServices;
using MaxCustomControls;
using System.IO;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using EldaNiaControlLibrary;

namespace EldaNia.Forms
{
    public class Export : MaxForm
    {
        string path;
        SQLiteHelper helper;
        /// <summary>
        /// Holds statements from Begin, End and each Mesh.WriteData, in that order, until End runs
        /// them as one batch.
        /// </summary>
        List<string> sqllist;
        List<Mesh> MeshList;
        List<Material> MaterialList;
        IContainer components = null;
        private ButtonEx exportButton;
        private ProgressBar totalprogress;
        private Label label1;
        private Label MeshLabel;
        private ProgressBar objprogress;
        private ProgressBar matprogress;
        private ButtonEx button2;

        public Export()
        {
            InitializeComponent();
            path = "EXPORT_DB_PATH";
            sqllist = new List<string>();
            MeshList = new List<Mesh>();
            MaterialList = new List<Material>();
        }
        void ExportButtonClick(object a, EventArgs b)
        {
            // Clears the old file so that Begin's MeshCount and AspectRatio tables, which are
            // created without IF NOT EXISTS, do not meet copies from an earlier export.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            helper = ExportData.New(path);
            Command.Execute("EXPORT_SCENE_SCRIPT", false);
            // Turning the button off stops a second export from starting on the same helper and
            // statement list.
            exportButton.Enabled = false;
        }
        /// <summary>
        /// 开始向数据库写入数据
        /// </summary>
        /// <param name="MeshCount">Mesh数量</param>
        public void Begin(int MeshCount)
        {
            float aspectRatio = Command.GetFloat("ASPECT_RATIO_SCRIPT", false);

            sqllist.Add(string.Format(
                "CREATE TABLE MeshCount ( ModelCount INTEGER NOT NULL ); INSERT INTO MeshCount(ModelCount) VALUES ({0});", 
                MeshCount
                )
            );
            // InvariantCulture keeps a dot as the decimal sign, so 1.5 becomes "1.5" and not
            // "1,5", which SQL would read as two values.
            sqllist.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "CREATE TABLE AspectRatio ( AspectRatio FLOAT NOT NULL ); INSERT INTO AspectRatio(AspectRatio) VALUES ({0});",
                aspectRatio
                )
            );
            // UpdateBar adds 1 by default, so the bar is full after MeshCount calls; a value above
            // Maximum makes ProgressBar throw ArgumentOutOfRangeException.
            totalprogress.Maximum = MeshCount;
            totalprogress.Value = 0;
        }
        /// <summary>
        /// The mesh is returned so the caller can fill it; its SQL is only written later, when End
        /// calls WriteData.
        /// </summary>
        public Mesh CreateMesh(string MeshName, int id, int matid)
        {
            var obj = new Mesh(MeshName, id, matid);
            MeshList.Add(obj);
            return obj;
        }
        public void CreateMat(int matid, string matname, string TexFileName, byte r, byte g, byte b, byte a = 255)
        {
            // Alpha defaults to 255, which is opaque; the row itself is only queued in End.
            MaterialList.Add(new Material(matid, matname, TexFileName, r, g, b, a));
        }
        /// <summary>
        /// 更新总进度条
        /// </summary>
        public void UpdateBar(int v = 1)
        {
            totalprogress.Value += v;
        }
        public void Begin2(int count)
        {
            objprogress.Maximum = count;
        }
        public void UpdateBar2(int v)
        {
            objprogress.Value = v;
        }
        public void Begin3(int count)
        {
            // Before the material bar starts, the object bar is forced to full, whatever value
            // UpdateBar2 last gave it.
            objprogress.Value = objprogress.Maximum;
            matprogress.Maximum = count;
        }
        public void UpdateBar3(int v)
        {
            matprogress.Value = v;
        }
        /// <summary>
        /// 结束
        /// </summary>
        public void End()
        {
            // Materials are queued before meshes, and all statements run in a single
            // ExecuteNonQueryBatch call. MatConfig uses IF NOT EXISTS because its CREATE statement
            // is repeated for every material.
            try
            {
                //开始导出材质数据
                foreach (var d in MaterialList)
                {
                    // Quotes in the name are doubled to stay inside the SQL string literal.
                    sqllist.Add(string.Format(
                        "CREATE TABLE IF NOT EXISTS MatConfig ( Id INTEGER NOT NULL PRIMARY KEY, Name NVARCHAR(64) NOT NULL,R FLOAT NOT NULL,G FLOAT NOT NULL,B FLOAT NOT NULL,A FLOAT NOT NULL); INSERT INTO MatConfig(Id,Name,R,G,B,A) VALUES ({0},'{1}',{2},{3},{4},{5});",
                        d.ID,(d.Name ?? "").Replace("'", "''"),d.Diffuse.R,d.Diffuse.G,d.Diffuse.B,d.Diffuse.A)
                    );
                }
                //开始导出Mesh数据
                foreach (var mesh in MeshList)
                {
                    // WriteData gets the shared list by ref and adds its own statements to it.
                    mesh.WriteData(ref sqllist);
                }

                var sw = new Stopwatch();
                sw.Start();
                helper.ExecuteNonQueryBatch(sqllist);
                sw.Stop();
                var c = sw.Elapsed;
                // Dividing the milliseconds by 1000 gives seconds with a fraction, for example
                // 2500 ms prints 2.5.
                Command.Print($"本次导出耗时：{c.TotalMilliseconds/1000}秒");
            }
            catch (Exception e)
            {
                // A failure shows the error text and turns off both buttons; the return skips the
                // success text, but the finally block still runs.
                MeshLabel.Text = "导出失败";
                label1.Text = "";
                exportButton.Enabled = button2.Enabled = false;
                return;
            }
            finally
            {
                // The database is closed after success and after failure alike.
                helper.CloseDb();
            }
            MeshLabel.Text = "导出完成";
            label1.Text = "";
            exportButton.Enabled = button2.Enabled = false;
        }
        void Export_Shown(object a, EventArgs b)
        {
            this.BackColor = Color.FromArgb(40, 40, 40);
        }
        void EndButtonClick(object a, EventArgs b)
        {
            Command.Execute("END_EXPORT_SCRIPT", false);
            // The null check covers a click on the end button before any export has created the
            // helper.
            helper?.CloseDb();
            MeshLabel.Text = "场景导出完成";
            // Only the meshes are cleared here; materials and queued statements stay in their
            // lists.
            MeshList.Clear();
            exportButton.Enabled = button2.Enabled = false;
        }
        void Export_Load(object a, EventArgs b)
        {
            Location = Tool.GetPointFromIni("Export");
        }
        void ExportFormClosing(object a, FormClosingEventArgs b)
        {
            // Saves the window position so that Export_Load can restore it the next time the form
            // opens.
            Tool.SetPointFromIni("Export", this.Location);
            try
            {
                // The empty catch hides the NullReferenceException raised when no export ever
                // created the helper, and any error from closing a database again.
                helper.CloseDb();
            }
            catch (Exception e) { }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        void InitializeComponent()
        {
            this.exportButton = new EldaNiaControlLibrary.ButtonEx();
            this.totalprogress = new System.Windows.Forms.ProgressBar();
            this.MeshLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.objprogress = new System.Windows.Forms.ProgressBar();
            this.matprogress = new System.Windows.Forms.ProgressBar();
            this.button2 = new EldaNiaControlLibrary.ButtonEx();
            this.SuspendLayout();
            // 
            // exportButton
            // 
            this.exportButton.EnterBackColor = System.Drawing.Color.Orange;
            this.exportButton.EnterForeColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.exportButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.exportButton.FlatAppearance.BorderSize = 0;
            this.exportButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.exportButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.exportButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.exportButton.HoverBackColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.exportButton.HoverForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.exportButton.Location = new System.Drawing.Point(283, 132);
            this.exportButton.Name = "exportButton";
            this.exportButton.PressBackColor = System.Drawing.Color.AliceBlue;
            this.exportButton.PressForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.exportButton.Radius = 10;
            this.exportButton.Size = new System.Drawing.Size(60, 20);
            this.exportButton.TabIndex = 0;
            this.exportButton.Text = "场景导出";
            this.exportButton.UseVisualStyleBackColor = true;
            this.exportButton.Click += new System.EventHandler(this.ExportButtonClick);
            // 
            // totalprogress
            // 
            this.totalprogress.Location = new System.Drawing.Point(6, 9);
            this.totalprogress.Margin = new System.Windows.Forms.Padding(0);
            this.totalprogress.Name = "totalprogress";
            this.totalprogress.Size = new System.Drawing.Size(420, 5);
            this.totalprogress.TabIndex = 1;
            // 
            // MeshLabel
            // 
            this.MeshLabel.AutoSize = true;
            this.MeshLabel.Location = new System.Drawing.Point(374, 75);
            this.MeshLabel.Name = "MeshLabel";
            this.MeshLabel.Size = new System.Drawing.Size(11, 12);
            this.MeshLabel.TabIndex = 2;
            this.MeshLabel.Text = "...";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(11, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "...";
            // 
            // objprogress
            // 
            this.objprogress.Location = new System.Drawing.Point(6, 33);
            this.objprogress.Margin = new System.Windows.Forms.Padding(0);
            this.objprogress.Name = "objprogress";
            this.objprogress.Size = new System.Drawing.Size(420, 3);
            this.objprogress.TabIndex = 4;
            // 
            // matprogress
            // 
            this.matprogress.Location = new System.Drawing.Point(6, 55);
            this.matprogress.Margin = new System.Windows.Forms.Padding(0);
            this.matprogress.Name = "matprogress";
            this.matprogress.Size = new System.Drawing.Size(420, 3);
            this.matprogress.TabIndex = 5;
            // 
            // button2
            // 
            this.button2.EnterBackColor = System.Drawing.Color.Orange;
            this.button2.EnterForeColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.button2.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.button2.FlatAppearance.BorderSize = 0;
            this.button2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.HoverBackColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.button2.HoverForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.button2.Location = new System.Drawing.Point(366, 132);
            this.button2.Name = "button2";
            this.button2.PressBackColor = System.Drawing.Color.AliceBlue;
            this.button2.PressForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.button2.Radius = 10;
            this.button2.Size = new System.Drawing.Size(60, 20);
            this.button2.TabIndex = 6;
            this.button2.Text = "导出结束";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.EndButtonClick);
            // 
            // Export
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 179);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.matprogress);
            this.Controls.Add(this.objprogress);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.MeshLabel);
            this.Controls.Add(this.totalprogress);
            this.Controls.Add(this.exportButton);
            this.Name = "Export";
            this.Text = "Export";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportFormClosing);
            this.Load += new System.EventHandler(this.Export_Load);
            this.Shown += new System.EventHandler(this.Export_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
