// Stand-in for MouseHook (a global Windows mouse hook through SetWindowsHookEx, not in the tree), used by
// ContextPopup to fade out on a click elsewhere: while installed, an application message filter raises
// MouseDown with the screen position of every mouse button press in the program.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalveZa.Application.Gui.ContextPanels
{
    public delegate void MouseHookEventHandler(object sender, MouseHookEventArgs e);

    public class MouseHookEventArgs : EventArgs
    {
        public MouseHookEventArgs(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; private set; }
        public int Y { get; private set; }
    }

    public class MouseHook : IMessageFilter
    {
        private const int WM_LBUTTONDOWN = 0x201;
        private const int WM_RBUTTONDOWN = 0x204;
        private const int WM_MBUTTONDOWN = 0x207;

        private bool installed;

        public event MouseHookEventHandler MouseDown;

        public void Install()
        {
            if (installed)
                return;
            System.Windows.Forms.Application.AddMessageFilter(this);
            installed = true;
        }

        public void Uninstall()
        {
            System.Windows.Forms.Application.RemoveMessageFilter(this);
            installed = false;
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg != WM_LBUTTONDOWN && m.Msg != WM_RBUTTONDOWN && m.Msg != WM_MBUTTONDOWN)
                return false;
            Control control = Control.FromHandle(m.HWnd);
            if (control == null || MouseDown == null)
                return false;
            int lParam = (int)m.LParam.ToInt64();
            Point screen = control.PointToScreen(new Point((short)(lParam & 0xFFFF), (short)(lParam >> 16)));
            MouseDown(this, new MouseHookEventArgs(screen.X, screen.Y));
            return false;
        }
    }
}
