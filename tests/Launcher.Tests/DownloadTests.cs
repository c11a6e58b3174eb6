using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Launcher.Tests
{
    /// <summary>
    /// Check, select, remove, download, auto-download, live tracking and the log check, against
    /// the hand-history server stand-in.
    /// </summary>
    [Collection("server")]
    public class DownloadTests
    {
        /// <summary>
        /// Must match the port HandServer falls back to when started without one, 8711; Listed uses
        /// it to ask the server directly.
        /// </summary>
        private const string Server = "http://localhost:8711";
        private readonly HandServerFixture server;

        public DownloadTests(HandServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Returns a zip whose entries each hold the text "PokerStars Hand #1 of &lt;entry
        /// name&gt;". The bytes are read only after the zip stream's using block has finished the
        /// archive, and MemoryStream.ToArray still works once the stream is closed.
        /// </summary>
        private static byte[] Zip(params string[] entries)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                using (ZipOutputStream zip = new ZipOutputStream(memory))
                {
                    foreach (string entry in entries)
                    {
                        zip.PutNextEntry(new ZipEntry(entry));
                        byte[] text = Encoding.UTF8.GetBytes("PokerStars Hand #1 of " + entry);
                        zip.Write(text, 0, text.Length);
                    }
                }
                return memory.ToArray();
            }
        }

        /// <summary>
        /// A new e-mail whose package holds the given files of PokerStars (site 8), and a form
        /// that has checked it.
        /// </summary>
        private Form1 Checked(string mail, params string[] files)
        {
            // Each file becomes a package.txt record "stake;site;date;type;struc;end;file" with
            // fixed values and site 8, and its zip holds a CAP_, an HH_ and a sub/CAP_ entry: for
            // "s1.zip" these are CAP_s1.zip.txt, HH_s1.zip.txt and sub/CAP_s1.zip.txt, which the
            // unzip test checks one by one.
            List<string> records = new List<string>();
            Dictionary<string, byte[]> bytes = new Dictionary<string, byte[]>();
            foreach (string file in files)
            {
                records.Add("0.5/1;8;2026-12-01;NLH;Cash;2026-12-02;" + file);
                bytes[file] = Zip("CAP_" + file + ".txt", "HH_" + file + ".txt", "sub/CAP_" + file + ".txt");
            }
            server.AddPackage(mail, records.ToArray(), bytes);
            Form1 form = Ui.NewForm();
            Ui.Get<MaskedTextBox>(form, "tbEmail").Text = mail;
            // The check is expected to finish within the click, since callers read g_Dls right
            // after it without pumping.
            Ui.Click(Ui.Get<Button>(form, "pbCheck"));
            return form;
        }

        private static string Listed(string mail)
        {
            return new WebClient().DownloadString(Server + "/today3.php?id=" + mail).Trim();
        }

        private static void WaitForWorker(Form1 form)
        {
            // Waits until dlWorker is idle and pbCheck is enabled again, which the tests take as
            // the job having ended; the assert fails the test when Ui.Pump returns false.
            BackgroundWorker worker = Ui.Get<BackgroundWorker>(form, "dlWorker");
            Assert.True(Ui.Pump(() => !worker.IsBusy && Ui.Get<Button>(form, "pbCheck").Enabled));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CheckListsTheNewFiles(bool plainHttp)
        {
            string mail = "check" + plainHttp + "@mail.example";
            server.AddPackage(mail, new[] { "0.5/1;8;2026-12-01;NLH;Cash;2026-12-02;a.zip" }, new Dictionary<string, byte[]> { { "a.zip", Zip("a.txt") } });
            Form1 form = Ui.NewForm();
            // Form1_Load takes the plain-HTTP choice from the box; here the box is ticked, then set.
            Ui.Get<CheckBox>(form, "cbLog").Checked = true;
            Ui.Get<CheckBox>(form, "cbLog").Checked = plainHttp;
            Ui.Get<MaskedTextBox>(form, "tbEmail").Text = mail;

            Ui.Click(Ui.Get<Button>(form, "pbCheck"));

            // Traced from the record "0.5/1;8;2026-12-01;NLH;Cash;2026-12-02;a.zip": stake is
            // field 0, site 1, date 2, type 3, struc 4, end 5 and file 6; the expected array lists
            // them in Site, Struc, Stake, Type, Date, End order, then the e-mail and the file.
            Download download = Assert.Single(form.g_Dls);
            Assert.Equal(new[] { "8", "Cash", "0.5/1", "NLH", "2026-12-01", "2026-12-02", mail, "a.zip" },
                new[] { download.Site, download.Struc, download.Stake, download.Type, download.Date, download.End, download.Mail, download.File });
            // A newly listed file is expected to start selected, which is why the Download button
            // is enabled.
            Assert.True(download.Down);
            Assert.True(Ui.Get<Button>(form, "pbDownload").Enabled);
        }

        [Fact]
        public void CheckOfAnEmptyPackageSaysSo()
        {
            // With no files there are no records, so today3 lists nothing and the form is expected
            // to say so.
            Form1 form = Checked("empty@mail.example");

            Assert.Empty(form.g_Dls);
            Assert.Contains("Sorry, no new handhistories available yet...", Ui.Get<TextBox>(form, "tbProgress").Text);
        }

        [Fact]
        public void DownloadUnzipsArchivesAndMarksDone()
        {
            string stars = Ui.TempFolder();
            string archive = Ui.TempFolder();
            Form1 form = Checked("down@mail.example", "s1.zip");
            Ui.Get<MaskedTextBox>(form, "tbStars").Text = stars;
            // Only CAP entries are to be unzipped, and the zip is copied to the archive folder and
            // then removed from the PokerStars folder.
            Ui.Get<CheckBox>(form, "cbUnzipCap").Checked = true;
            Ui.Get<MaskedTextBox>(form, "tbArchive").Text = archive;
            Ui.Get<CheckBox>(form, "cbCopyZip").Checked = true;
            Ui.Get<CheckBox>(form, "cbDeleteZip").Checked = true;

            Ui.Click(Ui.Get<Button>(form, "pbDownload"));
            WaitForWorker(form);

            // The zip is expected to unpack into a folder named after it without its extension,
            // s1, keeping its sub folder; the HH_ entry is skipped because only the CAP box is
            // ticked.
            Assert.True(File.Exists(Path.Combine(stars, "s1", "CAP_s1.zip.txt")));
            Assert.True(File.Exists(Path.Combine(stars, "s1", "sub", "CAP_s1.zip.txt")));
            Assert.False(File.Exists(Path.Combine(stars, "s1", "HH_s1.zip.txt")));
            Assert.True(File.Exists(Path.Combine(archive, "s1.zip")));
            Assert.False(File.Exists(Path.Combine(stars, "s1.zip")));
            // Finished downloads leave the list, and the server no longer lists the file, so the
            // form reported it done.
            Assert.Empty(form.g_Dls);
            Assert.Equal("", Listed("down@mail.example"));
            Assert.Contains("Task completed...", Ui.Get<TextBox>(form, "tbProgress").Text);
        }

        [Fact]
        public void CancelledDownloadLeavesNoPartialZip()
        {
            string stars = Ui.TempFolder();
            Form1 form = Checked("cancel@mail.example", "c1.zip");
            Ui.Get<MaskedTextBox>(form, "tbStars").Text = stars;

            Ui.Click(Ui.Get<Button>(form, "pbDownload"));
            // What pbStop's Yes does, before the worker's first block has been shown.
            Ui.Get<BackgroundWorker>(form, "dlWorker").CancelAsync();
            WaitForWorker(form);

            Assert.Contains("Download of c1.zip cancelled...", Ui.Get<TextBox>(form, "tbProgress").Text);
            // A cancelled file leaves no zip in the destination and is not reported done, so the
            // server still lists it.
            Assert.False(File.Exists(Path.Combine(stars, "c1.zip")));
            Assert.NotEqual("", Listed("cancel@mail.example"));
        }

        [Fact]
        public void DownloadWithoutTheSiteFolderIsCancelled()
        {
            // tbStars is left empty, so there is no PokerStars destination and the download is
            // refused: the row stays and the server keeps listing the file.
            Form1 form = Checked("nofolder@mail.example", "n1.zip");

            Ui.Click(Ui.Get<Button>(form, "pbDownload"));
            WaitForWorker(form);

            Assert.Contains("Download cancelled... Set an existing destination folder for PokerStars in the preferences tab please.", Ui.Get<TextBox>(form, "tbProgress").Text);
            Assert.Single(form.g_Dls);
            Assert.NotEqual("", Listed("nofolder@mail.example"));
        }

        [Fact]
        public void SelectingAndRemovingRowsTellsTheServer()
        {
            string mail = "remove@mail.example";
            Form1 form = Checked(mail, "r1.zip", "r2.zip", "r3.zip");
            DataGridView grid = Ui.Get<DataGridView>(form, "dgvFiles");
            // Binding the grid to g_Dls lets the cell-click calls below address the list's rows by
            // index.
            grid.DataSource = form.g_Dls;

            // pbUnselect and pbSelect are expected to clear and set Down on every row; ending
            // unselected means only the row ticked below is selected.
            Ui.Click(Ui.Get<Button>(form, "pbUnselect"));
            Assert.All(form.g_Dls, d => Assert.False(d.Down));
            Ui.Click(Ui.Get<Button>(form, "pbSelect"));
            Assert.All(form.g_Dls, d => Assert.True(d.Down));
            Ui.Click(Ui.Get<Button>(form, "pbUnselect"));
            using (new Dialogs())
            {
                // The row's Download box, then the row's Remove button, then Remove selected.
                Ui.Call(grid, "OnCellContentClick", new DataGridViewCellEventArgs(1, 0));
                Assert.True(form.g_Dls[0].Down);
                Ui.Call(grid, "OnCellContentClick", new DataGridViewCellEventArgs(0, 2));
                Assert.Equal(2, form.g_Dls.Count);
                // Removing the selected rows then drops the ticked r1, leaving r2.
                Ui.Click(Ui.Get<Button>(form, "pbRemoveSel"));
            }

            Assert.Equal("r2.zip", Assert.Single(form.g_Dls).File);
            Assert.Equal("0.5/1;8;2026-12-01;NLH;Cash;2026-12-02;" + Server + "/files/remove%40mail.example/r2.zip;", Listed(mail));
        }

        [Fact]
        public void AutoDownloadChecksAndDownloadsAtOnce()
        {
            string stars = Ui.TempFolder();
            server.AddPackage("auto@mail.example", new[] { "1/2;8;2026-12-03;NLH;Cash;2026-12-04;u1.zip" }, new Dictionary<string, byte[]> { { "u1.zip", Zip("CAP_u.txt") } });
            Form1 form = Ui.NewForm();
            Ui.Get<MaskedTextBox>(form, "tbEmail").Text = "auto@mail.example";
            Ui.Get<MaskedTextBox>(form, "tbStars").Text = stars;

            // Ticking checkBox1 is expected to switch auto-download on at once: select is
            // disabled, timer1 runs, and the worker checks and downloads u1.zip without a click.
            Ui.Get<CheckBox>(form, "checkBox1").Checked = true;

            Assert.False(Ui.Get<Button>(form, "pbSelect").Enabled);
            Assert.True(Ui.Get<Timer>(form, "timer1").Enabled);
            WaitForWorker(form);
            Assert.True(File.Exists(Path.Combine(stars, "u1.zip")));
            // Unticking is expected to give the select button back.
            Ui.Get<CheckBox>(form, "checkBox1").Checked = false;
            Assert.True(Ui.Get<Button>(form, "pbSelect").Enabled);
        }

        [Fact]
        public void LiveTrackingWritesTheTrackedFileAndStampsIt()
        {
            string mail = "track@mail.example";
            string stars = Ui.TempFolder();
            string hand = "PokerStars Hand #42: Hold'em No Limit ($0.50/$1.00)";
            // There are no package records; t1.txt only sits in the e-mail's folder, where
            // Tracking_DownloadFile finds it as the last field of a line present in that folder's
            // tracking.txt.
            server.AddPackage(mail, new string[0], new Dictionary<string, byte[]> { { "t1.txt", Encoding.UTF8.GetBytes(hand) } });
            // Tracking_FileList returns this line only while its first field, T42, has not been
            // stamped through Tracking_SetTimeStamp.
            File.WriteAllText(Path.Combine(server.Data, mail, "tracking.txt"), "T42;0.5/1;8;Cash;NLH;2026-12-05;t1.txt\n");
            Form1 form = Ui.NewForm();
            Ui.Get<MaskedTextBox>(form, "tbEmail").Text = mail;
            Ui.Get<MaskedTextBox>(form, "tbStars").Text = stars;

            Ui.Click(Ui.Get<Button>(form, "pbTracking"));
            WaitForWorker(form);
            // The first run is expected to write the server's text of t1.txt under its own name in
            // the PokerStars folder.
            Assert.Equal(hand, File.ReadAllText(Path.Combine(stars, "t1.txt")));
            // The second run finds T42 stamped, so the list comes back empty and the form is
            // expected to report that nothing is new.
            Ui.Click(Ui.Get<Button>(form, "pbTracking"));
            WaitForWorker(form);

            // Global.g_LiveTracking is static and outlives the form, so the test turns it off
            // itself.
            Global.g_LiveTracking = false;
            Assert.Contains("No new hand histories yet...", Ui.Get<TextBox>(form, "tbTracking").Text);
        }

        [Fact]
        public void LogCheckReportsTheTableIds()
        {
            string folder = Ui.TempFolder();
            // Each table id is expected to run from "bltable" up to the first "}", so "bltable
            // 8001} x}" gives "bltable 8001", and the line without "bltable" gives nothing.
            File.WriteAllLines(Path.Combine(folder, "PokerStars.log.0"), new[] { "MSG_0x0001 open bltable 7001} done", "nothing here", "MSG bltable 7002}" });
            File.WriteAllLines(Path.Combine(folder, "PokerStars.log.1"), new[] { "MSG bltable 8001} x}" });
            Form1 form = Ui.NewForm();
            // The static log lists are replaced so that only the two temp files are read: s_Logs
            // is sent as room 0, s_LogsES as room 1.
            Form1.s_Logs.Clear();
            Form1.s_LogsES.Clear();
            Form1.s_Logs.Add(Path.Combine(folder, "PokerStars.log.0"));
            Form1.s_LogsES.Add(Path.Combine(folder, "PokerStars.log.1"));
            string log = Path.Combine(server.Data, "tracking_log.txt");
            File.Delete(log);

            BackgroundWorker worker = Ui.Get<BackgroundWorker>(form, "bwLog");
            // The worker is started directly, without a button.
            worker.RunWorkerAsync();
            Assert.True(Ui.Pump(() => !worker.IsBusy));

            Assert.Equal(new[] { "bltable 7001;0", "bltable 7002;0", "bltable 8001;1" }, File.ReadAllLines(log));
        }
    }
}
