namespace EldaNia.Forms
{
    public partial class RenderTool
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Panel pl_left;
        private System.Windows.Forms.Panel pl_mid;
        private System.Windows.Forms.Panel pl_other;
        private EldaNiaControlLibrary.CheckBoxEx ck_guangzi;

        private EldaNiaControlLibrary.CheckBoxEx ck_yuhe;
        private EldaNiaControlLibrary.ButtonEx btn_fix;
        private EldaNiaControlLibrary.ButtonEx btn_output;
        private EldaNiaControlLibrary.ButtonEx btn_create_other;
        private EldaNiaControlLibrary.CheckBoxEx ck_layer;
        private EldaNiaControlLibrary.CheckBoxEx ck_depth;

        private EldaNiaControlLibrary.CheckBoxEx ck_shadow;

        private EldaNiaControlLibrary.CheckBoxEx ck_bjdh;
        private EldaNiaControlLibrary.CheckBoxEx ck_tqdh;

        private EldaNiaControlLibrary.UserNumericUpDown nud_ratio;
        private EldaNiaControlLibrary.UserNumericUpDown nud_width;
        private EldaNiaControlLibrary.UserNumericUpDown nud_height;
        private System.Windows.Forms.OpenFileDialog ofd_file;
        private System.Windows.Forms.ListBox lb_file;
        private System.Windows.Forms.TextBox tb_path;
        private System.Windows.Forms.Label lb_filecount;
        private EldaNiaControlLibrary.CheckBoxEx ck_topmost;
        private EldaNiaControlLibrary.ButtonEx btn_other_show;
        private EldaNiaControlLibrary.ButtonEx btn_send_1;
        private EldaNiaControlLibrary.ButtonEx btn_add_file;
        private EldaNiaControlLibrary.CheckBoxEx ck_ysdp;
        private EldaNiaControlLibrary.CheckBoxEx ck_ysbh;
        private EldaNiaControlLibrary.ButtonEx btn_seting;
        private System.Windows.Forms.FlowLayoutPanel fpl_1;
        private System.Windows.Forms.FlowLayoutPanel fpl_other;
        private EldaNiaControlLibrary.CheckBoxEx ck_autocreate_after_renderout;
        private EldaNiaControlLibrary.ButtonEx btn_sx;
        private EldaNiaControlLibrary.CheckBoxEx ck_guangzisz;
    }
}
