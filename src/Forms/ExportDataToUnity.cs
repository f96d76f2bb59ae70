/*
 * Builds a JSON file for Unity from float arrays that a script supplies. The export button checks
 * the chosen path, starts a new root object whose "co" array lists the keys, and runs the script
 * command. Create adds or extends one array per key. Whatever has been added by the time the
 * command returns is serialized and written to the file. The other buttons only run their own
 * script commands. The static JsonFile keeps the last chosen path for later instances of the form.
 */
using MaxCustomControls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EldaNia.Code;

namespace EldaNia.Forms
{
    public class ExportDataToUnity : MaxForm
    {
        IContainer components = null;
        private Button exportCinemachine;
        private Button exportAiJson;
        private Button exportCoJson;
        private Button exportButton;
        private TextBox exportLocation;
        private Button button2;
        /// <summary>
        /// A new root object and key list are made on every export click, so each file holds only
        /// the data from that run.
        /// </summary>
        JObject rootObject;
        JArray coArray;
        /// <summary>
        /// Static, so the path is shared by every instance and survives when the form is closed.
        /// </summary>
        public static string JsonFile;

        public ExportDataToUnity()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Precondition: rootObject and coArray must exist, which ExportButtonClick sets up before
        /// running the script. Each key is listed once in "co". Repeated keys append to the
        /// existing array instead of replacing it: data {1,2} then {3} gives [1,2,3].
        /// </summary>
        public void Create(string key, float[] data)
        {
            // Keys are found by a linear search of the key list. A key named "co" matches the key
            // list itself, so its values would be appended to coArray.
            if (coArray.FirstOrDefault(a => a.ToString() == key) == null)
            {
                coArray.Add(key);
            }
            if (rootObject[key] != null)
            {
                /*写-追加*/
                var t = rootObject[key] as JArray;
                foreach (var a in data)
                {
                    t.Add(a);
                }
            }
            else
            {
                /*写-新建*/
                rootObject.Add(key, JArray.FromObject(data));
            }
            
        }
        void Write(string path, string text)
        {
            // Replaces any existing file; Encoding.UTF8 writes a byte-order mark before the JSON
            // text.
            File.WriteAllText(path, text, System.Text.Encoding.UTF8);
            MessageBox.Show("导出成功！");
        }
        void ChoosePathClick(object a, System.EventArgs b)
        {
            var save = new SaveFileDialog();
            save.Filter = "json文件|*.json";
            save.FileName = "导出文件.json";
            save.DefaultExt = ".json";
            save.AddExtension = true;
            if (save.ShowDialog() == DialogResult.OK)
            {
                JsonFile = exportLocation.Text = save.FileName;
            }
        }
        void ExportButtonClick(object a, System.EventArgs b)
        {
            if (string.IsNullOrWhiteSpace(exportLocation.Text))
            {
                MessageBox.Show("导出文件路径为空！");
                return;
            }
            // A bare file name such as "a.json" gives an empty directory name, Directory.Exists
            // returns false for it, and this message appears.
            if (!Directory.Exists(Path.GetDirectoryName(exportLocation.Text)))
            {
                MessageBox.Show("导出文件父目录不存在!");
                return;
            }
            /*序列化*/
            rootObject = new JObject();
            coArray = new JArray();
            /*把co表放全局*/
            rootObject.Add("co", coArray);
            Command.Execute("EXPORT_UNITY_DATA_SCRIPT", false);
            Write(exportLocation.Text ,JsonConvert.SerializeObject(rootObject));
        }
        void ExportCameraClick(object a, System.EventArgs b)
        {
            Command.Execute("EXPORT_CAMERA_SCRIPT", false);
        }
        void ExportAiClick(object a, System.EventArgs b)
        {
            Command.Execute("EXPORT_AI_POINTS_SCRIPT", false);
        }
        void ExportCinemachineClick(object a, System.EventArgs b)
        {
            Command.Execute("EXPORT_CINEMACHINE_SCRIPT", false);
        }

        /// <summary>
        /// Runs on Load and puts the path remembered from an earlier instance back into the text
        /// box, if one was chosen.
        /// </summary>
        void AfterInitShowOldLocation(object a, System.EventArgs b)
        {
            if (!string.IsNullOrWhiteSpace(JsonFile))
            {
                exportLocation.Text = JsonFile;
            }    
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportDataToUnity));
            this.exportCinemachine = new System.Windows.Forms.Button();
            this.exportAiJson = new System.Windows.Forms.Button();
            this.exportCoJson = new System.Windows.Forms.Button();
            this.exportButton = new System.Windows.Forms.Button();
            this.exportLocation = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // exportCinemachine
            // 
            this.exportCinemachine.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.exportCinemachine.Location = new System.Drawing.Point(241, 62);
            this.exportCinemachine.Name = "exportCinemachine";
            this.exportCinemachine.Size = new System.Drawing.Size(104, 35);
            this.exportCinemachine.TabIndex = 5;
            this.exportCinemachine.Text = "Cinemachine路径";
            this.exportCinemachine.UseVisualStyleBackColor = true;
            this.exportCinemachine.Click += new System.EventHandler(this.ExportCinemachineClick);
            // 
            // exportAiJson
            // 
            this.exportAiJson.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.exportAiJson.Location = new System.Drawing.Point(117, 62);
            this.exportAiJson.Name = "exportAiJson";
            this.exportAiJson.Size = new System.Drawing.Size(104, 35);
            this.exportAiJson.TabIndex = 4;
            this.exportAiJson.Text = "Ai位置点";
            this.exportAiJson.UseVisualStyleBackColor = true;
            this.exportAiJson.Click += new System.EventHandler(this.ExportAiClick);
            // 
            // exportCoJson
            // 
            this.exportCoJson.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.exportCoJson.Location = new System.Drawing.Point(12, 62);
            this.exportCoJson.Name = "exportCoJson";
            this.exportCoJson.Size = new System.Drawing.Size(76, 35);
            this.exportCoJson.TabIndex = 3;
            this.exportCoJson.Text = "摄影机属性";
            this.exportCoJson.UseVisualStyleBackColor = true;
            this.exportCoJson.Click += new System.EventHandler(this.ExportCameraClick);
            // 
            // exportButton
            // 
            this.exportButton.BackColor = System.Drawing.Color.FromArgb(60, 60, 60);
            this.exportButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.exportButton.Location = new System.Drawing.Point(430, 51);
            this.exportButton.Name = "exportButton";
            this.exportButton.Size = new System.Drawing.Size(75, 47);
            this.exportButton.TabIndex = 2;
            this.exportButton.Text = "场景导出";
            this.exportButton.UseVisualStyleBackColor = false;
            this.exportButton.Click += new System.EventHandler(this.ExportButtonClick);
            // 
            // exportLocation
            // 
            this.exportLocation.BackColor = System.Drawing.Color.FromArgb(100, 100, 100);
            this.exportLocation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.exportLocation.Location = new System.Drawing.Point(94, 14);
            this.exportLocation.Name = "exportLocation";
            this.exportLocation.Size = new System.Drawing.Size(411, 21);
            this.exportLocation.TabIndex = 1;
            // 
            // button2
            // 
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.button2.Location = new System.Drawing.Point(13, 13);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 0;
            this.button2.Text = "选择路径";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.ChoosePathClick);
            // 
            // ExportDataToUnity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(507, 110);
            this.Controls.Add(this.exportCinemachine);
            this.Controls.Add(this.exportAiJson);
            this.Controls.Add(this.exportCoJson);
            this.Controls.Add(this.exportButton);
            this.Controls.Add(this.exportLocation);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportDataToUnity";
            this.Text = "ExportDataToUnity";
            this.Load += new System.EventHandler(this.AfterInitShowOldLocation);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
