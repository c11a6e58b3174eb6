/*
 * Tests two window behaviours of Form1. Minimizing hides the form in the tray icon, and only a
 * left click on the icon brings it back, which runs Form1_Load. The PokerStars button opens a
 * dialog listing the hand-history folders, which are found under a temporary XDG_DATA_HOME.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Launcher.Tests
{
    public class WindowTests
    {
        [Fact]
        public void MinimizingGoesToTheTrayAndALeftClickOnTheIconComesBack()
        {
            Form1 form = Ui.NewForm();
            NotifyIcon icon = Ui.Get<NotifyIcon>(form, "notifyIcon1");
            bool shown = false;
            // Showing the form the first time runs Form1_Load; with no server there it says so and
            // closes.
            form.Load += (sender, e) => shown = true;
            Ui.Set(form, "pass", Form1.Base64Encode("http://localhost:1"));
            using (new Dialogs())
            {
                // Xvfb has no window manager: the Resize of minimizing is raised here.
                form.WindowState = FormWindowState.Minimized;
                Ui.Call(form, "OnResize", EventArgs.Empty);
                Assert.True(icon.Visible);
                // A right click must leave the form in the tray, so Load has not run yet.
                Ui.Call(icon, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
                Assert.True(icon.Visible);
                Assert.False(shown);
                // Showing the form again runs Load and hides the icon.
                Ui.Call(icon, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.True(shown);
                Assert.False(icon.Visible);
            }
        }

        [Fact]
        public void HandHistoryFoldersListsThePokerStarsFolders()
        {
            Form1 form = Ui.NewForm();
            string data = Ui.TempFolder(), custom = Directory.CreateDirectory(data + "/Custom").FullName;
            Directory.CreateDirectory(data + "/PokerStars/HandHistory/SomePlayer");
            // The trailing slash on SaveMyHandsPath is absent from the listed path in the
            // assertion below.
            File.WriteAllText(data + "/PokerStars/user.ini", "SaveMyHandsPath=" + custom + "/\n");
            string old = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            try
            {
                // The folder search is pointed at the temporary tree instead of the user's data.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
                using (Dialogs dialogs = new Dialogs())
                {
                    Ui.Click(Ui.Get<Button>(form, "button8"));
                    // Single asserts that exactly one non-message dialog opened; its list box is
                    // still readable after it is answered.
                    ListBox folders = Ui.Get<ListBox>(dialogs.Forms.Single(), "lbFolders");
                    // The HandHistory folder itself is listed, not its player subfolder.
                    Assert.Equal(new[] { data + "/PokerStars/HandHistory, true", custom + ", true" }, folders.Items.Cast<string>());
                }
            }
            finally
            {
                // Restored even when an assertion fails, so later tests see the real data folder.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", old);
                form.Dispose();
            }
        }
    }
}
