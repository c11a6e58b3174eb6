/*
 * Tests what Form1 does when it is shown: restoring stored preferences, moving the old HHLoader
 * registry key into LH, and reporting the server's answer or a failed connection. They also test
 * the Update button. Start shows the form while a Dialogs instance answers every modal dialog. It
 * then pumps messages until the form closes or hides, and returns the message-box texts the form
 * showed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Launcher.Tests
{
    /// <summary>
    /// The start (Form1_Load behind the version check), the preferences and the Update button.
    /// </summary>
    [Collection("server")]
    public class StartTests
    {
        /// <summary>
        /// Shows the form as the program does and answers its messages until it closes.
        /// </summary>
        private static List<string> Start(Form1 form, Action whileOpen = null)
        {
            using (Dialogs dialogs = new Dialogs(whileOpen))
            {
                form.Show();
                // Fails the test if the form is still open and visible after 10 seconds.
                Assert.True(Ui.Pump(() => form.IsDisposed || !form.Visible, 10000));
                return dialogs.Messages;
            }
        }

        [Fact]
        public void StartRestoresPreferencesAndMeetsTheExpiredVersion()
        {
            Form1 form = Ui.NewForm();
            // These are written after NewForm clears LH, so the load must read them back.
            Global.WriteMySetting("email", "joe@mail.example");
            Global.WriteMySetting("dest_sta", "/tmp/stars");
            Global.WriteMyBoolSetting("cbDelNonCap", true);
            Global.WriteMyBoolSetting("cbLog", true);
            // The old settings key is renamed into LH with its values and sub-keys.
            Registry.CurrentUser.DeleteSubKeyTree("Software\\HHLoader", false);
            using (RegistryKey old = Registry.CurrentUser.CreateSubKey("Software\\HHLoader"))
            {
                old.SetValue("WIDTH", "900");
                old.CreateSubKey("Sites").SetValue("stars", "/old/stars");
            }
            int columns = 0;

            // The column count is read while the expired-version message is still open, before it
            // is answered.
            List<string> messages = Start(form, () => columns = Ui.Get<DataGridView>(form, "dgvFiles").Columns.Count);

            Assert.Contains(messages, m => m.StartsWith("Your client version expired."));
            Assert.Equal("joe@mail.example", Ui.Get<MaskedTextBox>(form, "tbEmail").Text);
            Assert.Equal("/tmp/stars", Ui.Get<MaskedTextBox>(form, "tbStars").Text);
            // The value stored as cbDelNonCap comes back on the cbUnzipCap box.
            Assert.True(Ui.Get<CheckBox>(form, "cbUnzipCap").Checked);
            Assert.True(Ui.Get<CheckBox>(form, "cbLog").Checked);
            Assert.Equal(8, columns);
            // The rename removes the old key, and its values and sub-keys are found under LH.
            Assert.Null(Registry.CurrentUser.OpenSubKey("Software\\HHLoader"));
            Assert.Equal("900", Global.ReadMySetting("WIDTH"));
            Assert.Equal("/old/stars", Registry.CurrentUser.OpenSubKey("Software\\LH\\Sites").GetValue("stars"));
        }

        [Fact]
        public void StartWithoutTheServerSaysTheConnectionFailed()
        {
            Form1 form = Ui.NewForm();
            // The pass field holds the server address Base64-encoded. Port 1 on localhost points
            // the form where nothing is expected to answer.
            Ui.Set(form, "pass", Form1.Base64Encode("http://localhost:1"));

            List<string> messages = Start(form);

            Assert.Contains(messages, m => m.Contains("Connection to handhistory-server failed"));
        }

        [Fact]
        public void PreferencesAreStoredAsTheyChangeAndRestoredAtTheNextStart()
        {
            Form1 first = Ui.NewForm();
            Ui.Get<MaskedTextBox>(first, "tbPPPoker").Text = "/tmp/pppoker";
            Ui.Get<MaskedTextBox>(first, "tbStarsNJ").Text = "/tmp/nj";
            Ui.Get<CheckBox>(first, "cbStarsNJ").Checked = true;
            Ui.Get<CheckBox>(first, "cbSubZip").Checked = true;
            Ui.Get<CheckBox>(first, "cbUnzipiPoker1").Checked = false;

            // This form is made without NewForm, so LH keeps what the first form stored when its
            // controls changed; no save call is made.
            Form1 second = new Form1();
            Start(second);

            Assert.Equal("/tmp/pppoker", Ui.Get<MaskedTextBox>(second, "tbPPPoker").Text);
            Assert.Equal("/tmp/nj", Ui.Get<MaskedTextBox>(second, "tbStarsNJ").Text);
            Assert.True(Ui.Get<CheckBox>(second, "cbStarsNJ").Checked);
            Assert.True(Ui.Get<CheckBox>(second, "cbSubZip").Checked);
            Assert.False(Ui.Get<CheckBox>(second, "cbUnzipiPoker1").Checked);
        }

        [Fact]
        public void UpdateStartsTheUpdaterAndCloses()
        {
            Form1 form = Ui.NewForm();
            using (new Dialogs())
            {
                // Any dialog the update opens is answered Yes; the form must be disposed within 10
                // seconds.
                Ui.Click(Ui.Get<Button>(form, "button4"));
                Assert.True(Ui.Pump(() => form.IsDisposed, 10000));
            }
        }
    }
}
