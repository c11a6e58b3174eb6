// Stand-in for the TyronM MinTrayBtn library, which draws a "to tray" button into the window's
// title bar. Under X11 the window manager draws the title bar, so this stand-in raises
// MinTrayBtnClicked when the window is minimized instead, and puts the window back to Normal.
using System;
using System.Windows.Forms;

namespace TyronM
{
    public class MinTrayBtn
    {
        private readonly Form form;

        public event EventHandler MinTrayBtnClicked;

        public MinTrayBtn(Form form)
        {
            this.form = form;
            form.Resize += Form_Resize;
        }

        private void Form_Resize(object sender, EventArgs e)
        {
            if (form.WindowState != FormWindowState.Minimized)
                return;
            form.WindowState = FormWindowState.Normal;
            MinTrayBtnClicked?.Invoke(form, EventArgs.Empty);
        }
    }
}
