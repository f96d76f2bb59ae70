/*
 * A fixed dialog whose OK and Cancel buttons close it through their DialogResult. The closing
 * handler reads that result. Only OK stores the new size. Any other way of closing, including the
 * title bar, counts as cancelling.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MaxCustomControls;

namespace EldaNia.Forms
{
    /// <summary>
    /// 光子设置：确定时打开渲染小工具的光子并记下光子大小，取消时关闭光子
    /// </summary>
    public class GuangZiForm : MaxForm
    {
        private Label lbSize;
        private NumericUpDown nudSize;
        private Button btnOk;
        private Button btnCancel;

        public GuangZiForm()
        {
            InitializeComponent();
            // The box allows 0 to 100000 with two decimals, and the stored size is shown as the
            // starting value.
            nudSize.Value = (decimal)RenderTool.GuangZiSize;
        }

        private void GuangZiForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                YJManage.renderTool.IsGuangZi = true;
                RenderTool.GuangZiSize = (float)nudSize.Value;
            }
            else
            {
                YJManage.renderTool.OffGuangZi();
            }
        }

        private void InitializeComponent()
        {
            this.lbSize = new Label { Location = new Point(8, 12), AutoSize = true, Text = "光子大小：" };
            this.nudSize = new NumericUpDown { Location = new Point(80, 9), Size = new Size(100, 21), Name = "nudSize", Maximum = 100000, DecimalPlaces = 2 };
            this.btnOk = new Button { Location = new Point(40, 42), Size = new Size(60, 23), Name = "btnOk", Text = "确定", DialogResult = DialogResult.OK };
            this.btnCancel = new Button { Location = new Point(120, 42), Size = new Size(60, 23), Name = "btnCancel", Text = "取消", DialogResult = DialogResult.Cancel };
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(200, 75);
            this.Controls.AddRange(new Control[] { lbSize, nudSize, btnOk, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GuangZiForm";
            this.Text = "光子";
            this.FormClosing += new FormClosingEventHandler(this.GuangZiForm_FormClosing);
        }
    }
}
