// Stand-in for 3ds Max's MaxCustomControls assembly (not the host itself): the form base class
// that every tool window of the plug-in derives from.
using System.Windows.Forms;

namespace MaxCustomControls
{
    public class MaxForm : Form
    {
        public void ShowModeless() => Show();

        public DialogResult ShowModal() => ShowDialog();
    }
}
