/*
 * Sets only the dark background, the 300x60 client size, the name and the title. It adds no
 * controls and no handlers.
 */
using System.Drawing;
using MaxCustomControls;

namespace EldaNia.Forms
{
    /// <summary>
    /// 控制中心：插件启动时显示，其窗口句柄是登录页面的所属窗口
    /// </summary>
    public class ControlCenter : MaxForm
    {
        public ControlCenter()
        {
            this.BackColor = Color.FromArgb(40, 40, 40);
            this.ClientSize = new Size(300, 60);
            this.Name = "ControlCenter";
            this.Text = "控制中心";
        }
    }
}
