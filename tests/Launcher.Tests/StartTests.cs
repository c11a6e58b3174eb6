using System;
using System.Windows.Forms;
using Xunit;

namespace Launcher.Tests
{
    [Collection("server")]
    public class StartTests
    {
        [Fact]
        public void StartRestoresPreferencesAndMeetsTheExpiredVersion()
        {
            Form1 form = Ui.NewForm();
            Global.WriteMySetting("email", "joe@mail.example");
            Global.WriteMySetting("dest_sta", "/tmp/stars");
            Global.WriteMyBoolSetting("cbDelNonCap", true);
            Global.WriteMyBoolSetting("cbLog", true);
            int columns = 0;
            using (Dialogs dialogs = new Dialogs(() => columns = Ui.Get<DataGridView>(form, "dgvFiles").Columns.Count))
            {
                form.Show();
                Assert.True(Ui.Pump(() => form.IsDisposed || !form.Visible, 10000));
                Assert.Contains(dialogs.Messages, m => m.StartsWith("Your client version expired."));
            }
            Assert.Equal("joe@mail.example", Ui.Get<MaskedTextBox>(form, "tbEmail").Text);
            Assert.Equal("/tmp/stars", Ui.Get<MaskedTextBox>(form, "tbStars").Text);
            Assert.True(Ui.Get<CheckBox>(form, "cbUnzipCap").Checked);
            Assert.True(Ui.Get<CheckBox>(form, "cbLog").Checked);
            Assert.Equal(8, columns);
        }
    }
}
