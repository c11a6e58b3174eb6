/*
 * Main form's startup, teardown and hand-history download flow. On load it restores saved settings
 * into the controls, builds the file grid bound to g_Dls, and checks the client version with the
 * server; a failed or expired check closes the form. pbCheck_Click fills g_Dls from a
 * semicolon-separated server reply, and the grid lets the user tick or remove entries.
 * pbDownload_Click copies the control values into fields through initDL and then starts dlWorker.
 * AddLine and AddLineTracking are the ways text reaches the two progress boxes, and they can be
 * called from any thread.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Net;
using System.IO.Compression;
using HHConverter;
using System.Threading;
using Microsoft.Win32;
using Launcher.LiveTracking;
using ICSharpCode.SharpZipLib.Zip;
using Launcher.Properties;
namespace Launcher
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Startup runs in a fixed order: restore settings, open the browsers, build the grid,
        /// check the version, find log files, then migrate old registry and file leftovers. Each
        /// step has its own try/catch, so a failure in one step does not stop the later ones. The
        /// exception is the version check, which closes the form on failure.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                // If either stored size can't be read or converted, the catch keeps the designer
                // size. The first run uses the defaults of 875 by 600, and Form1_FormClosing saves
                // the size it reads back here.
                this.Width = Convert.ToInt32(Global.ReadMySetting("width", 875));
                this.Height = Convert.ToInt32(Global.ReadMySetting("height", 600));
            }
            catch (Exception)
            {
            }

            WebBrowserHelper.FixBrowserVersion();            
            
            // The tray icon's menu is built here. Its "-" entry is the WinForms separator between
            // Show and Exit.
            m_menu = new ContextMenu();
            m_menu.MenuItems.Add(0, new MenuItem("Show", new EventHandler(Show_Click)));
            m_menu.MenuItems.Add(1, new MenuItem("-"));
            m_menu.MenuItems.Add(2, new MenuItem("Exit", new EventHandler(Exit_Click)));

            notifyIcon1.ContextMenu = m_menu;

            // tooltips
            ttAutoDownload = new ToolTip();
            ttAutoDownload.ToolTipTitle = "Auto-Download";
            ttAutoDownload.ReshowDelay = 10;
            ttAutoDownload.InitialDelay = 10;
            ttAutoDownload.ShowAlways = true;

            ttTracking = new ToolTip();
            ttTracking.ToolTipTitle = "Auto-Tracking";
            ttTracking.ReshowDelay = 10;
            ttTracking.InitialDelay = 10;
            ttTracking.ShowAlways = true;

            try
            {
                // Selecting index 0 throws if the combo box has no items, and the empty catch then
                // leaves nothing selected.
                cmbxExportFormat.SelectedIndex = 0;
            }
            catch {}
            

            // All of the settings share one try block. If any read or cast throws, every setting
            // after it keeps its designer value.
            try
            {
                tbEmail.Text = (string)Global.ReadMySetting("email");
                tbiPoker.Text = (string)Global.ReadMySetting("dest_ipn");
                tbStarsCA.Text = (string)Global.ReadMySetting("dest_zoom");
                tbStars.Text = (string)Global.ReadMySetting("dest_sta");
                tbStarsES.Text = (string)Global.ReadMySetting("dest_ses");
                tbStarsIT.Text = (string)Global.ReadMySetting("dest_stait");
                tbStarsNJ.Text = (string)Global.ReadMySetting("dest_stafr");
                tbStarsPA.Text = (string)Global.ReadMySetting("dest_stapa");
                tbCoinPoker.Text = (string)Global.ReadMySetting("tbCoinPoker");
                tbCoinPokerPS.Text = (string)Global.ReadMySetting("tbCoinPokerPS");
                tbGG.Text = (string)Global.ReadMySetting("dest_ong");
                tbMerge.Text = (string)Global.ReadMySetting("dest_mge");
                tbEEE.Text = (string)Global.ReadMySetting("dest_eee");
                tbWPN.Text = (string)Global.ReadMySetting("dest_wpn");
                tbPPPoker.Text = (string)Global.ReadMySetting("tbPPPoker");

                cbLog.Checked = Global.ReadMySetting("cbLog", false);
                // use_php decides how pbCheck_Click fetches the package list. It is set again from
                // the checkbox in initDL.
                use_php = cbLog.Checked;
                cbStarsCA.Checked = Global.ReadMySetting("cbStarsCA", false);
                cbUnzipiPoker1.Checked = Global.ReadMySetting("unzip_ipn1", true);
                cbGG.Checked = Global.ReadMySetting("cbGG", false);
                cbUnzipWinamax.Checked = Global.ReadMySetting("unzip_winamax", false);
                cbEEE.Checked = Global.ReadMySetting("unzip_eee", false);                
                cbUnzipWpn.Checked = Global.ReadMySetting("unzip_wpn", false);
                cbEEEPF.Checked = Global.ReadMySetting("unzip_eeepf", false);
                cbUnzipNonCap.Checked = Global.ReadMySetting("cbDelCap", false);
                cbUnzipCap.Checked = Global.ReadMySetting("cbDelNonCap", false);
                cbStarsIT.Checked = Global.ReadMySetting("cbStarsIT", false);
                cbStarsNJ.Checked = Global.ReadMySetting("cbStarsNJ", false);

                cbCopyZip.Checked = Global.ReadMySetting("cbCopyZip", false);
                cbDeleteZip.Checked = Global.ReadMySetting("cbDeleteZip", false);
                cbSubZip.Checked = Global.ReadMySetting("cbSubZip", false);
                tbArchive.Text = (string)Global.ReadMySetting("tbArchive");
                cbStarsESFRPT.Checked = Global.ReadMySetting("cbStarsESFRPT", false);
                cbStarsPA.Checked = Global.ReadMySetting("cbStarsPA", false);
                cbCoinPoker.Checked = Global.ReadMySetting("cbCoinPoker", false);
                cbCoinPokerPS.Checked = Global.ReadMySetting("cbCoinPokerPS", false);
                cbPPPoker.Checked = Global.ReadMySetting("cbPPPoker", false);

            }
            catch (Exception) {}

            
            
            webBrowser1.Navigate("http://www.gardebex.example/client.php#one");
            
            string nul = webBrowser2.Version.ToString();
            nul = nul + "1";
            webBrowser2.Navigate("http://gardebex.example/blog/");

            // Tab 4 is the default, and the first run opens tab 0 instead. run1 is cleared right
            // after, so every later start opens tab 4.
            tabControl1.SelectedIndex = 4;
            if (Global.ReadMySetting("run1", true))
            {
                tabControl1.SelectedIndex = 0;
            }

            Global.WriteMyBoolSetting("run1", false);
            
            // Images are appended in a fixed order, so each one's position in m_IconList depends
            // on this sequence. The repeated none entries keep those positions filled, and adding
            // or removing a line shifts every later index.
            Global.m_IconList.Add(Resources.none);
            Global.m_IconList.Add(Resources.party);
            Global.m_IconList.Add(Resources.coinpokericonsmall);
            Global.m_IconList.Add(Resources.none);
            Global.m_IconList.Add(Resources.ip);
            Global.m_IconList.Add(Resources.none);
            Global.m_IconList.Add(Resources.merge);
            Global.m_IconList.Add(Resources.ongame);            
            Global.m_IconList.Add(Resources.stars);            
            Global.m_IconList.Add(Resources.abs);            
            Global.m_IconList.Add(Resources.eeepoker);            
            Global.m_IconList.Add(Resources.win);            
            Global.m_IconList.Add(Resources.mic);     
            Global.m_IconList.Add(Resources.wp);
            Global.m_IconList.Add(Resources.none);
            Global.m_IconList.Add(Resources.ggpoker);
            Global.m_IconList.Add(Resources.sca);
            Global.m_IconList.Add(Resources.sit);
            Global.m_IconList.Add(Resources.snj);
            Global.m_IconList.Add(Resources.sesfrpt);
            
            // timer1 fires every 3,600,000 ms, which is one hour. timer2 fires every 300,000 ms,
            // which is five minutes.
            timer1.Interval = 1000 * 60 * 60;
            timer2.Interval = 5 * 1000 * 60;

            // Columns are defined by hand, and each DataPropertyName binds to the Download
            // property of the same name.
            dgvFiles.AutoGenerateColumns = false;
            DataGridViewButtonColumn dgvcRemove = new DataGridViewButtonColumn();
            dgvcRemove.HeaderText = "Remove";
            dgvcRemove.Name = "Remove";
            dgvcRemove.Visible = true;
            dgvcRemove.Text = "Remove";
            dgvcRemove.UseColumnTextForButtonValue = true;
            dgvcRemove.FlatStyle = FlatStyle.System;
            dgvcRemove.CellTemplate.Style.BackColor = Color.LightGray;

            DataGridViewCheckBoxColumn dgvcDown = new DataGridViewCheckBoxColumn();
            dgvcDown.DataPropertyName = "Down";
            dgvcDown.Name = "Down";
            dgvcDown.ThreeState = false;
            dgvcDown.HeaderText = "Download?";
            dgvcDown.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            DataGridViewImageColumn dgvcRoom = new DataGridViewImageColumn();
            dgvcRoom.DataPropertyName = "Room";
            dgvcRoom.Name = "Room";
            dgvcRoom.HeaderText = "Room";
            dgvcRoom.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            DataGridViewTextBoxColumn dgvcStruc = new DataGridViewTextBoxColumn();
            dgvcStruc.DataPropertyName = "Struc";
            dgvcStruc.Name = "Struc";
            dgvcStruc.HeaderText = "Struct";
            dgvcStruc.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            DataGridViewTextBoxColumn dgvcStake = new DataGridViewTextBoxColumn();
            dgvcStake.DataPropertyName = "Stake";
            dgvcStake.Name = "Stake";
            dgvcStake.HeaderText = "Stake";
            dgvcStake.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;


            DataGridViewTextBoxColumn dgvcType = new DataGridViewTextBoxColumn();
            dgvcType.DataPropertyName = "Type";
            dgvcType.Name = "Type";
            dgvcType.HeaderText = "Type";
            dgvcType.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            DataGridViewTextBoxColumn dgvcDate = new DataGridViewTextBoxColumn();
            dgvcDate.DataPropertyName = "Date";
            dgvcDate.Name = "Date";
            dgvcDate.HeaderText = "Date";            
            dgvcDate.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            DataGridViewTextBoxColumn dgvcEnd = new DataGridViewTextBoxColumn();
            dgvcEnd.DataPropertyName = "End";
            dgvcEnd.Name = "End";
            dgvcEnd.HeaderText = "End";
            dgvcEnd.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            
            // The order in which columns are added sets their indexes: Remove is 0 and Down is 1.
            // dgvFiles_CellContentClick depends on those two indexes.
            dgvFiles.Columns.Add(dgvcRemove);
            dgvFiles.Columns.Add(dgvcDown);
            dgvFiles.Columns.Add(dgvcRoom);
            dgvFiles.Columns.Add(dgvcStruc);
            dgvFiles.Columns.Add(dgvcStake);
            dgvFiles.Columns.Add(dgvcType);
            dgvFiles.Columns.Add(dgvcDate);
            dgvFiles.Columns.Add(dgvcEnd);
            dgvFiles.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            // The grid shows g_Dls directly, so pbCheck_Click and the remove handler update the
            // grid just by changing that list.
            dgvFiles.DataSource = g_Dls;
            WebClient wc = new WebClient();
            try
            {
                // Only the first line of the server's reply is read, and the two checks below look
                // at its last and first characters.
                Stream str = wc.OpenRead(Base64Decode(pass) + "/v.php?v=211");
                string varcheck = new StreamReader(str).ReadLine();
                str.Close();
                // A reply ending in "9" shows the expiry message and closes the form. The next
                // check still runs, and any exception jumps to the catch below, which also closes.
                if (varcheck.EndsWith("9"))
                {
                    ErrorMessage("Your client version expired.\nPlease visit www.gardebex.example/client.php and download the new client.\n");
                    this.Close();
                }
                // A reply starting with "1" turns on log checking. The file search below can still
                // turn it off.
                if (varcheck.StartsWith("1"))
                {
                    s_CheckLog = true;
                }

            }
            catch (Exception ex)
            {
                // Any network or read failure, including a null reply whose EndsWith throws, shows
                // the full exception text and closes the form.
                ErrorMessage(ex.ToString() + "Connection to handhistory-server failed or client version expired.\nPlease check your firewall, contact support@gardebex.example\n");
                this.Close();
            }
            
            try
            {
                // Up to six log files are looked for under local application data, as .log.0 and
                // .log.1 in each of three folders. The first two folders add to s_Logs, and the
                // third adds to s_LogsES.
                s_LocalFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                string fileName = "";
                fileName = s_LocalFolder + "\\PokerStars.EU\\PokerStars.log.0";                
                if (File.Exists(fileName))
                {
                    s_Logs.Add(fileName);
                }

                fileName = s_LocalFolder + "\\PokerStars.EU\\PokerStars.log.1";
                if (File.Exists(fileName))
                {
                    s_Logs.Add(fileName);
                }

                fileName = s_LocalFolder + "\\PokerStars\\PokerStars.log.0";
                if (File.Exists(fileName))
                {
                    s_Logs.Add(fileName);
                }

                fileName = s_LocalFolder + "\\PokerStars\\PokerStars.log.1";
                if (File.Exists(fileName))
                {
                    s_Logs.Add(fileName);
                }

                fileName = s_LocalFolder + "\\PokerStars.ES\\PokerStars.log.0";
                if (File.Exists(fileName))
                {
                    s_LogsES.Add(fileName);
                }

                fileName = s_LocalFolder + "\\PokerStars.ES\\PokerStars.log.1";
                if (File.Exists(fileName))
                {
                    s_LogsES.Add(fileName);
                }
            }
            catch (Exception ex)
            {
                g_Log.AddToLog("log: " + ex.ToString(), true);
            }       
            
            // If no log file was found, log checking is switched off even when the server asked
            // for it.
            if (s_LogsES.Count == 0 && s_Logs.Count == 0)
            {
                s_CheckLog = false;
            }

            // bwLog starts only when log checking is still on and the worker is not already
            // running.
            if (s_CheckLog && !this.bwLog.IsBusy)
            {
                this.bwLog.RunWorkerAsync();
            }

            try
            {
                // If HKCU\Software\HHLoader has a WIDTH value, that subkey is renamed to LH.
                // Errors are ignored, so a failed rename is tried again on the next start.
                if (Global.registryValueExists("HKCU", "Software\\HHLoader", "WIDTH"))
                {
                    RegistryUtilities l = new RegistryUtilities();
                    RegistryKey root = Registry.CurrentUser.CreateSubKey("Software\\");
                    l.RenameSubKey(root, "HHLoader", "LH");
                    root.Close();
                }
            }
            catch { }

            try
            {
                // Deletes a leftover HHLoader.exe beside the application, if there is one. Errors
                // such as a locked file are ignored.
                if (File.Exists(Global.AppPath + "\\HHLoader.exe"))
                {
                    File.Delete(Global.AppPath + "\\HHLoader.exe");
                }
            }
            catch { }
            
        }

        /// <summary>
        /// Show() comes before the size is read, so a form hidden in the tray still saves a real
        /// size. Form1_Load reads these values back.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Show();

            Global.WriteMySetting("width", this.Width.ToString());
            Global.WriteMySetting("height", this.Height.ToString());
        }

        private void pbHome_Click(object sender, EventArgs e)
        {
            webBrowser1.Navigate("http://www.gardebex.example/client.php#one");
        }
        private void pbPrev_Click(object sender, EventArgs e)
        {
            webBrowser1.Document.Window.History.Back(1);
        }
        private void pbNext_Click(object sender, EventArgs e)
        {
            webBrowser1.Document.Window.History.Forward(1);
        }       
        /// <summary>
        /// Static, so it can be called before the form's handle exists, as Form1_Load does before
        /// closing.
        /// </summary>
        public static void ErrorMessage(string err)
        {
            MessageBox.Show(err, "Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        private void button3_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                tbiPoker.Text = folderBrowserDialog1.SelectedPath;
            }
        }
        delegate void AddLineDel(string line);
        /// <summary>
        /// Can be called from any thread. Off the UI thread it passes itself to the UI thread with
        /// a synchronous Invoke, so the caller waits until the text is added.
        /// </summary>
        private void AddLine(string line)
        {
            if (tbProgress.InvokeRequired)
            {
                AddLineDel addline = new AddLineDel(AddLine);
                this.Invoke(addline, new object[] { line });
            }
            else
            {
                DateTime now = DateTime.Now;
                string printline = now.ToString() +" : " + line ;
                // Each entry gets a local timestamp, but no line break is added, so callers end
                // their text with "\r\n".
                tbProgress.Text += printline;

            }
        }

        /// <summary>
        /// Counts '\n' characters plus one. For example, "a\nb" gives 2, and an empty string gives
        /// 1.
        /// </summary>
        private static int CountLines(string s)
        {
            int ret = 0;
            foreach (char c in s)
            {
                if (c == '\n') ret++;
            }
            return ret + 1;
        }
        delegate void AddLineTrackingDel(string line);
        /// <summary>
        /// Marshals to the UI thread the same way as AddLine. It also stores the current line count
        /// in LiveTrackingLines before adding text.
        /// </summary>
        private void AddLineTracking(string line)
        {
            if (tbTracking.InvokeRequired)
            {
                AddLineTrackingDel addline = new AddLineTrackingDel(AddLineTracking);
                this.Invoke(addline, new object[] { line });
            }
            else
            {

                LiveTrackingLines = tbTracking.Lines.Length;
                DateTime now = DateTime.Now;
                string printline = now.ToString() + " : " + line;
                // Past 50 lines, the text up to and including the first '\n' is dropped before the
                // new text is appended. One line goes out for each call, so the box stays near 51
                // lines. If there is no '\n', the new line is not added at all.
                if (LiveTrackingLines > 50)
                {
                    int i = tbTracking.Text.IndexOf('\n');
                    if (i != -1)
                    {
                        tbTracking.Text = tbTracking.Text.Substring(i + 1) + printline;
                    }
                }
                else
                {
                    tbTracking.Text += printline;
                }
            }

        }

        /// <summary>
        /// Decodes the Base64 text into bytes. The first four bytes are a length in machine byte
        /// order, and the rest is a gzip stream. Unpacking stops at that length or at the end of
        /// the stream, and the result is read as UTF-8 text.
        /// </summary>
        private string Decompress(string compressedString)
        {
            byte[] gZipBuffer = Convert.FromBase64String(compressedString);
            using (MemoryStream msi = new MemoryStream())
            {
                // For example, a stored length of 10 means at most 10 bytes are kept, even if the
                // gzip data holds more.
                int dataLength = BitConverter.ToInt32(gZipBuffer, 0);
                msi.Write(gZipBuffer, 4, gZipBuffer.Length - 4);

                msi.Position = 0;
                using (MemoryStream output = new MemoryStream())
                {
                    using (GZipStream gs = new GZipStream(msi, CompressionMode.Decompress))
                    {
                        byte[] chunk = new byte[4096];
                        int read;
                        // Each read asks only for what is left of the stated length, up to 4096
                        // bytes. A read returning 0 ends the loop early, so a short stream gives
                        // fewer bytes than stated.
                        while (output.Length < dataLength && (read = gs.Read(chunk, 0, (int)Math.Min(chunk.Length, dataLength - output.Length))) > 0)
                        {
                            output.Write(chunk, 0, read);
                        }
                    }
                    return Encoding.UTF8.GetString(output.ToArray());
                }
            }
        }

        /// <summary>
        /// Asks the server for the package belonging to the address in tbEmail. It uses either a
        /// plain HTTP request or the SOAP service, depending on use_php, and rebuilds g_Dls from
        /// the reply.
        /// </summary>
        private void pbCheck_Click(object sender, EventArgs e)
        {
            WebClient wc = new WebClient();
            string vartoday = "";
            try
            {
                if (use_php)
                {
                    Stream str = wc.OpenRead(Base64Decode(pass) + "/today3.php?id=" + Uri.EscapeDataString(tbEmail.Text));
                    vartoday = new StreamReader(str).ReadLine();
                    str.Close();
                }
                else
                {
                    // The SOAP reply comes packed in the format read by Decompress, and the
                    // timeout is 50,000 ms.
                    Service1 service = new Service1();
                    service.Timeout = 50000;
                    string result = service.Today3(tbEmail.Text, "GardeBexCom");
                    result = Decompress(result);
                    vartoday = result;
                }

                // A null reply, or one shorter than two characters, means nothing is available,
                // and g_Dls is left unchanged.
                if (vartoday == null || vartoday.Length < 2)
                {
                    this.AddLine("Sorry, no new handhistories available yet...\r\n");
                }
                else
                {
                    g_Dls.Clear();
                    String[] files = vartoday.Split(';');
                    // Each record is 7 fields long, and a trailing partial record is ignored. For
                    // example, 15 fields give records starting at fields 0 and 7, and field 14 is
                    // dropped.
                    for (int i = 0; i + 6 < files.Length; i += 7)
                    {
                        // The fields are passed in the order 1, 4, 0, 3, 2, 5, then the email,
                        // then 6. pbDownload is enabled only if at least one full record was
                        // added.
                        g_Dls.Add(new Download(files[i + 1], files[i + 4], files[i + 0], files[i + 3], files[i + 2], files[i + 5], tbEmail.Text, files[i + 6]));
                        pbDownload.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure here, including a malformed SOAP reply, is shown in the log lines,
                // and the grid keeps its previous contents.
                this.AddLine("Check failed: " + ex.Message + "\r\n");
            }

        }
        private void Download()
        {
        }
        /// <summary>
        /// id 0 reports a download, id 2 reports cleanup, and any other id reports extraction. For
        /// example, 512 of 2048 bytes gives 25. If TotalBytes is 0, the result is infinity or NaN,
        /// and Convert.ToInt32 throws OverflowException.
        /// </summary>
        private void UpdateProgress(int id, string file, double BytesRead, double TotalBytes)
        {
            if (id == 0)
            {
                PercentProgress = Convert.ToInt32((BytesRead * 100.0) / TotalBytes);
                prgDownload.Value = PercentProgress;
                lblProgress.Text = file + ": Downloaded " + BytesRead + " out of " + TotalBytes + " (" + PercentProgress + "%)";
            }
            else if (id == 2)
            {
                PercentProgress = Convert.ToInt32((BytesRead * 100.0) / TotalBytes);
                prgDownload.Value = PercentProgress;
                lblProgress.Text = file + ": Removing unnecessary files " + BytesRead + " / " + TotalBytes + " (" + PercentProgress + "%)";
            }
            else
            {
                PercentProgress = Convert.ToInt32((BytesRead * 100.0) / TotalBytes);
                prgDownload.Value = PercentProgress;
                lblProgress.Text = "Extracting " + file + " : Size = " + TotalBytes;
            }

        }
        /// <summary>
        /// Copies the control values into fields before pbDownload_Click starts dlWorker. Some
        /// flags are copied twice: unzip_cp and unzip_coinpoker both come from cbCoinPoker.
        /// </summary>
        private void initDL()
        {
            dest_ipn = tbiPoker.Text;            
            dest_sta = tbStars.Text;
            dest_staes = tbStarsES.Text;
            dest_staca = tbStarsCA.Text;
            dest_stait = tbStarsIT.Text;
            dest_stafr = tbStarsNJ.Text;
            dest_stapa = tbStarsPA.Text;
            dest_ong = tbGG.Text;
            dest_mge = tbMerge.Text;            
            dest_eee = tbEEE.Text;
            dest_wpn = tbWPN.Text;
            dest_coinpokerps = tbCoinPokerPS.Text;
            dest_coinpoker = tbCoinPoker.Text;

            use_php = cbLog.Checked;

            unzip_starsca =   cbStarsCA.Checked;
            unzip_ipn1 = cbUnzipiPoker1.Checked;
            unzip_gg = cbGG.Checked;

            unzip_starspa = cbStarsPA.Checked;
            unzip_coinpokerps = cbCoinPokerPS.Checked;
            unzip_coinpoker = cbCoinPoker.Checked;
            unzip_pppoker = cbPPPoker.Checked;            
            unzip_winamax = cbUnzipWinamax.Checked;
            unzip_eee = cbEEE.Checked;
            unzip_wpn = cbUnzipWpn.Checked;
            unzip_eeepf = cbEEEPF.Checked;
            unzip_cap = cbUnzipCap.Checked;
            unzip_noncap = cbUnzipNonCap.Checked;
            unzip_starsesfrpt = cbStarsESFRPT.Checked;
            unzip_starsit = cbStarsIT.Checked;
            unzip_starsnj = cbStarsNJ.Checked;

            unzip_cp = cbCoinPoker.Checked;
            unzip_cpps = cbCoinPokerPS.Checked;

            copy = cbCopyZip.Checked;
            copyDest = tbArchive.Text;
            delete = cbDeleteZip.Checked;
            subfolder = cbSubZip.Checked;
            
            // Each path below gets a trailing backslash unless it already ends in "\\" or "/". For
            // example, "C:\hh" becomes "C:\hh\", and an empty path becomes "\". dest_pty,
            // dest_ongit and dest_mic are not set here, so their existing values are used.
            if (!copyDest.EndsWith("\\") && !copyDest.EndsWith("/"))
            {
                copyDest = copyDest + "\\";
            }

            //Checking Strings
            if (!dest_pty.EndsWith("\\") && !dest_pty.EndsWith("/"))
            {
                dest_pty = dest_pty + "\\";
            }
            if (!dest_ipn.EndsWith("\\") && !dest_ipn.EndsWith("/"))
            {
                dest_ipn = dest_ipn + "\\";
            }
            if (!dest_coinpokerps.EndsWith("\\") && !dest_coinpokerps.EndsWith("/"))
            {
                dest_coinpokerps = dest_coinpokerps + "\\";
            }
            if (!dest_coinpoker.EndsWith("\\") && !dest_coinpoker.EndsWith("/"))
            {
                dest_coinpoker = dest_coinpoker + "\\";
            }
            if (!dest_sta.EndsWith("\\") && !dest_sta.EndsWith("/"))
            {
                dest_sta = dest_sta + "\\";
            }
            if (!dest_staes.EndsWith("\\") && !dest_staes.EndsWith("/"))
            {
                dest_staes = dest_staes + "\\";
            }
            if (!dest_staca.EndsWith("\\") && !dest_staca.EndsWith("/"))
            {
                dest_staca = dest_staca + "\\";
            }
            if (!dest_stait.EndsWith("\\") && !dest_stait.EndsWith("/"))
            {
                dest_stait = dest_stait + "\\";
            }
            if (!dest_stafr.EndsWith("\\") && !dest_stafr.EndsWith("/"))
            {
                dest_stafr = dest_stafr + "\\";
            }
            if (!dest_stapa.EndsWith("\\") && !dest_stapa.EndsWith("/"))
            {
                dest_stapa = dest_stapa + "\\";
            }
            if (!dest_eee.EndsWith("\\") && !dest_eee.EndsWith("/"))
            {
                dest_eee = dest_eee + "\\";
            }
            if (!dest_wpn.EndsWith("\\") && !dest_wpn.EndsWith("/"))
            {
                dest_wpn = dest_wpn + "\\";
            }
            if (!dest_ong.EndsWith("\\") && !dest_ong.EndsWith("/"))
            {
                dest_ong = dest_ong + "\\";
            }
            if (!dest_ongit.EndsWith("\\") && !dest_ongit.EndsWith("/"))
            {
                dest_ongit = dest_ongit + "\\";
            }                       

            if (!dest_mge.EndsWith("\\") && !dest_mge.EndsWith("/"))
            {
                dest_mge = dest_mge + "\\";
            }
            if (!dest_mic.EndsWith("\\") && !dest_mic.EndsWith("/"))
            {
                dest_mic = dest_mic + "\\";
            }
        }

        /// <summary>
        /// Turns off live tracking and disables the controls that could start new work. initDL must
        /// run before dlWorker starts, because it fills the fields the download reads.
        /// </summary>
        private void pbDownload_Click(object sender, EventArgs e)
        {
            Global.g_LiveTracking = false;
            if (!dlWorker.IsBusy)
            {
                pbDownload.Enabled = false;
                pbCheck.Enabled = false;
                pbTracking.Enabled = false;
                cbTracking.Enabled = false;
                initDL();
                pbStop.Enabled = true;
                pbStopTracking.Enabled = true;
                if (!dlWorker.IsBusy)
                {
                    dlWorker.RunWorkerAsync();
                }
            }
        }
        
        /// <summary>
        /// CancelAsync only asks dlWorker to stop. The worker has to check for the cancellation and
        /// end by itself.
        /// </summary>
        private void pbStop_Click(object sender, EventArgs e)
        {
            DialogResult dlg = MessageBox.Show("Do you really want to abort the operation?", "Abort Download?", MessageBoxButtons.YesNo);
            if (dlg == DialogResult.Yes)
            {
                pbStop.Enabled = false;
                pbStopTracking.Enabled = false;
                dlWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Saves the address on every keystroke, and Form1_Load reads it back from the "email"
        /// setting.
        /// </summary>
        private void tbEmail_TextChanged(object sender, EventArgs e)
        {
            Global.WriteMySetting("email", tbEmail.Text);
        }

        /// <summary>
        /// A negative RowIndex is a header click and is ignored. Column indexes 0 and 1 come from
        /// the order set in Form1_Load.
        /// </summary>
        private void dgvFiles_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                if (e.ColumnIndex == 1)
                {
                    // Flips Down on the bound Download object directly, instead of going through
                    // the grid cell.
                    Download down = (Download)dgvFiles.Rows[e.RowIndex].DataBoundItem;
                    down.Down = !down.Down;
                }
                else if (e.ColumnIndex == 0)
                {
                    // After the user confirms, the server is told that this file is done for this
                    // address, and only then is the row removed from g_Dls.
                    DialogResult dlg = MessageBox.Show("Do you really want to remove this particular file from your package?", "Remove specific file?", MessageBoxButtons.YesNo);
                    if (dlg == DialogResult.Yes)
                    {
                        try
                        {
                            Download file = (Download)dgvFiles.Rows[e.RowIndex].DataBoundItem;
                            WebClient wc = new WebClient();
                            System.IO.Stream str = wc.OpenRead(Base64Decode(pass) + "/done.php?f=" + Uri.EscapeDataString(file.File) + "&id=" + Uri.EscapeDataString(file.Mail));
                            StreamReader sr = new StreamReader(str);
                            string vardone = sr.ReadLine();
                            sr.Close();
                            str.Close();
                            // g_Dls.Remove runs only after the request succeeds. If the request
                            // fails, the row stays and an error is shown.
                            g_Dls.Remove(file);
                        }
                        catch (Exception)
                        {
                            ErrorMessage("Could not remove file from package");
                        }

                    }

                }
            }
        }
    }
}
