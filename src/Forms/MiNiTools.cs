/*
 * Shows a borderless floating tool strip with one button per macro file matching MNTLS_*.mcr in
 * UserMCRFolder. Each button's text is the file name without extension, and the buttonList
 * dictionary maps that text back to the full path. Left-clicking a list button runs its macro
 * through Command.Execute, and right-clicking pins or unpins it. Pinned names in customise are
 * saved to the ini key MINITOOLS/CUSTOMISE and fill the top row. The setup button switches the
 * form between a 33-pixel strip and the full list, and the window position is stored in the ini
 * key LOCATION.
 */
using ManagedServices;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EldaNia.Code;
using static EldaNia.Code.FileFunction;
using static EldaNiaServices.Tool;

namespace EldaNia.Forms
{
    /// <summary>
    /// 快速工具箱
    /// </summary>
    public class MiNiTools : MaxCustomControls.MaxForm
    {
        /// <summary>
        /// 快速工具箱实例
        /// </summary>
        public MiNiTools()
        {
            // This must run first, because every later step adds controls to fLPButton or
            // fLPCustomise, which exist only after it.
            InitializeComponent();
            customise = new List<string>();
            buttonList = new Dictionary<string, string>();
            // Files are sorted by name without extension, so buttons appear alphabetically and
            // button text equals the dictionary key used for later lookups.
            foreach (var file in Directory.GetFiles(UserMCRFolder,"MNTLS_*.mcr").OrderBy(a => Path.GetFileNameWithoutExtension(a)).ToList())
            {    
                buttonList.Add(Path.GetFileNameWithoutExtension(file), file);
            }
            string customiseList = EldaNiaServices.IniFile.New().GetIniValue("MINITOOLS", "CUSTOMISE");
            if (!string.IsNullOrWhiteSpace(customiseList))
            {
                // Pinned names are stored as one comma-joined list, so a macro name that contains
                // a comma would be split apart here. Names whose macro file is gone are dropped.
                customise = customiseList.Split(',').Where(buttonList.ContainsKey).ToList();
            }
            // The pinned row is built before the list so that the form width it sets is already in
            // place.
            LoadCustomiseButton();
            foreach (var btnKey in buttonList.Keys)
            {
                Button btn = BuildButton(btnKey);
                // Pinned macros are tinted light blue in the full list, and the right-click
                // handler keeps this tint in sync.
                btn.BackColor = customise.Contains(btn.Text) ? Color.LightBlue : CuiUpdater.GetInstance().GetControlColor();

                // MouseDown is used instead of Click so one handler can tell the left button from
                // the right.
                btn.MouseDown += Btn_MouseDown;
                fLPButton.Controls.Add(btn);
            }
        }

        /// <summary>
        /// 加载自定义按钮
        /// </summary>
        void LoadCustomiseButton()
        {
            // Clear only detaches controls, so the old pinned buttons are disposed first to
            // release their handles.
            fLPCustomise.Controls.Cast<Control>().ToList().ForEach(c => c.Dispose());
            fLPCustomise.Controls.Clear();
            foreach (var btnKey in customise)
            {
                Button btn = BuildButton(btnKey, height: 25);
                btn.BackColor = CuiUpdater.GetInstance().GetControlColor();
                btn.Click += Customise_Click;
                fLPCustomise.Controls.Add(btn);
            }
            // Each pinned button takes 100 pixels plus a 1-pixel margin. For example, 5 pinned
            // buttons give 5*101+60 = 565, while 2 give 262, which is raised to 400.
            this.Width = this.tableLayoutPanel1.Width = customise.Count * 101 + 60;
            if (this.Width < 400)
            {
                this.Width = 400;
            }
        }

        /// <summary>
        /// 按钮打开工具箱事件
        /// </summary>
        void Customise_Click(object sender, EventArgs e)
        {
            // Unlike the full list, a pinned button runs its macro without collapsing the form.
            Command.Execute(MNTLS + buttonList[(sender as Button).Text] + "')", false);
        }

        /// <summary>
        /// 构造Button控件
        /// </summary>
        Button BuildButton(string name, int width = 100, int height = 35)
        {
            Button btn = new Button();
            btn.Text = name;
            btn.ForeColor = Color.Gray;
            btn.FlatStyle = FlatStyle.Flat;
            btn.FlatAppearance.BorderSize = 0;
            btn.Margin = new Padding(1, 1, 0, 0);
            btn.Width = width;
            btn.Height = height;
            btn.FlatAppearance.MouseOverBackColor = Color.LightSkyBlue;
            btn.FlatAppearance.MouseDownBackColor = Color.Red;
            return btn;
        }

        /// <summary>
        /// 鼠标左键开启工具栏，右键收藏/取消收藏
        /// </summary>
        void Btn_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Command.Execute(MNTLS + buttonList[(sender as Button).Text] + "')", false);
                // At this point the list is visible, so the form is expanded, and clicking the
                // setup button collapses it back to the 33-pixel strip.
                buttonSetup.PerformClick();
            }
            if (e.Button == MouseButtons.Right)
            {
                Button btn = sender as Button;
                if (customise.Contains(btn.Text))
                {
                    customise.Remove(btn.Text);
                }
                else
                {
                    customise.Add(btn.Text);
                }
                // The whole list is rewritten on every toggle, and the saved order is the order in
                // which names were pinned.
                EldaNiaServices.IniFile.New().SetIniValue("MINITOOLS", "CUSTOMISE", string.Join(",", customise));
                LoadCustomiseButton();
                // Only the clicked list button is recoloured, because it is the only one whose
                // pinned state changed.
                btn.BackColor = customise.Contains(btn.Text) ? Color.LightBlue : CuiUpdater.GetInstance().GetControlColor();
            }
        }

        /// <summary>
        /// 关闭快速工具箱
        /// </summary>
        void MiNiTools_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// 读取窗口位置
        /// </summary>
        void MiNiTools_Load(object sender, EventArgs e)
        {
            this.Location = EldaNiaServices.Tool.GetPointFromIni("LOCATION");
        }

        /// <summary>
        /// 拖拽效果，右键关闭
        /// </summary>
        void MiNiTools_MouseDown(object sender, MouseEventArgs e)
        {
            // Right-clicking empty space closes the form, and left-dragging moves it.
            if (e.Button == MouseButtons.Right)
            {
                this.Close();
            }
            else if (e.Button == MouseButtons.Left)
            {
                ReleaseCapture();
                // Because the form has no border or title bar, this message lets the user drag it
                // with the left mouse button.
                SendMessage(base.Handle, 0xA1, 2, 0);
            }
        }

        /// <summary>
        /// 调用 Win32 API，用于拖动
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        /// <summary>
        /// 调用 Win32 API，用于拖动
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// 收藏的按钮
        /// </summary>
        List<string> customise;
        /// <summary>
        /// mcr按钮
        /// </summary>
        Dictionary<string, string> buttonList;

        /// <summary>
        /// 打开设置菜单
        /// </summary>
        void Setup_Click(object sender, EventArgs e)
        {
            // A height of 33 equals the first table row, so only the setup button and the pinned
            // row are showing.
            if (this.Height == 33)
            {
                // The row count is the button count divided by the number of whole buttons per row,
                // rounded up. Each row is 36 pixels and 50 pixels cover the top row. For example,
                // 12 buttons at width 400 give 3 per row, so 4 rows and 4*36+50 = 194.
                this.Height = (int)Math.Ceiling(buttonList.Count / (float)((this.Width - 60) / 101)) * 36 + 50 ;
            }
            else
            {
                this.Height = 33;
            }
        }

        private void MiNiTools_Shown(object sender, EventArgs e)
        {
            // The form is created with AutoSize and a 450-pixel client height, so it is collapsed
            // here once it appears.
            this.Height = 33;
        }

        private void fLPCustomise_MouseLeave(object sender, EventArgs e)
        {
            // The position is saved only when the pointer leaves the pinned row.
            EldaNiaServices.Tool.SetPointFromIni("LOCATION", this.Location);
        }

        private System.ComponentModel.IContainer components = null;
        private FlowLayoutPanel fLPButton;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel fLPCustomise;
        private Button buttonSetup;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a 2×2 table: the setup button sits in a 30-pixel column of the 33-pixel top row,
        /// the pinned row fills the rest of that row, and the full list fills the lower row. The
        /// form, the table and both panels share MiNiTools_MouseDown so that dragging and closing
        /// work over any background area.
        /// </summary>
        private void InitializeComponent()
        {
            this.fLPButton = new FlowLayoutPanel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.fLPCustomise = new FlowLayoutPanel();
            this.buttonSetup = new Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // fLPButton
            // 
            this.fLPButton.AutoSize = true;
            this.fLPButton.BackColor = Color.Gray;
            this.fLPButton.Dock = DockStyle.Fill;
            this.fLPButton.Location = new Point(33, 36);
            this.fLPButton.Name = "fLPButton";
            this.fLPButton.Size = new Size(445, 411);
            this.fLPButton.TabIndex = 0;
            this.fLPButton.MouseDown += new MouseEventHandler(this.MiNiTools_MouseDown);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.fLPButton, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.fLPCustomise, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonSetup, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(481, 450);
            this.tableLayoutPanel1.TabIndex = 1;
            this.tableLayoutPanel1.MouseDown += new MouseEventHandler(this.MiNiTools_MouseDown);
            // 
            // fLPCustomise
            // 
            this.fLPCustomise.BackColor = Color.Gray;
            this.fLPCustomise.Dock = DockStyle.Fill;
            this.fLPCustomise.Location = new Point(33, 3);
            this.fLPCustomise.Name = "fLPCustomise";
            this.fLPCustomise.Size = new Size(445, 27);
            this.fLPCustomise.TabIndex = 1;
            this.fLPCustomise.MouseDown += new MouseEventHandler(this.MiNiTools_MouseDown);
            this.fLPCustomise.MouseLeave += new EventHandler(this.fLPCustomise_MouseLeave);
            // 
            // buttonSetup
            // 
            this.buttonSetup.Dock = DockStyle.Fill;
            this.buttonSetup.FlatAppearance.BorderSize = 0;
            this.buttonSetup.FlatStyle = FlatStyle.Popup;
            this.buttonSetup.Image = EldaNia.Properties.Resources.YJ_set;
            this.buttonSetup.Location = new Point(3, 3);
            this.buttonSetup.Name = "buttonSetup";
            this.buttonSetup.Size = new Size(24, 27);
            this.buttonSetup.TabIndex = 2;
            this.buttonSetup.UseVisualStyleBackColor = true;
            this.buttonSetup.Click += new EventHandler(this.Setup_Click);
            // 
            // MiNiTools
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = Color.Gray;
            this.ClientSize = new Size(481, 450);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MiNiTools";
            this.ShowIcon = false;
            this.Text = "MiNiTools";
            this.Load += new EventHandler(this.MiNiTools_Load);
            this.Shown += new EventHandler(this.MiNiTools_Shown);
            this.MouseDown += new MouseEventHandler(this.MiNiTools_MouseDown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
