using System.Windows.Forms;

namespace Launcher
{
    /// <summary>
    /// Lists the hand-history folders that Form1 detects on this machine.
    /// </summary>
    public class Form2 : Form
    {
        private ListBox lbFolders;

        public Form2(Form1 form1)
        {
            lbFolders = new ListBox();
            lbFolders.Dock = DockStyle.Fill;
            lbFolders.Items.AddRange(form1.DetectImportFolders().ToArray());
            Controls.Add(lbFolders);
            Text = "Hand-history folders";
            Width = 600;
            Height = 300;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
