/*
 * Lists the textures of the host scene in a window and lets the user locate missing ones or copy
 * them into one folder. The host fills the list by calling BeginAddTexture, then AddTexture once
 * per texture, then EndAddTexture. EndAddTexture refreshes each texture, puts missing ones first,
 * rebuilds the list box and updates the two count labels. Search folders live in lbSearch and are
 * written to an ini section by SaveList after each change. The search and copy buttons walk mlist,
 * call Search or Redirect on entries, and rebuild the display through EndAddTexture, with
 * MaxScript gc() and getMax() run around the work.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MaxCustomControls;

using YjMaxscriptCommand;
using EldaNia.Code;
using EldaNiaServices;
using EldaNiaControlLibrary;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace EldaNia.Forms
{
    public class MapManage : MaxForm
    {
        /// <summary>
        /// Master texture list. The list box shows a de-duplicated copy, while the count label and
        /// the search and copy loops use every entry here.
        /// </summary>
        private List<BitmapTexture> mlist;
        private System.ComponentModel.IContainer components;
        private ListBox lbTextures;
        private Label lbCount;
        private Label lbMissing;
        private Label lbText;
        private ProgressBar pbProgress;
        private ListBox lbSearch;
        private ButtonEx bt1;
        private ButtonEx bt2;
        private ButtonEx bt6;
        private CheckBoxEx ckFind;
        private ToolTip toolTip1;
        private ButtonEx bt7;
        private Label tbTexDirectory;
        private ButtonEx btRefresh;

        /// <summary>
        /// Loads the saved search folders in the ini's key order. It points the copy target label
        /// at a subfolder of the texture save directory; if that setting is blank the label stays
        /// empty and bt7 refuses to run.
        /// </summary>
        public MapManage()
        {
            InitializeComponent();
            mlist = new List<BitmapTexture>();//贴图存储在这里

            //贴图列表
            lbTextures.DrawMode = DrawMode.OwnerDrawFixed;
            lbTextures.DrawItem += new DrawItemEventHandler(ListBoxTextures_DrawItem);

            //搜索目录列表
            lbSearch.DrawMode = DrawMode.OwnerDrawFixed;
            lbSearch.DrawItem += new DrawItemEventHandler(ListBoxSearch_DrawItem);

            //从ini文件中读取搜索目录列表
            foreach (var i in IniFile.New().GetKeys("搜索目录列表"))
            {
                lbSearch.Items.Add(i.Value);
            }

            //获取到贴图保存目录并显示到标签中
            string directory = Command.GetString("贴图保存目录", false);
            if (!string.IsNullOrWhiteSpace(directory))
            {
                tbTexDirectory.Text = Path.Combine(directory, "重置贴图");
            }

        }

        /// <summary>
        /// Call only between BeginAddTexture and EndAddTexture. BeginAddTexture sets the progress
        /// maximum, and ProgressBar throws if Value goes past Maximum, so adding more textures than
        /// the announced count fails.
        /// </summary>
        public void AddTexture(ulong handle, string filename, string type = "BitmapTexture")
        {
            ++pbProgress.Value;
            // The handle is cast from ulong to long before it is wrapped in an IntPtr; in an
            // unchecked context, values above long.MaxValue become negative.
            BitmapTexture t = new BitmapTexture(new IntPtr((long)handle), filename, type);
            mlist.Add(t);
        }

        //开始添加
        public void BeginAddTexture(int count)
        {
            // Clears the previous scene's entries so repeated loads do not pile up, and sizes the
            // progress bar to the expected number of AddTexture calls.
            mlist.Clear();
            pbProgress.Value = 0;
            pbProgress.Maximum = count;
        }

        //结束添加
        public void EndAddTexture()
        {
            //先刷新贴图
            RefreshTextures(null);
            //先排序，把丢失的贴图放前面
            mlist.Sort(delegate (BitmapTexture x, BitmapTexture y) { return -x.Missing.CompareTo(y.Missing); });
            //列表中删除原有项目，添加新项目
            lbTextures.Items.Clear();
            // The sort above negates the bool comparison. For example, true.CompareTo(false) is 1,
            // and negated it is -1, so missing textures come first. List.Sort is not stable, so
            // order within each group is not fixed. Distinct keeps the first item of each equal
            // group in order.
            lbTextures.Items.AddRange(mlist.Distinct(new BitmapTextureCompare()).ToArray());

            lbCount.Text = "贴图：" + mlist.Count.ToString();//贴图数量
            lbMissing.Text = "丢失：" + mlist.Count(a => a.Missing).ToString();//丢失贴图数量
            Command.Execute(@"gc()", false);
        }

        //获取贴图数量
        public int GetBitmapTextureCount()
        {
            return mlist.Count;
        }

        //刷新贴图
        public void RefreshTextures(string maxfilepath)
        {
            // EndAddTexture passes null here; it is handed unchanged to every texture's Refresh.
            mlist.ForEach(a => a.Refresh(maxfilepath));
        }

        public void ExecuteMaxscript(string maxfilepath)
        {
            // Backslashes are doubled before quotes are escaped; doing it the other way round
            // would double the backslash just added for each quote. For example, C:\a"b becomes
            // C:\\a\"b. A null path becomes an empty MaxScript string assigned to the variable a.
            string escaped = (maxfilepath ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");
            MaxscriptSDK.ExecuteMaxscriptCommand("a = \"" + escaped + "\"");
        }

        #region 界面功能
        //列表双击
        private void lbTextures_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // IndexFromPoint returns -1 when the click lands below the last item, and the else
            // branch then clears the selection.
            if (lbTextures.IndexFromPoint(e.Location) != -1)
            {
                var bitmapTexture = lbTextures.SelectedItem as BitmapTexture;
                if (!bitmapTexture.Missing)
                {
                    // The explorer /select switch opens the containing folder with the file
                    // highlighted; it is skipped for missing files, but the path is still printed.
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("explorer") { Arguments = @"/select," + "\"" + bitmapTexture.FileName + "\"" });
                }
                Command.Print(bitmapTexture.FileName);
            }
            else
            { lbTextures.SelectedIndex = -1; }
        }

        //绘制项目
        void ListBoxTextures_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index != -1)
            {
                var texture = lbTextures.Items[e.Index] as BitmapTexture;
                Brush brush = Brushes.Black;

                // Draw the background of the ListBox control for each item.
                e.DrawBackground();
                // Selected rows keep the black brush over the highlight background; other rows are
                // green when the file is found and red when it is missing.
                if (((e.State & DrawItemState.Selected) != DrawItemState.Selected))
                {
                    if (!texture.Missing)
                    {
                        brush = Brushes.Green;
                    }
                    else
                    {
                        brush = Brushes.Red;
                    }
                }

                // Draw the text of the list items.
                e.Graphics.DrawString(texture.Display(), e.Font, brush, e.Bounds, StringFormat.GenericDefault);
                // Draw the focus rectangle around the selected item.
                e.DrawFocusRectangle();
            }
        }

        //绘制搜索目录的项
        void ListBoxSearch_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index != -1)
            {
                var text = lbSearch.Items[e.Index].ToString();
                Brush brush = Brushes.LightGray;
                // Draw the background of the ListBox control for each item.
                e.DrawBackground();
                // Draw the text of the list items.
                e.Graphics.DrawString(text, e.Font, brush, e.Bounds, StringFormat.GenericDefault);
                // Draw the focus rectangle around the selected item.
                e.DrawFocusRectangle();
            }
        }

        #endregion



        #region 按钮功能
        //显示时设置背景色并执行getMax
        private void MapManage_Shown(object sender, EventArgs e)
        {
            BackColor = Color.FromArgb(40, 40, 40);
            Command.Execute(@"getMax()", false);
        }
        //关闭时，保存窗体位置
        private void MapManage_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The position is stored under the form's Name, and MapManage_Load reads it back from
            // the same key.
            Tool.SetPointFromIni(Name, Location);
        }
        //启动时，读取窗体位置
        private void MapManage_Load(object sender, EventArgs e)
        {
            Location = Tool.GetPointFromIni(Name);
        }
        //单击列表显示贴图信息
        private void lbTextures_MouseClick(object sender, MouseEventArgs e)
        {
            if (lbTextures.IndexFromPoint(e.Location) != -1)
            {
                lbText.Text = (lbTextures.SelectedItem)?.ToString();
            }
            else
            { lbTextures.SelectedIndex = -1; }
        }

        //添加搜索目录按钮
        private void bt1_Click(object sender, EventArgs e)
        {
            var commonOpenFileDialog = new CommonOpenFileDialog
            {
                Title = "浏览文件",
                IsFolderPicker = true,
            };
            var dir = Command.GetString("贴图保存目录", false);

            // The dialog starts in the save directory only when that folder exists; otherwise it
            // uses the dialog's default start folder.
            if (Directory.Exists(dir))                                   //判断文件路径是否存在
            {
                commonOpenFileDialog.InitialDirectory = dir;
            }
            if (commonOpenFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                // Contains compares exact strings, so the same folder written with different case
                // or a trailing slash is added again.
                if (!lbSearch.Items.Contains(commonOpenFileDialog.FileName))
                {
                    lbSearch.Items.Add(commonOpenFileDialog.FileName);       //将获得的路径添加到列表中
                }
            }
            // Runs even when the dialog is cancelled; it only rewrites the unchanged list.
            SaveList();
        }

        //搜索目录双击打开
        private void lbSearch_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (lbSearch.IndexFromPoint(e.Location) != -1)
            {
                var dir = lbSearch.SelectedItem.ToString();
                if (Directory.Exists(dir))
                {
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("explorer") { Arguments = @"/open," + "\"" + dir + "\"" });
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("目录不存在");
                }
                Command.Print(dir);
            }
            else
            { lbSearch.SelectedIndex = -1; }
        }

        //搜索目录删除
        private void bt2_Click(object sender, EventArgs e)
        {
            // The loop walks backwards so RemoveAt does not shift items it has not visited yet.
            // For example, with items 1 and 2 selected out of 0 to 2, it removes 2 and then 1; a
            // forward loop would skip the item that moved down.
            for (var i = lbSearch.Items.Count - 1; i >= 0; i--)
            {
                if (lbSearch.GetSelected(i))
                {
                    lbSearch.Items.RemoveAt(i);
                }
            }
            SaveList();
        }

        //保存搜索目录列表
        void SaveList()
        {
            //先删除所有记录
            foreach (var i in IniFile.New().GetKeys("搜索目录列表"))
            {
                // Every old key is deleted first because keys are list indexes 0..n-1. Shrinking
                // from four folders to three would otherwise leave key 3 behind, and the
                // constructor would load it again.
                IniFile.New().DeleteKey("搜索目录列表", i.Key);
            }
            //添加记录
            for (int i = 0; i < lbSearch.Items.Count; i++)
            {
                IniFile.New().SetIniValue("搜索目录列表", i.ToString(), lbSearch.Items[i].ToString());
            }
        }

        //丢失贴图选择
        private void bt3_Click(object sender, EventArgs e)
        {
            // Adds missing textures to the current selection rather than replacing it; lbTextures
            // allows multiple selection.
            for (int i = 0; i < lbTextures.Items.Count; i++)
            {
                if ((lbTextures.Items[i] as BitmapTexture).Missing)
                {
                    lbTextures.SetSelected(i, true);
                }
            }
        }

        //全选贴图
        private void bt4_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < lbTextures.Items.Count; i++)
            {
                lbTextures.SetSelected(i, true);
            }
        }

        //取消贴图选择
        private void bt5_Click(object sender, EventArgs e)
        {
            lbTextures.SelectedIndex = -1;
        }

        //在选中目录中搜索贴图
        private void bt6_Click(object sender, EventArgs e)
        {
            var searchDir = string.Empty;
            // With multiple selection, SelectedItem is the first selected folder; with none
            // selected, the texture save directory is used.
            if (lbSearch.SelectedIndex == -1)
            {
                //未选中则默认搜索 保存目录
                searchDir = Command.GetString("贴图保存目录", false);
            }
            else
            {
                searchDir = lbSearch.SelectedItem.ToString();
            }

            // Holding Alt replaces the chosen folder with one from a picker; cancelling the picker
            // abandons the search.
            if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
            {
                var commonOpenFileDialog = new CommonOpenFileDialog
                {
                    Title = "浏览文件",
                    IsFolderPicker = true
                };
                if (commonOpenFileDialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    searchDir = commonOpenFileDialog.FileName;
                }
                else return;
            }

            if (string.IsNullOrWhiteSpace(searchDir)) return;
            try
            {
                Command.Execute(@"gc()", false);
                // The progress maximum is the total texture count when ckFind is checked,
                // otherwise the missing count parsed from lbMissing, matching which entries the
                // loop below searches.
                pbProgress.Maximum = ckFind.Checked ? mlist.Count : int.Parse(lbMissing.Text.Split('：')[1]);
                pbProgress.Value = 0;
                for (int i = 0; i < mlist.Count; i++)
                {
                    var bt = mlist[i];
                    if (ckFind.Checked || bt.Missing)
                    {
                        bt.Search(searchDir);
                    }
                }
                Command.Execute(@"getMax()", false);
                // EndAddTexture re-sorts the list and recounts missing textures after the
                // searches. If anything throws, the catch still runs getMax().
                EndAddTexture();
            }
            catch
            {
                Command.Execute(@"getMax()", false);
            }
        }

        //复制和重置按钮
        private void bt7_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(tbTexDirectory.Text))
            {
                if (!Directory.Exists(tbTexDirectory.Text))
                {
                    Directory.CreateDirectory(tbTexDirectory.Text);
                }
                Command.Execute(@"gc()", false);
                pbProgress.Maximum = mlist.Count;
                pbProgress.Value = 0;
                //复制并重置贴图
                for (int i = 0; i < mlist.Count; i++)
                {
                    var bt = mlist[i];
                    // The target keeps only the file name, so textures with the same name from
                    // different folders share one target. The first one copied stays there,
                    // because an existing target is never overwritten.
                    string m = Path.Combine(tbTexDirectory.Text, Path.GetFileName(bt.FileName));
                    if ((File.Exists(bt.FileName)) && (!File.Exists(m)))
                    {
                        File.Copy(bt.FileName, m, true);
                    }
                    // Redirects whenever the target file exists, even if the source was missing,
                    // so a missing texture whose name already sits in the folder is pointed there.
                    // The string comparison skips textures that already point at the target.
                    if (File.Exists(m) && bt.FileName != m)
                    {
                        bt.Redirect(m);
                    }
                    ++pbProgress.Value;
                }
                EndAddTexture();
                // The copy folder joins the search folders and is saved, so later searches can
                // find it.
                if (!lbSearch.Items.Contains(tbTexDirectory.Text))
                {
                    lbSearch.Items.Add(tbTexDirectory.Text);
                }
                SaveList();
                Command.Execute(@"getMax()", false);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("还未选择搜索目录");
            }
        }
        #endregion

        /// <summary>
        /// The refresh button's Click; it saves the search folders and rebuilds the
        /// texture list from the current mlist without reloading it from the scene.
        /// </summary>
        private void btRefresh_Click(object sender, EventArgs e)
        {
            SaveList();
            EndAddTexture();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Both list boxes use MultiExtended selection, which bt2's removal loop
        /// and the select-all and select-missing handlers depend on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapManage));
            this.lbTextures = new System.Windows.Forms.ListBox();
            this.lbCount = new System.Windows.Forms.Label();
            this.lbMissing = new System.Windows.Forms.Label();
            this.lbText = new System.Windows.Forms.Label();
            this.pbProgress = new System.Windows.Forms.ProgressBar();
            this.lbSearch = new System.Windows.Forms.ListBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.bt7 = new EldaNiaControlLibrary.ButtonEx();
            this.ckFind = new EldaNiaControlLibrary.CheckBoxEx();
            this.bt6 = new EldaNiaControlLibrary.ButtonEx();
            this.bt2 = new EldaNiaControlLibrary.ButtonEx();
            this.bt1 = new EldaNiaControlLibrary.ButtonEx();
            this.tbTexDirectory = new System.Windows.Forms.Label();
            this.btRefresh = new EldaNiaControlLibrary.ButtonEx();
            this.SuspendLayout();
            // 
            // lbTextures
            // 
            this.lbTextures.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.lbTextures.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbTextures.ForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.lbTextures.FormattingEnabled = true;
            this.lbTextures.ItemHeight = 12;
            this.lbTextures.Location = new System.Drawing.Point(0, 22);
            this.lbTextures.Name = "lbTextures";
            this.lbTextures.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbTextures.Size = new System.Drawing.Size(490, 242);
            this.lbTextures.TabIndex = 0;
            this.lbTextures.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbTextures_MouseClick);
            this.lbTextures.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbTextures_MouseDoubleClick);
            // 
            // lbCount
            // 
            this.lbCount.AutoSize = true;
            this.lbCount.ForeColor = System.Drawing.Color.DarkOrange;
            this.lbCount.Location = new System.Drawing.Point(5, 3);
            this.lbCount.Name = "lbCount";
            this.lbCount.Size = new System.Drawing.Size(41, 12);
            this.lbCount.TabIndex = 1;
            this.lbCount.Text = "贴图：";
            // 
            // lbMissing
            // 
            this.lbMissing.AutoSize = true;
            this.lbMissing.ForeColor = System.Drawing.Color.DarkOrange;
            this.lbMissing.Location = new System.Drawing.Point(80, 3);
            this.lbMissing.Name = "lbMissing";
            this.lbMissing.Size = new System.Drawing.Size(47, 12);
            this.lbMissing.TabIndex = 2;
            this.lbMissing.Text = "丢失：0";
            // 
            // lbText
            // 
            this.lbText.ForeColor = System.Drawing.Color.FromArgb(150, 150, 150);
            this.lbText.Location = new System.Drawing.Point(5, 275);
            this.lbText.Name = "lbText";
            this.lbText.Size = new System.Drawing.Size(480, 40);
            this.lbText.TabIndex = 3;
            this.lbText.Text = "";
            // 
            // pbProgress
            // 
            this.pbProgress.Location = new System.Drawing.Point(0, 268);
            this.pbProgress.Margin = new System.Windows.Forms.Padding(0);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new System.Drawing.Size(490, 2);
            this.pbProgress.TabIndex = 4;
            // 
            // lbSearch
            // 
            this.lbSearch.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.lbSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbSearch.ForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.lbSearch.FormattingEnabled = true;
            this.lbSearch.ItemHeight = 12;
            this.lbSearch.Location = new System.Drawing.Point(0, 322);
            this.lbSearch.Name = "lbSearch";
            this.lbSearch.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbSearch.Size = new System.Drawing.Size(410, 122);
            this.lbSearch.TabIndex = 6;
            this.lbSearch.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lbSearch_MouseDoubleClick);
            // 
            // toolTip1
            // 
            this.toolTip1.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
            this.toolTip1.ForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            // 
            // bt7
            // 
            this.bt7.EnterBackColor = System.Drawing.Color.Orange;
            this.bt7.EnterForeColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.bt7.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.bt7.FlatAppearance.BorderSize = 0;
            this.bt7.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.bt7.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.bt7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt7.HoverBackColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.bt7.HoverForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.bt7.Location = new System.Drawing.Point(12, 458);
            this.bt7.Name = "bt7";
            this.bt7.PressBackColor = System.Drawing.Color.AliceBlue;
            this.bt7.PressForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.bt7.Radius = 10;
            this.bt7.Size = new System.Drawing.Size(60, 20);
            this.bt7.TabIndex = 11;
            this.bt7.Text = "复制重置";
            this.toolTip1.SetToolTip(this.bt7, "复制贴图到目录并重置贴图路径");
            this.bt7.UseVisualStyleBackColor = true;
            this.bt7.Click += new System.EventHandler(this.bt7_Click);
            // 
            // ckFind
            // 
            this.ckFind.AutoSize = true;
            this.ckFind.BaseColor = System.Drawing.Color.FromArgb(51, 161, 224);
            this.ckFind.ForeColor = System.Drawing.Color.FromArgb(150, 150, 150);
            this.ckFind.Location = new System.Drawing.Point(419, 402);
            this.ckFind.Name = "ckFind";
            this.ckFind.Size = new System.Drawing.Size(72, 16);
            this.ckFind.TabIndex = 10;
            this.ckFind.Text = "搜索全部";
            this.toolTip1.SetToolTip(this.ckFind, "选中时搜索全部贴图，否则只搜索丢失的贴图");
            this.ckFind.UseVisualStyleBackColor = true;
            // 
            // bt6
            // 
            this.bt6.EnterBackColor = System.Drawing.Color.Orange;
            this.bt6.EnterForeColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.bt6.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.bt6.FlatAppearance.BorderSize = 0;
            this.bt6.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.bt6.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.bt6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt6.HoverBackColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.bt6.HoverForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.bt6.Location = new System.Drawing.Point(425, 424);
            this.bt6.Name = "bt6";
            this.bt6.PressBackColor = System.Drawing.Color.AliceBlue;
            this.bt6.PressForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.bt6.Radius = 10;
            this.bt6.Size = new System.Drawing.Size(60, 20);
            this.bt6.TabIndex = 9;
            this.bt6.Text = "搜索";
            this.toolTip1.SetToolTip(this.bt6, "在选中的目录中搜索贴图，按住Alt可另选目录");
            this.bt6.UseVisualStyleBackColor = true;
            this.bt6.Click += new System.EventHandler(this.bt6_Click);
            // 
            // bt2
            // 
            this.bt2.EnterBackColor = System.Drawing.Color.Orange;
            this.bt2.EnterForeColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.bt2.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.bt2.FlatAppearance.BorderSize = 0;
            this.bt2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.bt2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.bt2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt2.HoverBackColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.bt2.HoverForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.bt2.Location = new System.Drawing.Point(425, 351);
            this.bt2.Name = "bt2";
            this.bt2.PressBackColor = System.Drawing.Color.AliceBlue;
            this.bt2.PressForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.bt2.Radius = 10;
            this.bt2.Size = new System.Drawing.Size(60, 20);
            this.bt2.TabIndex = 8;
            this.bt2.Text = "删除";
            this.toolTip1.SetToolTip(this.bt2, "删除选中的搜索目录");
            this.bt2.UseVisualStyleBackColor = true;
            this.bt2.Click += new System.EventHandler(this.bt2_Click);
            // 
            // bt1
            // 
            this.bt1.EnterBackColor = System.Drawing.Color.Orange;
            this.bt1.EnterForeColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.bt1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.bt1.FlatAppearance.BorderSize = 0;
            this.bt1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.bt1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.bt1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt1.HoverBackColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.bt1.HoverForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.bt1.Location = new System.Drawing.Point(425, 322);
            this.bt1.Name = "bt1";
            this.bt1.PressBackColor = System.Drawing.Color.AliceBlue;
            this.bt1.PressForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.bt1.Radius = 10;
            this.bt1.Size = new System.Drawing.Size(60, 20);
            this.bt1.TabIndex = 7;
            this.bt1.Text = "添加";
            this.toolTip1.SetToolTip(this.bt1, "添加搜索目录");
            this.bt1.UseVisualStyleBackColor = true;
            this.bt1.Click += new System.EventHandler(this.bt1_Click);
            // 
            // tbTexDirectory
            // 
            this.tbTexDirectory.Location = new System.Drawing.Point(86, 462);
            this.tbTexDirectory.Name = "tbTexDirectory";
            this.tbTexDirectory.Size = new System.Drawing.Size(399, 37);
            this.tbTexDirectory.TabIndex = 12;
            this.tbTexDirectory.Text = "";
            // 
            // btRefresh
            // 
            this.btRefresh.EnterBackColor = System.Drawing.Color.Orange;
            this.btRefresh.EnterForeColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.btRefresh.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.btRefresh.FlatAppearance.BorderSize = 0;
            this.btRefresh.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btRefresh.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btRefresh.HoverBackColor = System.Drawing.Color.FromArgb(70, 70, 70);
            this.btRefresh.HoverForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.btRefresh.Location = new System.Drawing.Point(425, 378);
            this.btRefresh.Name = "btRefresh";
            this.btRefresh.PressBackColor = System.Drawing.Color.AliceBlue;
            this.btRefresh.PressForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.btRefresh.Radius = 10;
            this.btRefresh.Size = new System.Drawing.Size(60, 20);
            this.btRefresh.TabIndex = 13;
            this.btRefresh.Text = "刷新";
            this.btRefresh.UseVisualStyleBackColor = true;
            this.btRefresh.Click += new System.EventHandler(this.btRefresh_Click);
            // 
            // MapManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.ClientSize = new System.Drawing.Size(489, 510);
            this.Controls.Add(this.btRefresh);
            this.Controls.Add(this.tbTexDirectory);
            this.Controls.Add(this.bt7);
            this.Controls.Add(this.ckFind);
            this.Controls.Add(this.bt6);
            this.Controls.Add(this.bt2);
            this.Controls.Add(this.bt1);
            this.Controls.Add(this.lbSearch);
            this.Controls.Add(this.pbProgress);
            this.Controls.Add(this.lbText);
            this.Controls.Add(this.lbMissing);
            this.Controls.Add(this.lbCount);
            this.Controls.Add(this.lbTextures);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MapManage";
            this.Text = "贴图管理";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MapManage_FormClosing);
            this.Load += new System.EventHandler(this.MapManage_Load);
            this.Shown += new System.EventHandler(this.MapManage_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
