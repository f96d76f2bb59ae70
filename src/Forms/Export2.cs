/*
 * Collects scene data that a script pushes in through public calls, writes it to one binary file
 * in the temp directory, and shows progress in a small form. A button starts the script, which
 * then calls Begin, then CreateMesh, CreateMat, CreateCam and UpdateBar as it goes, and last End.
 * Begin opens the stream and writes the header. End appends cameras, materials and meshes in that
 * order, then closes the stream. The writer and file fields are shared by Begin, End and
 * FormClosing, so End depends on Begin having run first.
 */
using MaxCustomControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using YjMaxscriptCommand;
using EldaNia.Code;
using EldaNia.ExportClass;
using EldaNiaControlLibrary;
using EldaNiaServices;

namespace EldaNia.Forms
{
    public class Export2 : MaxForm
    {
        /// <summary>
        /// Set by Begin and closed by End or FormClosing; until Begin runs it is null.
        /// </summary>
        private System.IO.FileStream file;

        private System.IO.BinaryWriter writer;

        private List<EldaNia.ExportClass.Camera> CamList;

        private string filepath;

        private List<EldaNia.ExportClass.Mesh2> MeshList;

        private List<EldaNia.ExportClass.Material> MaterialList;

        private System.ComponentModel.IContainer components;

        private ButtonEx button1;

        private ProgressBar progressBar1;

        private Label label1;

        private Label label2;

        private ButtonEx button2;

        public Export2()
        {
            CamList = new List<EldaNia.ExportClass.Camera>();
            // Fixed when the form is built, so every export from this form writes to the same
            // path.
            filepath = MAXSCRIPT.MXS.Globaldir_maxtemp + "\\export.yj";
            MeshList = new List<Mesh2>();
            MaterialList = new List<Material>();
            InitializeComponent();
        }

        /// <summary>
        /// Deletes any earlier file first.
        /// </summary>
        private void ButtonEx1_Click(object sender, EventArgs e)
        {
            if (File.Exists(filepath)) File.Delete(filepath);
            Command.Execute(MAXSCRIPT.EXPORT2, false);
            // End disables both buttons as well, so after an export neither button can be pressed
            // again on this instance.
            button1.Enabled = false;
        }

        public void ResetState()
        {

        }

        /// <summary>
        /// Returns the second element of Triangles; an array with fewer than two elements throws.
        /// </summary>
        public int AddTriangle(int MatID, int[] Triangles)
        {
            return Triangles[1];
        }

        public void Begin(int MeshCount)
        {
            float ui_len = Command.GetFloat(MAXSCRIPT.UNITTOM, false);
            // The stream stays open across the script's calls and is closed by End or by closing
            // the form. Create truncates, so a shorter export leaves no old bytes at the end.
            file = new System.IO.FileStream(filepath, FileMode.Create);
            writer = new System.IO.BinaryWriter(file);
            // The header is an int mesh count followed by a float unit scale, each four bytes,
            // eight bytes in all.
            writer.Write(MeshCount);
            writer.Write(ui_len);
            // The bar counts the script's UpdateBar steps up to MeshCount; End resets it to count
            // meshes written.
            progressBar1.Maximum = MeshCount;
            progressBar1.Value = 0;
        }

        public EldaNia.ExportClass.Mesh2 CreateMesh(
            string MeshName, 
            int id, 
            int matid)
        {
            EldaNia.ExportClass.Mesh2 mesh = new EldaNia.ExportClass.Mesh2(MeshName, id, matid);
            // Invoke runs the label update on the form's thread and waits for it, while the list
            // add below runs on the caller's thread.
            Invoke(
                (Action)(() =>
                    {
                        label2.Text = 
                        MAXSCRIPT.GETNAMEBYID
                        +
                         MeshName;
                    })
                );
            // List order is the order in which End writes the meshes.
            MeshList.Add(mesh);
            return mesh;
        }

        public void CreateMat(
            int matid,
            string matname,
            string TexFileName,
            byte r,
            byte g,
            byte b,
            byte a = 255)
        {
            // Kept until End, which writes each as name, ID, texture name, then R, G, B, A bytes;
            // BinaryWriter prefixes each string with its length.
            MaterialList.Add(new Material(matid, matname, TexFileName, r, g, b, a));
        }

        public void CreateCam(
            string camName,
            float fov,
            float x, float y, float z,
            float anglex, float angley)
        {
            EldaNia.ExportClass.Camera cam = new EldaNia.ExportClass.Camera(camName, fov, x, y, z, anglex, angley);
            CamList.Add(cam);
        }

        public void UpdateBar(int v = 1)
        {
            Invoke(
                (Action)(() =>
                    {
                        // For example, Value 3 with Maximum 8 gives label text "37.50%";
                        // ProgressBar throws if Value passes Maximum.
                        progressBar1.Value += v;
                        label1.Text = 
                        (
                        ((float)progressBar1.Value / progressBar1.Maximum) * 100
                        )
                        .ToString("F2") + 
                        "%";
                    })
                );
        }

        public void End()
        {
            progressBar1.Value = 0;
            progressBar1.Maximum = MeshList.Count;
            try
            {
                // Cameras and materials each get a count before their records. Meshes get none
                // here; the MeshCount written by Begin stands for them, so it should equal the
                // number of CreateMesh calls.
                writer.Write(CamList.Count);
                foreach (EldaNia.ExportClass.Camera C in CamList)
                    C.WriteData(ref writer);

                writer.Write(MaterialList.Count);
                foreach (EldaNia.ExportClass.Material M in MaterialList)
                {
                    writer.Write(M.Name);
                    writer.Write(M.ID);
                    writer.Write(M.TexFileName);
                    writer.Write(M.Diffuse.R);
                    writer.Write(M.Diffuse.G);
                    writer.Write(M.Diffuse.B);
                    writer.Write(M.Diffuse.A);
                }
                
                foreach (Mesh2 M in MeshList)
                {
                    M.WriteData(ref writer);
                    progressBar1.Value += 1;
                }
                
            }
            catch (Exception)
            {
                label1.Text = MAXSCRIPT.ERROR;
                label2.Text = "";
                button2.Enabled = button1.Enabled = false;
                // Rethrows after the error text is shown, and the finally block still closes the
                // stream.
                throw;
            }
            finally
            {
                writer.Close();
                file.Close();
            }
            label1.Text = MAXSCRIPT.FINISHENG;
            label2.Text = "";
            button2.Enabled = button1.Enabled = false;
        }

        private void Export2_Shown(object sender, EventArgs e)
        {
            this.BackColor = Color.FromArgb(40, 40, 40);
        }

        private void ButtonEx2_Click(object sender, EventArgs e)
        {
            Command.Execute(MAXSCRIPT.TESTEXPORT, false);
            label1.Text = MAXSCRIPT.TESTEXPORTINFO;
            // Meshes made by the test run are dropped, while cameras and materials stay in their
            // lists.
            MeshList.Clear ();
            button2.Enabled = button1.Enabled = false;
        }

        private void Export2_Load(object sender, EventArgs e)
        {
            // The position is loaded from and saved to the ini under the same key that the
            // designer also uses as the window title.
            Location = EldaNiaServices.Tool.GetPointFromIni(CONST.EXPORT2POINT);
        }

        private void Export2_FormClosing(object sender, FormClosingEventArgs e)
        {
            EldaNiaServices.Tool.SetPointFromIni(CONST.EXPORT2POINT, Location);

            // Errors are ignored here, which covers a form closed before Begin ever opened the
            // stream.
            try
            {
                writer.Close();
                file.Close();
            }
            catch
            {

            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.button1 = new ButtonEx();
            this.progressBar1 = new ProgressBar();
            this.label1 = new Label();
            this.label2 = new Label();
            this.button2 = new ButtonEx();
            this.SuspendLayout();

            this.button1.EnterBackColor = Color.Orange;
            this.button1.EnterForeColor = Color.FromArgb(70, 70, 70);
            this.button1.FlatAppearance.BorderColor = Color.FromArgb(0, 0, 0, 0);
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.button1.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.button1.FlatStyle = FlatStyle.Flat;
            this.button1.HoverBackColor = Color.FromArgb(70, 70, 70);
            this.button1.HoverForeColor = Color.FromArgb(200, 200, 200);
            this.button1.Location = new Point(283, 132);
            this.button1.Name = "button1";
            this.button1.PressBackColor = Color.AliceBlue;
            this.button1.PressForeColor = Color.FromArgb(200, 200, 200);
            this.button1.Radius = 10;
            this.button1.Size = new Size(60, 20);
            this.button1.TabIndex = 0;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.ButtonEx1_Click);

            this.progressBar1.Location = new Point(6, 9);
            this.progressBar1.Margin = new Padding(0);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(420, 5);
            this.progressBar1.TabIndex = 1;

            this.label1.AutoSize = true;
            this.label1.Location = new Point(374, 75);
            this.label1.Name = "label1";
            this.label1.Size = new Size(11, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "label1";

            this.label2.AutoSize = true;
            this.label2.Location = new Point(11, 75);
            this.label2.Name = "label2";
            this.label2.Size = new Size(11, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "label1";

            this.button2.EnterBackColor = Color.Orange;
            this.button2.EnterForeColor = Color.FromArgb(70, 70, 70);
            this.button2.FlatAppearance.BorderColor = Color.FromArgb(0, 0, 0, 0);
            this.button2.FlatAppearance.BorderSize = 0;
            this.button2.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.button2.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.button2.FlatStyle = FlatStyle.Flat;
            this.button2.HoverBackColor = Color.FromArgb(70, 70, 70);
            this.button2.HoverForeColor = Color.FromArgb(200, 200, 200);
            this.button2.Location = new Point(366, 132);
            this.button2.Name = "button2";
            this.button2.PressBackColor = Color.AliceBlue;
            this.button2.PressForeColor = Color.FromArgb(200, 200, 200);
            this.button2.Radius = 10;
            this.button2.Size = new Size(60, 20);
            this.button2.TabIndex = 6;
            this.button2.Text = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.ButtonEx2_Click);

            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(434, 179);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.button1);
            this.Name = "Export2";
            this.Text = CONST.EXPORT2POINT;
            this.FormClosing += new FormClosingEventHandler(this.Export2_FormClosing);
            this.Load += new EventHandler(this.Export2_Load);
            this.Shown += new EventHandler(this.Export2_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
