/*
 * Edits the render helper's two preset lists as raw comma-separated text in its settings section.
 * Each box shows the stored text, or the Config defaults joined with commas when nothing is
 * stored. Save writes both texts back and closes the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MaxCustomControls;
using EldaNiaServices;

namespace EldaNia.Forms
{
    /// <summary>
    /// 渲染小工具设置：宽度预设（逗号分隔的整数）和分辨率预设（逗号分隔的 宽x高），下次打开渲染小工具时生效
    /// </summary>
    public class YJ_Seting : MaxForm
    {
        private Label lbW;
        private TextBox tbW;
        private Label lbWH;
        private TextBox tbWH;
        private Button btnSave;

        public YJ_Seting(int page)
        {
            InitializeComponent();
            var ini = IniFile.New();
            string w = ini.GetIniValue("渲染小工具", "宽高比值");
            string wh = ini.GetIniValue("渲染小工具", "分辨率");
            // A blank or whitespace-only value falls back to the defaults, for example
            // "800,1200,1600,2000,3000,4000".
            tbW.Text = string.IsNullOrWhiteSpace(w) ? string.Join(",", Config.btn_w_names) : w;
            tbWH.Text = string.IsNullOrWhiteSpace(wh) ? string.Join(",", Config.btn_wh_names) : wh;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            var ini = IniFile.New();
            // Stored exactly as typed, with no parsing. Each call rewrites the whole file, so
            // saving writes it twice.
            ini.SetIniValue("渲染小工具", "宽高比值", tbW.Text);
            ini.SetIniValue("渲染小工具", "分辨率", tbWH.Text);
            Close();
        }

        private void InitializeComponent()
        {
            this.lbW = new Label { Location = new Point(8, 12), AutoSize = true, Text = "宽度预设：" };
            this.tbW = new TextBox { Location = new Point(90, 9), Size = new Size(220, 21), Name = "tbW" };
            this.lbWH = new Label { Location = new Point(8, 42), AutoSize = true, Text = "分辨率预设：" };
            this.tbWH = new TextBox { Location = new Point(90, 39), Size = new Size(220, 21), Name = "tbWH" };
            this.btnSave = new Button { Location = new Point(250, 70), Size = new Size(60, 23), Name = "btnSave", Text = "保存" };
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.ClientSize = new Size(320, 100);
            this.Controls.AddRange(new Control[] { lbW, tbW, lbWH, tbWH, btnSave });
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "YJ_Seting";
            this.Text = "设置";
        }
    }
}
