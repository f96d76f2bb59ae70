/*
 * Hosts a render helper window whose handlers turn checkbox, numeric and list state into command
 * strings sent through EldaNia.Code.Command.Execute, which drives the actual rendering. Setup
 * reads INI values and stored settings to build the preset buttons and to set the starting width,
 * height and ratio. Those three numeric controls update one another: when the ratio is locked, a
 * width or height edit derives the other side. Two render paths share the same pass checkboxes and
 * disk-space prompts: btn_sx_Click renders the open scene, and btn_send_1_Click queues every
 * listed file. Form position is saved on close and restored on load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EldaNiaControlLibrary;
using EldaNiaServices;

namespace EldaNia.Forms
{
    public partial class RenderTool : MaxCustomControls.MaxForm
    {
        /// <summary>
        /// Static, so every RenderTool instance shares it; it is formatted culture-invariantly into
        /// the photon Changes_Output_File call.
        /// </summary>
        public static float GuangZiSize = 0;
        /// <summary>
        /// When true, both render paths also send a photon output file (base name plus ".mcr"), and
        /// RenderTool_Shown copies it into ck_guangzi.
        /// </summary>
        public bool IsGuangZi = false;

        public RenderTool()
        {
            // 此调用是 Windows 窗体设计器所必需的。
            InitializeComponent();

            // Must follow InitializeComponent, because it adds buttons to fpl_1 and fpl_other and
            // configures numeric controls that only exist once the designer code has run.
            Function_Init();
        }

        private void Function_Init()
        {
            // Preset buttons come from a comma-separated INI value when present, otherwise from
            // built-in defaults. Each non-empty entry becomes one button.
            string[] rbuttons;
            // A blank or missing value falls back to Config.btn_w_names. Each entry must parse as
            // an integer, because rbutton_click_w passes the button text to int.Parse.
            string widthPresets = EldaNiaServices.IniFile.New().GetIniValue("渲染小工具", "宽高比值");
            if (string.IsNullOrWhiteSpace(widthPresets))
            {
                rbuttons = EldaNiaServices.Config.btn_w_names;
            }
            else
            {
                // RemoveEmptyEntries drops empty items, so a value such as "1000,,2000," makes two
                // buttons, not four.
                rbuttons = widthPresets.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }
            foreach (string text in rbuttons)
            {
                ButtonEx buttonEx = new ButtonEx();
                buttonEx.Text = text;
                fpl_1.Controls.Add(buttonEx);
                buttonEx.Click += rbutton_click_w;
            }
            // Entries in this list must take the form "WIDTHxHEIGHT", such as "1920x1080", since
            // rbutton_click_wh splits the text on 'x'.
            string sizePresets = EldaNiaServices.IniFile.New().GetIniValue("渲染小工具", "分辨率");
            if (string.IsNullOrWhiteSpace(sizePresets))
            {
                rbuttons = EldaNiaServices.Config.btn_wh_names;
            }
            else
            {
                rbuttons = sizePresets.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }
            foreach (string text in rbuttons)
            {
                ButtonEx buttonEx = new ButtonEx();
                buttonEx.Text = text;
                fpl_other.Controls.Add(buttonEx);
                buttonEx.Click += rbutton_click_wh;
            }
            // Sets the starting height to match the queue panel's visibility; the designer leaves
            // pl_other hidden, so 420 applies unless that is changed.
            if (pl_other.Visible)
            {
                this.Size = new Size(290, 580);
            }
            else
            {
                this.Size = new Size(290, 420);
            }
            nud_width.SetDefault(100, 150000, EldaNia.Code.Command.GetInt("分辨率倍数", true), nud_width_ValueChanged, 0); 
            nud_height.SetDefault(100, 150000, EldaNia.Code.Command.GetInt("分辨率Y值", true), nud_height_ValueChanged, 0);
            // The starting ratio comes from the two stored values. For example, width 3000 and
            // height 2000 give 1.5.
            nud_ratio.SetDefault(Convert.ToDecimal(0.1), 150000, (nud_width.Value / nud_height.Value), nud_ratio_ValueChanged, 3);
            // Because the designer leaves ck_yuhe unchecked, this change fires
            // ck_yuhe_CheckedChanged, which disables nud_ratio. The ratio is therefore locked by
            // default.
            ck_yuhe.Checked = true;
            tb_path.Text = EldaNia.Code.Command.GetString("图像输出路径", true);
            ck_topmost.Checked = EldaNia.Code.Command.GetBool("渲染小工具置顶", true);

            string autoUpdateSetting = IniFile.New().GetIniValue("渲染小工具", "自动更新节点");

            bool autoUpdate;
            // Only a value that parses as a bool overrides the designer default, which is checked;
            // a blank or malformed value leaves the checkbox alone. If the parsed value differs
            // from that default, ck_autocreate_after_renderout_CheckedChanged also runs and writes
            // the value back to the INI.
            if (!string.IsNullOrWhiteSpace(autoUpdateSetting) && bool.TryParse(autoUpdateSetting, out autoUpdate))
            {
                ck_autocreate_after_renderout.Checked = autoUpdate;
                EldaNia.Code.Command.Execute($"EldaNia.Forms.Yj_Settings.Check_Update_Config(\"{ck_autocreate_after_renderout.Checked}\")", false);
            }
        }

        /// <summary>
        /// nud_ratio.Enabled is the lock switch. When enabled, the ratio follows the sides. When
        /// disabled, height follows width: with ratio 1.5, setting width to 3000 makes height 3000
        /// / 1.5 = 2000.
        /// </summary>
        private void nud_width_ValueChanged(object sender, EventArgs e)
        {
            if (nud_ratio.Enabled)
            {
                nud_ratio.Value = (nud_width.Value / nud_height.Value);
            }
            else
            {
                nud_height.Value = (nud_width.Value / nud_ratio.Value);
            }
            // Invariant formatting keeps a '.' decimal separator in the script text whatever the
            // system culture is.
            EldaNia.Code.Command.Execute(FormattableString.Invariant($"EldaNia.Forms.Yj_Settings.Output_Multy_Save({nud_width.Value})"), true);
        }

        private void nud_height_ValueChanged(object sender, EventArgs e)
        {
            if (nud_ratio.Enabled)
            {
                nud_ratio.Value = (nud_width.Value / nud_height.Value);
            }
            else
            {
                // Here width is derived from height, the reverse of the width handler. With ratio
                // 1.5, height 1000 gives width 1500.
                nud_width.Value = (nud_height.Value * nud_ratio.Value);
            }

            EldaNia.Code.Command.Execute(FormattableString.Invariant($"EldaNia.Forms.Yj_Settings.Output_MultY_Save({nud_height.Value})"), true);
        }

        private void nud_ratio_ValueChanged(object sender, EventArgs e)
        {
            // Recomputes height from the current width. Editing the ratio therefore never changes
            // width: with width 3000, ratio 2 gives height 1500.
            nud_height.Value = (nud_width.Value / nud_ratio.Value);
        }

        private void ck_yuhe_CheckedChanged(object sender, EventArgs e)
        {
            // Checking ck_yuhe locks the ratio by disabling its control, and the width and height
            // handlers read that flag.
            nud_ratio.Enabled = !ck_yuhe.Checked;
        }

        private void rbutton_click_w(object sender, EventArgs e)
        {
            Button button = sender as Button;
            // Only width is set. With the ratio locked, nud_width_ValueChanged then derives
            // height, so these presets keep the current aspect.
            nud_width.Value = int.Parse(button.Text);

            EldaNia.Code.Command.Execute(
                FormattableString.Invariant($"EldaNia.Forms.Yj_Settings.Globalblock_analysis_Save({nud_width.Value},{nud_height.Value})"), true);
        }

        private void rbutton_click_wh(object sender, EventArgs e)
        {
            // Saves the lock state so it can be restored after both sides are set.
            bool ratioEnabled = nud_ratio.Enabled;
            string[] wandh = (sender as Button).Text.Split('x');
            // Enabling the ratio for a moment makes each side assignment recompute the ratio, not
            // overwrite the other side. For "1920x1080", width becomes 1920, height 1080, and the
            // ratio becomes about 1.778.
            nud_ratio.Enabled = true;
            nud_width.Value = int.Parse(wandh[0]);
            nud_height.Value = int.Parse(wandh[1]);
            nud_ratio.Enabled = ratioEnabled;
            EldaNia.Code.Command.Execute(
                FormattableString.Invariant($"EldaNia.Forms.Yj_Settings.Globalblock_analysis_Save({nud_width.Value},{nud_height.Value})"), true);
        }
        /// <summary>
        /// Toggles the queue panel and resizes the form to fit it.
        /// </summary>
        private void btn_other_show_Click(object sender, EventArgs e)
        {
            pl_other.Visible = !pl_other.Visible;

            if (pl_other.Visible)
            {
                this.Size = new Size(290, 570);
                if (lb_file.Items.Count == 0)
                {
                    // Opening an empty queue goes straight to the file picker, so the user starts
                    // by choosing scenes.
                    btn_add_file.PerformClick();
                }
            }
            else
            {
                this.Size = new Size(290, 420);
            }
            // While the queue panel is shown, only the queue's own render button is available.
            btn_sx.Enabled = !pl_other.Visible;
        }
        private void ck_bjdh_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ck_topmost_CheckedChanged(object sender, EventArgs e)
        {
            // The bool is appended as "True" or "False".
            EldaNia.Code.Command.Execute("macros.run 云鲸渲染 云鲸渲染置顶开关 " + ck_topmost.Checked.ToString(), true);
        }

        /// <summary>
        /// Runs on both check and uncheck. Each time, it rebuilds tb_path from the stored output
        /// path plus ".bmp", opens that path through a script-side Process.Start, and checks
        /// ck_topmost, which fires its own handler.
        /// </summary>
        private void ck_ysbh_CheckedChanged(object sender, EventArgs e)
        {
            string s = EldaNia.Code.Command.GetString("图像输出路径", true);
            tb_path.Text = s + ".bmp";
            EldaNia.Code.Command.Execute("(dotnetclass \"system.diagnostics.process\").start \"" + tb_path.Text + "\"", true);
            ck_topmost.Checked = true;
        }

        private void btn_add_file_Click(object sender, EventArgs e)
        {
            ofd_file.Title = "选择文件";
            ofd_file.Filter = "3dmax文件|*.max|所有文件(*.*)|*.*";
            ofd_file.RestoreDirectory = false;
            if (ofd_file.ShowDialog() == DialogResult.OK)
            {
                // Multiselect is on in the designer, so all chosen files are appended. Files
                // already in the list are not skipped.
                lb_file.Items.AddRange(ofd_file.FileNames);
            }
            lb_filecount.Text = $"{lb_file.Items.Count}个文件";
        }

        private void lb_file_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // IndexFromPoint returns -1 when the double-click lands below the last item; in that
            // case the selection is cleared and nothing is removed.
            if (lb_file.IndexFromPoint(e.Location) != -1)
            {
                if (MessageBox.Show("确定删除吗" + lb_file.SelectedItem, "继续", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    lb_file.Items.Remove(lb_file.SelectedItem);
                }
            }
            else
            {
                lb_file.SelectedIndex = -1;
            }
            lb_filecount.Text = $"{lb_file.Items.Count}个文件";
        }

        /// <summary>
        /// Setting ck_guangzi to true here fires ck_guangzi_CheckedChanged, which opens the photon
        /// preview dialog modally.
        /// </summary>
        private void RenderTool_Shown(object sender, EventArgs e)
        {
            ck_guangzi.Checked = IsGuangZi;
            this.BackColor = Color.FromArgb(40, 40, 40);
            this.Text = "渲染小工具(" + YJManage.GetUserName() + ")";
            EldaNia.Code.Command.Execute("EldaNia.Forms.Yj_Settings.CheckForUpdate(\"info\",\"info\")", false);
        }

        private void RenderTool_Load(object sender, EventArgs e)
        {
            // Restores the position that RenderTool_FormClosing stored under the same "RenderTool"
            // key.
            this.Location = EldaNiaServices.Tool.GetPointFromIni("RenderTool");
            YJManage.CheckUpdateOnline();
        }

        private void RenderTool_FormClosing(object sender, FormClosingEventArgs e)
        {
            EldaNiaServices.Tool.SetPointFromIni("RenderTool", this.Location);
        }

        private void tb_path_TextChanged(object sender, EventArgs e)
        {

        }

        public void OffGuangZi()
        {
            // Clears the flag and the checkbox together. Unchecking does not reopen the preview,
            // since ck_guangzi_CheckedChanged acts only when the box is checked.
            ck_guangzi.Checked = IsGuangZi = false;
        }

        private void btn_seting_Click(object sender, EventArgs e)
        {
            new YJ_Seting(0).ShowModeless();
        }

        /// <summary>
        /// Forwards a single fixed script call, as btn_output_Click and btn_create_other_Click also
        /// do.
        /// </summary>
        private void btn_fix_Click(object sender, EventArgs e)
        {
            EldaNia.Code.Command.Execute($"EldaNia.Forms.Yj_Settings.Fix_Max_Layout()", true);
        }

        private void btn_output_Click(object sender, EventArgs e)
        {
            EldaNia.Code.Command.Execute($"EldaNia.Forms.Yj_Settings.Output_Image()", true);
        }

        private void btn_create_other_Click(object sender, EventArgs e)
        {
            EldaNia.Code.Command.Execute($"EldaNia.Forms.Yj_Settings.Create_Other_Image()", true);
        }

        /// <summary>
        /// Pushes the settings to the script side first: pass flags, output-file flag, image
        /// creation, and photon link or close. These steps run before any validation, so they still
        /// happen even when the method returns early.
        /// </summary>
        private void btn_sx_Click(object sender, EventArgs e)
        {
            EldaNia.Code.Command.Execute(
                $"EldaNia.Forms.Yj_Settings.Changes_AdditionalRenderOutputs(" +
                    $"tqdh:{ck_tqdh.Checked}," +
                    $"bjdh:{ck_bjdh.Checked}," +
                    $"shadow:{ck_shadow.Checked}," +
                    $"depth:{ck_depth.Checked}," +
                    $"layer:{ck_layer.Checked}," +
                    $"ysdp:{ck_ysdp.Checked}," +
                    $"autocreate:{ck_autocreate_after_renderout.Checked}" +
                ");", false);

            EldaNia.Code.Command.Execute(
                $"EldaNia.Forms.Yj_Settings.Changes_Output_File({ck_guangzisz.Checked});" +
                "", false);
            
            EldaNia.Code.Command.Execute("EldaNia.Forms.Yj_Settings.Other_Create_Image();", false);

            if (ck_guangzisz.Checked)
            {
                string guangzi_file = Path.Combine(EldaNiaServices.Config.YJ_SettingPath, "光子材质设置.mcr");
                int rendertype = EldaNia.Code.Command.GetInt("渲染器设置器选项", false);
                // Appends a renderer-specific suffix to the full name. For example, renderer
                // option 2 gives "光子材质设置.mcr_2.mcr" in YJ_SettingPath.
                string filename = guangzi_file + $"_{rendertype}.mcr";
                EldaNia.Code.Command.Execute($"macros.run \"云鲸渲染\" \"云鲸渲染光子联动\" \"{filename}\"", false);
            }
            else
            {
                EldaNia.Code.Command.Execute("macros.run \"云鲸渲染\" \"云鲸渲染光子关闭\" ",false);
            }
            // With none of the four passes checked, the alpha layer is closed and no render
            // starts.
            if (!ck_tqdh.Checked && !ck_bjdh.Checked && !ck_shadow.Checked &&
                !ck_depth.Checked)
            {
                EldaNia.Code.Command.Execute("EldaNia.Forms.Yj_Settings.Close_Alpha_Layer()", false);
                return;
            }

            if (string.IsNullOrWhiteSpace(tb_path.Text))
            {
                MessageBox.Show("请填写辅助图输出路径");
                return;
            }
            // Any text shorter than 7 characters is rejected before it is used as a path.
            if (tb_path.Text.Length < 7)
            {
                MessageBox.Show("输入的辅助图输出路径不合法");
                return;
            }
            string dir = Path.GetDirectoryName(tb_path.Text) + "\\";
            if (!Directory.Exists(dir))
            {
                MessageBox.Show("输出文件夹不存在");
                return;
            }
            // For example, "D:\out\scene.bmp" gives the base "D:\out\scene", which yields
            // "D:\out\scene.bmp", "D:\out\scene.ZDeph 32 Bits.exr" and so on.
            string txt = dir + Path.GetFileNameWithoutExtension(tb_path.Text);
            string file1 = txt + ".bmp";
            string file2 = txt + ".ZDeph 32 Bits.exr";
            string file3 = txt + ".Shadow 32 Bits.exr";
            string file4 = txt + ".Reflect & Refract 32 Bits.exr";
            string file5 = txt + ".mcr";
            // The thresholds match the 50G and 100G figures named in the prompts. The second check
            // uses the output path's first character as the drive.
            float value = EldaNiaServices.Tool.GetFreeSpace(EldaNiaServices.Config.MaxDir);
            if (value < 50.0)
            {
                if (MessageBox.Show("3dMax所在磁盘空间剩余不足50G，请注意更换磁盘渲染路径，是否继续？", "继续", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }
            }
            value = EldaNiaServices.Tool.GetFreeSpace(dir[0].ToString());
            if (value < 100.0)
            {
                if (MessageBox.Show("设置的辅助图渲染输出路径所在磁盘剩余空间不足100G，是否继续？", "继续", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }
            }
            
            // The reminder is skipped when the stored ignore setting is true. Cancel at any prompt
            // stops before anything is rendered.
            if (!EldaNia.Code.Command.GetBool("忽略辅助图释放空间提醒", false) && MessageBox.Show("输出辅助图会占用较大的硬盘空间，请注意清理。\r\n输出过的辅助图会保存在辅助图输出路径中。\r\n是否继续？", "继续", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
            {
                return;
            }
            // Builds a four-entry array literal; file5 is sent separately, only when IsGuangZi is
            // true.
            string command = "AdditionalRenderOutputs=#(\"" + file1 + "\",\"" + file2 + "\",\"" + file3 + "\",\"" + file4 + "\")";
            // Backslashes are doubled before quotes are escaped. Done the other way round, the
            // backslashes added for quotes would be doubled as well, and the script string would
            // break.
            EldaNia.Code.Command.Execute($"EldaNia.Forms.Yj_Settings.Changes_Output_File(true,\"{command.Replace("\\", "\\\\").Replace("\"", "\\\"")}\")", false);
            if (IsGuangZi)
            {
                EldaNia.Code.Command.Execute(
                    FormattableString.Invariant($"EldaNia.Forms.Yj_Settings.Changes_Output_File({IsGuangZi},{GuangZiSize},\"{file5}\")"), false);
            }
            // The render starts only after every output setting above has been sent.
            EldaNia.Code.Command.Execute("max render", true);
        }

        /// <summary>
        /// Queue render: checks the list and pass selection, warns about disk space, then sends one
        /// output-array entry per listed scene to Relocate_and_write_file.
        /// </summary>
        private void btn_send_1_Click(object sender, EventArgs e)
        {
            if (lb_file.Items.Count == 0)
            {
                MessageBox.Show("未选择渲染任务");
                return;
            }
            if (!ck_tqdh.Checked && !ck_bjdh.Checked && !ck_shadow.Checked &&
                !ck_depth.Checked)
            {
                MessageBox.Show("没有需要渲染的内容");
                return;
            }
            float value = EldaNiaServices.Tool.GetFreeSpace(EldaNiaServices.Config.MaxDir);
            if (value < 50.0)
            {
                if (MessageBox.Show("3dMax所在磁盘空间剩余不足50G，请注意更换磁盘渲染路径，是否继续？", "继续", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }
            }
            // Each file's first character is used as its drive. After the first low drive, if the
            // user continues, the loop breaks, so the prompt shows at most once.
            foreach (string item in lb_file.Items)
            {
                value = EldaNiaServices.Tool.GetFreeSpace(item[0].ToString());
                if (value < 100.0)
                {
                    if (MessageBox.Show("设置的辅助图渲染输出路径所在磁盘剩余空间不足100G，是否继续？", "继续", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                    {
                        return;
                    }
                    break;
                }
            }
            EldaNia.Code.Command.Execute(
                $"EldaNia.Forms.Yj_Settings.Changes_AdditionalRenderOutputs(tqdh:{ck_tqdh.Checked},bjdh:{ck_bjdh.Checked},shadow:{ck_shadow.Checked},depth:{ck_depth.Checked},layer:{ck_layer.Checked},ysdp:{ck_ysdp.Checked},autocreate:{ck_autocreate_after_renderout.Checked});",false);
            EldaNia.Code.Command.Execute($"EldaNia.Forms.Yj_Settings.Changes_Output_File({ck_guangzisz.Checked});",false);
            if (ck_guangzisz.Checked)
            {
                string guangzi_file = Path.Combine(EldaNiaServices.Config.YJ_SettingPath, "光子材质设置.mcr");
                int rendertype = EldaNia.Code.Command.GetInt("渲染器设置器选项", false);
                string filename = guangzi_file + $"_{rendertype}.mcr";
                EldaNia.Code.Command.Execute($"macros.run \"云鲸渲染\" \"云鲸渲染光子联动\" \"{filename}\"", false);
            }
            else
            {
                EldaNia.Code.Command.Execute("macros.run \"云鲸渲染\" \"云鲸渲染光子关闭\" ", false);
            }
            List<string> list = new List<string>();
            foreach (string item in lb_file.Items)
            {
                if (File.Exists(item))
                {
                    // Outputs sit next to each scene. "D:\p\a.max" gives "D:\p\a.bmp" and the
                    // matching ".exr" names.
                    string text = Path.GetDirectoryName(item) + "\\" + Path.GetFileNameWithoutExtension(item);
                    string file1 = text + ".bmp";
                    string file2 = text + ".ZDeph 32 Bits.exr";
                    string file3 = text + ".Shadow 32 Bits.exr";
                    string file4 = text + ".Reflect & Refract 32 Bits.exr";
                    string file5 = text + ".mcr";
                    // Unlike btn_sx_Click, each entry has a fifth element, the scene path itself.
                    string text2 = "AdditionalRenderOutputs=#(\"" + file1 + "\",\"" + file2 + "\",\"" + file3 + "\",\"" + file4 + "\",\"" + item + "\")";
                    if (IsGuangZi)
                    {
                        EldaNia.Code.Command.Execute(
                            FormattableString.Invariant($"EldaNia.Forms.Yj_Settings.Changes_Output_File({IsGuangZi},{GuangZiSize},\"{file5}\")"),false);
                    }
                    // Listed files that no longer exist are skipped silently, so the joined list
                    // can be shorter than the queue, or empty.
                    list.Add(text2);
                }
            }
            // Entries are joined with plain commas into a single argument list.
            EldaNia.Code.Command.Execute("EldaNia.Forms.Yj_Settings.Relocate_and_write_file(" + String.Join(",", list)+")", false);
        }

        /// <summary>
        /// 检查更新
        /// </summary>
        private void btn_update_Click(object sender, EventArgs e)
        {
            EldaNiaServices.Tool.CheckUpdate();
        }

        private void ck_autocreate_after_renderout_CheckedChanged(object sender, EventArgs e)
        {
            // Persists the state so Function_Init restores it on the next start.
            EldaNiaServices.IniFile.New().SetIniValue("渲染小工具", "自动更新节点", ck_autocreate_after_renderout.Checked.ToString());
            EldaNia.Code.Command.Execute($"EldaNia.Forms.Yj_Settings.Check_Update_Config(\"{ck_autocreate_after_renderout.Checked}\")", false);
        }

        private void ck_guangzisz_CheckedChanged(object sender, EventArgs e)
        {
            string guangzi_file = Path.Combine(EldaNiaServices.Config.YJ_SettingPath, "光子材质设置.mcr");
            int rendertype = EldaNia.Code.Command.GetInt("渲染器设置器选项", false);
            string filename = guangzi_file + $"_{rendertype}.mcr";
            // Only a checking action is undone when the renderer-specific file is missing. Setting
            // Checked back to false re-enters this handler, which then does nothing.
            if (!System.IO.File.Exists(filename))
            {
                if (ck_guangzisz.Checked)
                {
                    MessageBox.Show("没有找到光子材质设置.mcr文件，请渲染设置状态下，点击一次光子联动按钮");
                    ck_guangzisz.Checked = false;
                }
            }
        }
        #region 光子表现预览
        /// <summary>
        /// The preview opens only on checking, and ShowModal blocks this form until the dialog
        /// closes.
        /// </summary>
        private void ck_guangzi_CheckedChanged(object sender, EventArgs e)
        {
            if (ck_guangzi.Checked)
            {
                GuangZiForm guangZiForm = new GuangZiForm();
                guangZiForm.ShowModal();
            }
        }
        #endregion

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RenderTool));
            this.pl_left = new System.Windows.Forms.Panel();
            this.ck_guangzi = new EldaNiaControlLibrary.CheckBoxEx();
            this.ck_guangzisz = new EldaNiaControlLibrary.CheckBoxEx();
            this.ck_autocreate_after_renderout = new EldaNiaControlLibrary.CheckBoxEx();
            this.btn_sx = new EldaNiaControlLibrary.ButtonEx();
            this.btn_other_show = new EldaNiaControlLibrary.ButtonEx();
            this.ck_layer = new EldaNiaControlLibrary.CheckBoxEx();
            this.ck_ysdp = new EldaNiaControlLibrary.CheckBoxEx();
            this.ck_ysbh = new EldaNiaControlLibrary.CheckBoxEx();
            this.ck_depth = new EldaNiaControlLibrary.CheckBoxEx();
            this.ck_shadow = new EldaNiaControlLibrary.CheckBoxEx();
            this.ck_bjdh = new EldaNiaControlLibrary.CheckBoxEx();
            this.ck_tqdh = new EldaNiaControlLibrary.CheckBoxEx();
            this.pl_mid = new System.Windows.Forms.Panel();
            this.nud_ratio = new EldaNiaControlLibrary.UserNumericUpDown();
            this.nud_height = new EldaNiaControlLibrary.UserNumericUpDown();
            this.nud_width = new EldaNiaControlLibrary.UserNumericUpDown();
            this.ck_yuhe = new EldaNiaControlLibrary.CheckBoxEx();
            this.pl_other = new System.Windows.Forms.Panel();
            this.btn_send_1 = new EldaNiaControlLibrary.ButtonEx();
            this.btn_add_file = new EldaNiaControlLibrary.ButtonEx();
            this.lb_filecount = new System.Windows.Forms.Label();
            this.lb_file = new System.Windows.Forms.ListBox();
            this.fpl_1 = new System.Windows.Forms.FlowLayoutPanel();
            this.fpl_other = new System.Windows.Forms.FlowLayoutPanel();
            this.ofd_file = new System.Windows.Forms.OpenFileDialog();
            this.tb_path = new System.Windows.Forms.TextBox();
            this.btn_output = new EldaNiaControlLibrary.ButtonEx();
            this.btn_create_other = new EldaNiaControlLibrary.ButtonEx();
            this.btn_fix = new EldaNiaControlLibrary.ButtonEx();
            this.btn_seting = new EldaNiaControlLibrary.ButtonEx();
            this.ck_topmost = new EldaNiaControlLibrary.CheckBoxEx();
            this.pl_left.SuspendLayout();
            this.pl_mid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_ratio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_height)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_width)).BeginInit();
            this.pl_other.SuspendLayout();
            this.SuspendLayout();
            // 
            // pl_left
            // 
            this.pl_left.Controls.Add(this.ck_guangzi);
            this.pl_left.Controls.Add(this.ck_guangzisz);
            this.pl_left.Controls.Add(this.ck_autocreate_after_renderout);
            this.pl_left.Controls.Add(this.btn_sx);
            this.pl_left.Controls.Add(this.btn_other_show);
            this.pl_left.Controls.Add(this.ck_layer);
            this.pl_left.Controls.Add(this.ck_ysdp);
            this.pl_left.Controls.Add(this.ck_ysbh);
            this.pl_left.Controls.Add(this.ck_depth);
            this.pl_left.Controls.Add(this.ck_shadow);
            this.pl_left.Controls.Add(this.ck_bjdh);
            this.pl_left.Controls.Add(this.ck_tqdh);
            this.pl_left.Location = new System.Drawing.Point(5, 232);
            this.pl_left.Name = "pl_left";
            this.pl_left.Size = new System.Drawing.Size(269, 156);
            this.pl_left.TabIndex = 0;
            // 
            // ck_guangzi
            // 
            this.ck_guangzi.AutoSize = true;
            this.ck_guangzi.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(161)))), ((int)(((byte)(224)))));
            this.ck_guangzi.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.ck_guangzi.Location = new System.Drawing.Point(67, 4);
            this.ck_guangzi.Name = "ck_guangzi";
            this.ck_guangzi.Size = new System.Drawing.Size(48, 16);
            this.ck_guangzi.TabIndex = 11;
            this.ck_guangzi.Text = "光子";
            this.ck_guangzi.UseVisualStyleBackColor = true;
            this.ck_guangzi.CheckedChanged += new System.EventHandler(this.ck_guangzi_CheckedChanged);
            // 
            // ck_guangzisz
            // 
            this.ck_guangzisz.AutoSize = true;
            this.ck_guangzisz.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(161)))), ((int)(((byte)(224)))));
            this.ck_guangzisz.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.ck_guangzisz.Location = new System.Drawing.Point(3, 95);
            this.ck_guangzisz.Name = "ck_guangzisz";
            this.ck_guangzisz.Size = new System.Drawing.Size(72, 16);
            this.ck_guangzisz.TabIndex = 10;
            this.ck_guangzisz.Text = "面板置顶";
            this.ck_guangzisz.UseVisualStyleBackColor = true;
            this.ck_guangzisz.CheckedChanged += new System.EventHandler(this.ck_guangzisz_CheckedChanged);
            // 
            // CK_autocreate_after_renderout
            // 
            this.ck_autocreate_after_renderout.AutoSize = true;
            this.ck_autocreate_after_renderout.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.ck_autocreate_after_renderout.Checked = true;
            this.ck_autocreate_after_renderout.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ck_autocreate_after_renderout.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.ck_autocreate_after_renderout.Location = new System.Drawing.Point(136, 87);
            this.ck_autocreate_after_renderout.Name = "CK_autocreate_after_renderout";
            this.ck_autocreate_after_renderout.Size = new System.Drawing.Size(120, 16);
            this.ck_autocreate_after_renderout.TabIndex = 9;
            this.ck_autocreate_after_renderout.Text = "辅助图生成素材";
            this.ck_autocreate_after_renderout.UseVisualStyleBackColor = true;
            this.ck_autocreate_after_renderout.CheckedChanged += new System.EventHandler(this.ck_autocreate_after_renderout_CheckedChanged);
            // 
            // btn_sx
            // 
            this.btn_sx.EnterBackColor = System.Drawing.Color.Orange;
            this.btn_sx.EnterForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.btn_sx.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btn_sx.FlatAppearance.BorderSize = 0;
            this.btn_sx.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_sx.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_sx.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_sx.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.btn_sx.HoverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btn_sx.Location = new System.Drawing.Point(180, 120);
            this.btn_sx.Name = "btn_sx";
            this.btn_sx.PressBackColor = System.Drawing.Color.AliceBlue;
            this.btn_sx.PressForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btn_sx.Radius = 10;
            this.btn_sx.Size = new System.Drawing.Size(80, 25);
            this.btn_sx.TabIndex = 8;
            this.btn_sx.Text = "开始渲染";
            this.btn_sx.UseVisualStyleBackColor = true;
            this.btn_sx.Click += new System.EventHandler(this.btn_sx_Click);
            // 
            // btn_other_show
            // 
            this.btn_other_show.EnterBackColor = System.Drawing.Color.Orange;
            this.btn_other_show.EnterForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.btn_other_show.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btn_other_show.FlatAppearance.BorderSize = 0;
            this.btn_other_show.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_other_show.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_other_show.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_other_show.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.btn_other_show.HoverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btn_other_show.Location = new System.Drawing.Point(80, 120);
            this.btn_other_show.Name = "btn_other_show";
            this.btn_other_show.PressBackColor = System.Drawing.Color.AliceBlue;
            this.btn_other_show.PressForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btn_other_show.Radius = 10;
            this.btn_other_show.Size = new System.Drawing.Size(80, 25);
            this.btn_other_show.TabIndex = 7;
            this.btn_other_show.Text = "队列渲染";
            this.btn_other_show.UseVisualStyleBackColor = true;
            this.btn_other_show.Click += new System.EventHandler(this.btn_other_show_Click);
            // 
            // ck_layer
            // 
            this.ck_layer.AutoSize = true;
            this.ck_layer.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.ck_layer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.ck_layer.Location = new System.Drawing.Point(136, 59);
            this.ck_layer.Name = "ck_layer";
            this.ck_layer.Size = new System.Drawing.Size(132, 16);
            this.ck_layer.TabIndex = 6;
            this.ck_layer.Text = "全部物体显示";
            this.ck_layer.UseVisualStyleBackColor = true;
            // 
            // ck_ysdp
            // 
            this.ck_ysdp.AutoSize = true;
            this.ck_ysdp.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.ck_ysdp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.ck_ysdp.Location = new System.Drawing.Point(136, 31);
            this.ck_ysdp.Name = "ck_ysdp";
            this.ck_ysdp.Size = new System.Drawing.Size(108, 16);
            this.ck_ysdp.TabIndex = 5;
            this.ck_ysdp.Text = "强制布灰";
            this.ck_ysdp.UseVisualStyleBackColor = true;
            // 
            // ck_ysbh
            // 
            this.ck_ysbh.AutoSize = true;
            this.ck_ysbh.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.ck_ysbh.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.ck_ysbh.Location = new System.Drawing.Point(136, 3);
            this.ck_ysbh.Name = "ck_ysbh";
            this.ck_ysbh.Size = new System.Drawing.Size(120, 16);
            this.ck_ysbh.TabIndex = 4;
            this.ck_ysbh.Text = "一键灰影修复";
            this.ck_ysbh.UseVisualStyleBackColor = true;
            this.ck_ysbh.CheckedChanged += new System.EventHandler(this.ck_ysbh_CheckedChanged);
            // 
            // ck_depth
            // 
            this.ck_depth.AutoSize = true;
            this.ck_depth.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(161)))), ((int)(((byte)(224)))));
            this.ck_depth.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.ck_depth.Location = new System.Drawing.Point(3, 72);
            this.ck_depth.Name = "ck_depth";
            this.ck_depth.Size = new System.Drawing.Size(54, 16);
            this.ck_depth.TabIndex = 3;
            this.ck_depth.Text = "深度";
            this.ck_depth.UseVisualStyleBackColor = true;
            this.ck_depth.CheckedChanged += new System.EventHandler(this.ck_bjdh_CheckedChanged);
            // 
            // ck_shadow
            // 
            this.ck_shadow.AutoSize = true;
            this.ck_shadow.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(161)))), ((int)(((byte)(224)))));
            this.ck_shadow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.ck_shadow.Location = new System.Drawing.Point(3, 49);
            this.ck_shadow.Name = "ck_shadow";
            this.ck_shadow.Size = new System.Drawing.Size(54, 16);
            this.ck_shadow.TabIndex = 2;
            this.ck_shadow.Text = "投影";
            this.ck_shadow.UseVisualStyleBackColor = true;
            this.ck_shadow.CheckedChanged += new System.EventHandler(this.ck_bjdh_CheckedChanged);
            // 
            // ck_bjdh
            // 
            this.ck_bjdh.AutoSize = true;
            this.ck_bjdh.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(161)))), ((int)(((byte)(224)))));
            this.ck_bjdh.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.ck_bjdh.Location = new System.Drawing.Point(3, 26);
            this.ck_bjdh.Name = "ck_bjdh";
            this.ck_bjdh.Size = new System.Drawing.Size(54, 16);
            this.ck_bjdh.TabIndex = 1;
            this.ck_bjdh.Text = "背景";
            this.ck_bjdh.UseVisualStyleBackColor = true;
            this.ck_bjdh.CheckedChanged += new System.EventHandler(this.ck_bjdh_CheckedChanged);
            // 
            // ck_tqdh
            // 
            this.ck_tqdh.AutoSize = true;
            this.ck_tqdh.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(161)))), ((int)(((byte)(224)))));
            this.ck_tqdh.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.ck_tqdh.Location = new System.Drawing.Point(3, 3);
            this.ck_tqdh.Name = "ck_tqdh";
            this.ck_tqdh.Size = new System.Drawing.Size(48, 16);
            this.ck_tqdh.TabIndex = 0;
            this.ck_tqdh.Text = "渲染";
            this.ck_tqdh.UseVisualStyleBackColor = true;
            this.ck_tqdh.CheckedChanged += new System.EventHandler(this.ck_bjdh_CheckedChanged);
            // 
            // pl_mid
            // 
            this.pl_mid.Controls.Add(this.nud_ratio);
            this.pl_mid.Controls.Add(this.nud_height);
            this.pl_mid.Controls.Add(this.nud_width);
            this.pl_mid.Controls.Add(this.ck_yuhe);
            this.pl_mid.Location = new System.Drawing.Point(2, 5);
            this.pl_mid.Name = "pl_mid";
            this.pl_mid.Size = new System.Drawing.Size(136, 95);
            this.pl_mid.TabIndex = 1;
            // 
            // nud_ratio
            // 
            this.nud_ratio.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.nud_ratio.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.nud_ratio.Location = new System.Drawing.Point(5, 66);
            this.nud_ratio.lText = "宽高比：";
            this.nud_ratio.Margin = new System.Windows.Forms.Padding(0);
            this.nud_ratio.Name = "nud_ratio";
            this.nud_ratio.Size = new System.Drawing.Size(107, 21);
            this.nud_ratio.TabIndex = 5;
            // 
            // nud_height
            // 
            this.nud_height.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.nud_height.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.nud_height.Location = new System.Drawing.Point(5, 35);
            this.nud_height.lText = "高度：";
            this.nud_height.Margin = new System.Windows.Forms.Padding(0);
            this.nud_height.Name = "nud_height";
            this.nud_height.Size = new System.Drawing.Size(107, 21);
            this.nud_height.TabIndex = 4;
            // 
            // nud_width
            // 
            this.nud_width.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.nud_width.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.nud_width.Location = new System.Drawing.Point(5, 8);
            this.nud_width.lText = "宽度：";
            this.nud_width.Margin = new System.Windows.Forms.Padding(0);
            this.nud_width.Name = "nud_width";
            this.nud_width.Size = new System.Drawing.Size(107, 21);
            this.nud_width.TabIndex = 3;
            // 
            // ck_yuhe
            // 
            this.ck_yuhe.AutoSize = true;
            this.ck_yuhe.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.ck_yuhe.Location = new System.Drawing.Point(116, 70);
            this.ck_yuhe.Name = "ck_yuhe";
            this.ck_yuhe.Size = new System.Drawing.Size(15, 14);
            this.ck_yuhe.TabIndex = 5;
            this.ck_yuhe.UseVisualStyleBackColor = true;
            this.ck_yuhe.CheckedChanged += new System.EventHandler(this.ck_yuhe_CheckedChanged);
            // 
            // pl_other
            // 
            this.pl_other.Controls.Add(this.btn_send_1);
            this.pl_other.Controls.Add(this.btn_add_file);
            this.pl_other.Controls.Add(this.lb_filecount);
            this.pl_other.Controls.Add(this.lb_file);
            this.pl_other.Location = new System.Drawing.Point(5, 394);
            this.pl_other.Name = "pl_other";
            this.pl_other.Size = new System.Drawing.Size(268, 130);
            this.pl_other.TabIndex = 2;
            this.pl_other.Visible = false;
            // 
            // btn_send_1
            // 
            this.btn_send_1.EnterBackColor = System.Drawing.Color.Orange;
            this.btn_send_1.EnterForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.btn_send_1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btn_send_1.FlatAppearance.BorderSize = 0;
            this.btn_send_1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_send_1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_send_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_send_1.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.btn_send_1.HoverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btn_send_1.Location = new System.Drawing.Point(201, 95);
            this.btn_send_1.Name = "btn_send_1";
            this.btn_send_1.PressBackColor = System.Drawing.Color.AliceBlue;
            this.btn_send_1.PressForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btn_send_1.Radius = 10;
            this.btn_send_1.Size = new System.Drawing.Size(60, 25);
            this.btn_send_1.TabIndex = 3;
            this.btn_send_1.Text = "开始渲染";
            this.btn_send_1.UseVisualStyleBackColor = true;
            this.btn_send_1.Click += new System.EventHandler(this.btn_send_1_Click);
            // 
            // btn_add_file
            // 
            this.btn_add_file.EnterBackColor = System.Drawing.Color.Orange;
            this.btn_add_file.EnterForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.btn_add_file.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btn_add_file.FlatAppearance.BorderSize = 0;
            this.btn_add_file.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_add_file.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_add_file.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_add_file.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.btn_add_file.HoverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btn_add_file.Location = new System.Drawing.Point(134, 96);
            this.btn_add_file.Name = "btn_add_file";
            this.btn_add_file.PressBackColor = System.Drawing.Color.AliceBlue;
            this.btn_add_file.PressForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btn_add_file.Radius = 10;
            this.btn_add_file.Size = new System.Drawing.Size(60, 25);
            this.btn_add_file.TabIndex = 2;
            this.btn_add_file.Text = "添加文件";
            this.btn_add_file.UseVisualStyleBackColor = true;
            this.btn_add_file.Click += new System.EventHandler(this.btn_add_file_Click);
            // 
            // lb_filecount
            // 
            this.lb_filecount.AutoSize = true;
            this.lb_filecount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(150)))), ((int)(((byte)(150)))));
            this.lb_filecount.Location = new System.Drawing.Point(3, 101);
            this.lb_filecount.Name = "lb_filecount";
            this.lb_filecount.Size = new System.Drawing.Size(0, 12);
            this.lb_filecount.TabIndex = 1;
            // 
            // lb_file
            // 
            this.lb_file.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.lb_file.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_file.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.lb_file.FormattingEnabled = true;
            this.lb_file.ItemHeight = 12;
            this.lb_file.Location = new System.Drawing.Point(0, 3);
            this.lb_file.Name = "lb_file";
            this.lb_file.Size = new System.Drawing.Size(261, 86);
            this.lb_file.TabIndex = 0;
            this.lb_file.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lb_file_MouseDoubleClick);
            // 
            // fpl_1
            // 
            this.fpl_1.Location = new System.Drawing.Point(136, 5);
            this.fpl_1.Name = "fpl_1";
            this.fpl_1.Size = new System.Drawing.Size(140, 95);
            this.fpl_1.TabIndex = 3;
            // 
            // fpl_other
            // 
            this.fpl_other.Location = new System.Drawing.Point(4, 105);
            this.fpl_other.Name = "fpl_other";
            this.fpl_other.Size = new System.Drawing.Size(270, 45);
            this.fpl_other.TabIndex = 4;
            // 
            // ofd_file
            // 
            this.ofd_file.FileName = "openFileDialog1";
            this.ofd_file.Multiselect = true;
            // 
            // tb_path
            // 
            this.tb_path.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.tb_path.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tb_path.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.tb_path.Location = new System.Drawing.Point(5, 205);
            this.tb_path.Name = "tb_path";
            this.tb_path.Size = new System.Drawing.Size(237, 21);
            this.tb_path.TabIndex = 6;
            this.tb_path.TextChanged += new System.EventHandler(this.tb_path_TextChanged);
            // 
            // btn_output
            // 
            this.btn_output.EnterBackColor = System.Drawing.Color.Orange;
            this.btn_output.EnterForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.btn_output.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btn_output.FlatAppearance.BorderSize = 0;
            this.btn_output.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_output.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_output.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_output.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.btn_output.HoverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btn_output.Location = new System.Drawing.Point(139, 166);
            this.btn_output.Name = "btn_output";
            this.btn_output.PressBackColor = System.Drawing.Color.AliceBlue;
            this.btn_output.PressForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btn_output.Radius = 10;
            this.btn_output.Size = new System.Drawing.Size(60, 30);
            this.btn_output.TabIndex = 12;
            this.btn_output.Text = "打开";
            this.btn_output.UseVisualStyleBackColor = true;
            this.btn_output.Click += new System.EventHandler(this.btn_output_Click);
            // 
            // btn_create_other
            // 
            this.btn_create_other.EnterBackColor = System.Drawing.Color.Orange;
            this.btn_create_other.EnterForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.btn_create_other.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btn_create_other.FlatAppearance.BorderSize = 0;
            this.btn_create_other.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_create_other.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_create_other.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_create_other.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.btn_create_other.HoverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btn_create_other.Location = new System.Drawing.Point(205, 166);
            this.btn_create_other.Name = "btn_create_other";
            this.btn_create_other.PressBackColor = System.Drawing.Color.AliceBlue;
            this.btn_create_other.PressForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btn_create_other.Radius = 10;
            this.btn_create_other.Size = new System.Drawing.Size(60, 30);
            this.btn_create_other.TabIndex = 10;
            this.btn_create_other.Text = "渲染";
            this.btn_create_other.UseVisualStyleBackColor = true;
            this.btn_create_other.Click += new System.EventHandler(this.btn_create_other_Click);
            // 
            // btn_fix
            // 
            this.btn_fix.EnterBackColor = System.Drawing.Color.Orange;
            this.btn_fix.EnterForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.btn_fix.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btn_fix.FlatAppearance.BorderSize = 0;
            this.btn_fix.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_fix.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_fix.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_fix.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.btn_fix.HoverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btn_fix.Location = new System.Drawing.Point(72, 166);
            this.btn_fix.Name = "btn_fix";
            this.btn_fix.PressBackColor = System.Drawing.Color.AliceBlue;
            this.btn_fix.PressForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btn_fix.Radius = 10;
            this.btn_fix.Size = new System.Drawing.Size(60, 30);
            this.btn_fix.TabIndex = 9;
            this.btn_fix.Text = "渲染布灰";
            this.btn_fix.UseVisualStyleBackColor = true;
            this.btn_fix.Click += new System.EventHandler(this.btn_fix_Click);
            // 
            // btn_seting
            // 
            this.btn_seting.EnterBackColor = System.Drawing.Color.Orange;
            this.btn_seting.EnterForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.btn_seting.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btn_seting.FlatAppearance.BorderSize = 0;
            this.btn_seting.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btn_seting.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btn_seting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_seting.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.btn_seting.HoverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btn_seting.Location = new System.Drawing.Point(7, 166);
            this.btn_seting.Name = "btn_seting";
            this.btn_seting.PressBackColor = System.Drawing.Color.AliceBlue;
            this.btn_seting.PressForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.btn_seting.Radius = 10;
            this.btn_seting.Size = new System.Drawing.Size(35, 30);
            this.btn_seting.TabIndex = 8;
            this.btn_seting.Text = "设置";
            this.btn_seting.UseVisualStyleBackColor = true;
            this.btn_seting.Click += new System.EventHandler(this.btn_seting_Click);
            // 
            // ck_topmost
            // 
            this.ck_topmost.AutoSize = true;
            this.ck_topmost.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(161)))), ((int)(((byte)(224)))));
            this.ck_topmost.Location = new System.Drawing.Point(248, 208);
            this.ck_topmost.Name = "ck_topmost";
            this.ck_topmost.Size = new System.Drawing.Size(15, 14);
            this.ck_topmost.TabIndex = 7;
            this.ck_topmost.UseVisualStyleBackColor = true;
            this.ck_topmost.CheckedChanged += new System.EventHandler(this.ck_topmost_CheckedChanged);
            // 
            // RenderTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.ClientSize = new System.Drawing.Size(280, 534);
            this.Controls.Add(this.btn_output);
            this.Controls.Add(this.btn_create_other);
            this.Controls.Add(this.btn_fix);
            this.Controls.Add(this.btn_seting);
            this.Controls.Add(this.ck_topmost);
            this.Controls.Add(this.tb_path);
            this.Controls.Add(this.fpl_other);
            this.Controls.Add(this.fpl_1);
            this.Controls.Add(this.pl_other);
            this.Controls.Add(this.pl_mid);
            this.Controls.Add(this.pl_left);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RenderTool";
            this.Text = "渲染精灵";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RenderTool_FormClosing);
            this.Load += new System.EventHandler(this.RenderTool_Load);
            this.Shown += new System.EventHandler(this.RenderTool_Shown);
            this.pl_left.ResumeLayout(false);
            this.pl_left.PerformLayout();
            this.pl_mid.ResumeLayout(false);
            this.pl_mid.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_ratio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_height)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_width)).EndInit();
            this.pl_other.ResumeLayout(false);
            this.pl_other.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
