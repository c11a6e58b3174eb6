/*
 * Event handlers and helpers for the main window. Settings controls pass each change straight to
 * Global, and folder buttons fill text boxes whose TextChanged handlers then store the path. Two
 * timers repeat the check/download and live-tracking actions while their checkboxes are ticked. A
 * converter sends pasted hand text through a site parser, chosen by marker strings, and then
 * through a formatter chosen by OutputFormat. Background workers scan the process list and send
 * table IDs found in log files to a web service, while the helpers at the end expand wildcard
 * folder patterns from defaults, an ini file and the registry into the import-folder list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Launcher.Properties;
using HHConverter;
using Microsoft.Win32;
namespace Launcher
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Toggles automatic mode. While it is ticked, the manual action buttons are disabled and
        /// timer1 repeats check and download; unticking stops the timer before the buttons are
        /// re-enabled.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked)
            {
                pbCheck.Enabled = false;
                pbDownload.Enabled = false;
                pbSelect.Enabled = false;
                pbUnselect.Enabled = false;
                pbRemoveSel.Enabled = false;
                timer1.Start();
                // Runs one cycle at once so the first check and download do not wait a full timer
                // interval; the tick handler accepts a null sender and null args.
                timer1_Tick(null, null);
            }
            else
            {
                timer1.Stop();
                pbCheck.Enabled = true;
                pbDownload.Enabled = true;
                pbSelect.Enabled = true;
                pbUnselect.Enabled = true;
                pbRemoveSel.Enabled = true;
            }
        }

        /// <summary>
        /// Each tick reruns the check handler and then the download handler, in that order. The
        /// guard makes a tick that was already queued when the box was unticked do nothing.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (!checkBox1.Checked)
                return;
            pbCheck_Click(null,null);
            pbDownload_Click(null,null);
        }

        /// <summary>
        /// Same pattern as timer1_Tick for live tracking: each tick calls pbTracking_Click while
        /// cbTracking is ticked, and that handler starts nothing new while the download worker is
        /// busy.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            if (!cbTracking.Checked)
                return;
            pbTracking_Click(null, null);
        }

        /// <summary>
        /// Shares folderBrowserDialog1 with the other folder buttons. Only an OK result changes the
        /// text box, and that assignment fires tbStarsIT_TextChanged, which stores the path, so
        /// picking and saving a folder happen in one step.
        /// </summary>
        private void pbStarsIT_Click(object sender, EventArgs e)
        {
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                tbStarsIT.Text = this.folderBrowserDialog1.SelectedPath;
            }
        }

        private void pbStarsNJ_Click(object sender, EventArgs e)
        {
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                tbStarsNJ.Text = this.folderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// Runs on every text change, including each keystroke, so the stored value always mirrors
        /// the box. The key name, not the control name, is what gets written.
        /// </summary>
        private void tbStarsIT_TextChanged(object sender, EventArgs e)
        {
            Global.WriteMySetting("dest_stait", tbStarsIT.Text);
        }

        private void tbStarsNJ_TextChanged(object sender, EventArgs e)
        {
            Global.WriteMySetting("dest_stafr", tbStarsNJ.Text);
        }

        /// <summary>
        /// Stores the checkbox state under a key equal to the control name; the other checkbox
        /// handlers below follow the same one-line pattern with their own keys.
        /// </summary>
        private void cbStarsIT_CheckedChanged(object sender, EventArgs e)
        {
            Global.WriteMyBoolSetting("cbStarsIT", cbStarsIT.Checked);
        }

        private void cbStarsNJ_CheckedChanged(object sender, EventArgs e)
        {
            Global.WriteMyBoolSetting("cbStarsNJ", cbStarsNJ.Checked);
        }

        private void pbStarsES_Click(object sender, EventArgs e)
        {
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                tbStarsES.Text = this.folderBrowserDialog1.SelectedPath;
            }
        }

        private void tbStarsES_TextChanged(object sender, EventArgs e)
        {
            Global.WriteMySetting("dest_ses", tbStarsES.Text);
        }

        private void cbStarsESFRPT_CheckedChanged(object sender, EventArgs e)
        {
            Global.WriteMyBoolSetting("cbStarsESFRPT", cbStarsESFRPT.Checked);
        }

        /// <summary>
        /// Converts a pasted hand history. The input goes to exactly one site parser, chosen by the
        /// first marker test that matches, and the parsed Hand is then rendered by the formatter
        /// for the current OutputFormat. The three checkboxes are read into ConvertSettings before
        /// any parsing.
        /// </summary>
        private void btnConvert_Click(object sender, EventArgs e)
        {
            var input = tbInput.Text;
            Hand convertHand = new Hand();
            string convertedHand = "";
            ConvertSettings settings = new ConvertSettings();
            settings.UseRealPlayerNames = cbUsePlayerNames.Checked;
            settings.ShowResults = cbShowResults.Checked;
            settings.HideHero = cbHideHero.Checked;
            
            if (input != "")
            {
                try
                {
                    // The marker tests run in this order and the first match wins, so text
                    // carrying markers of two formats goes to the earlier branch.
                    if (input.Contains("***** Hand History for Game") || input.Contains("***** Hand History For Game"))
                    {
                        convertHand = SiteParsers.processPartyPokerHand(input);
                    }
                    else if (input.Contains("PokerStars Game #") || input.Contains("PokerStars Hand #") || input.Contains("POKERSTARS GAME #")
                        || input.Contains("PokerStars Home Game #") || input.Contains("PokerStars Home Game Hand #") || input.Contains("PokerStars Zoom Hand #"))
                    {
                        convertHand = SiteParsers.processPokerStarsHand(input);
                    }
                    else if (input.Contains("<game gamecode=") || (input.Contains("DEALER") && input.Contains("GAME #") && !input.Contains("_GAME")))
                    {
                        // The "_GAME" exclusion in this branch's test keeps merge-format text out.
                        // A hand containing "DEALER", "GAME #" and "MERGE_GAME" fails here and
                        // falls through to processMergeHand below.
                        convertHand = SiteParsers.processIPokerHand(input);
                    }
                    else if (input.Contains("***** History for hand "))
                    {
                        convertHand = SiteParsers.processOnGameHand(input);
                    }
                    else if (input.Contains("<game id=") || input.Contains("MERGE_GAME"))
                    {
                        convertHand = SiteParsers.processMergeHand(input);
                    }
                    else if (input.Contains("** Game ID ") && input.Contains("End of game ") && (input.Contains("** Dealing the flop") || input.Contains("** Dealing card to")))
                    {
                        // This branch needs a game ID header, an end marker and one of two dealing
                        // lines all together, so a partial paste of this format ends in the "can't
                        // be converted" message.
                        convertHand = SiteParsers.processPrimaHand(input);
                    }
                    else
                    {
                        MessageBox.Show("The hand can't be converted");
                        return;
                    }

                    // convertedHand is still empty here, so the formatter switch always runs. If
                    // OutputFormat matches no case, the result stays empty and tbOutput is left
                    // unchanged.
                    if (convertedHand == "")
                    {
                        switch (OutputFormat)
                        {
                            case Forum.TwoPlus2:
                                convertedHand = HandConverter.ConvertToTwoPlusTwo(convertHand, settings);
                                break;
                            case Forum.Pocket5:
                                convertedHand = HandConverter.ConvertToPocket5(convertHand, settings);
                                break;
                            case Forum.CardRunners:
                                convertedHand = HandConverter.ConvertToCardRunners(convertHand, settings);
                                break;
                            case Forum.Facebook:
                                convertedHand = HandConverter.ConvertToFacebook(convertHand, settings);
                                break;
                            case Forum.IntelliPoker:
                                convertedHand = HandConverter.ConvertToIntelliPoker(convertHand, settings);
                                break;
                            case Forum.BetThePot:
                                convertedHand = HandConverter.ConvertToBetThePot(convertHand, settings);
                                break;
                            case Forum.PartTimePoker:
                                convertedHand = HandConverter.ConvertToPartTime(convertHand, settings);
                                break;
                            case Forum.PokerXFactor:
                                convertedHand = HandConverter.ConvertToPokerXFactor(convertHand, settings);
                                break;
                        }
                    }

                    // An empty formatter result leaves the previous output in place rather than
                    // clearing it.
                    if (convertedHand != "")
                    {
                        tbOutput.Text = "Hand Conversion Powered by handsite.example\r\n" + convertedHand;
                    }
                }
                catch (Exception error)
                {
                    // Any exception from parsing or formatting is shown in full, stack trace
                    // included, and the output box is not touched.
                    MessageBox.Show(error.ToString());
                }
            }
            else
            {
                MessageBox.Show("No Hand to convert", "No Hand");
            }
        }

        /// <summary>
        /// Maps the combo box display text to a Forum value. Text that matches no case leaves
        /// OutputFormat as it was, and a null SelectedItem throws inside the try and is swallowed,
        /// with the same result.
        /// </summary>
        private void cmbxExportFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                switch (cmbxExportFormat.SelectedItem.ToString())
                {
                    case "2+2 Forums":
                        OutputFormat = Forum.TwoPlus2;
                        break;
                    case "PocketFives":
                        OutputFormat = Forum.Pocket5;
                        break;
                    case "CardRunners":
                        OutputFormat = Forum.CardRunners;
                        break;
                    case "Facebook":
                        OutputFormat = Forum.Facebook;
                        break;
                    case "IntelliPoker":
                        OutputFormat = Forum.IntelliPoker;
                        break;
                    case "BetThePot":
                        OutputFormat = Forum.BetThePot;
                        break;
                    case "PartTimePoker":
                        OutputFormat = Forum.PartTimePoker;
                        break;
                    case "PokerXFactor":
                        OutputFormat = Forum.PokerXFactor;
                        break;
                }
            }
            catch
            {

            }
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            this.OpenLink("http://www.handsite.example/promotions.php#1");
        }

        /// <summary>
        /// Swaps in the alternate header image on hover; MouseLeave puts the normal one back.
        /// </summary>
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBox1.Image = Resources.headerBut2;
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBox1.Image = Resources.headerBut;
        }

        /// <summary>
        /// Opens a link through the shell first. When that throws anything other than
        /// Win32Exception, it retries with an explicit browser executable and ignores any failure
        /// of the retry; a Win32Exception ends the attempt silently.
        /// </summary>
        public void OpenLink(string sUrl)
        {
            try
            {
                Process.Start(sUrl);
            }
            catch (Exception ex1)
            {
                // Compares the exact type name, so only Win32Exception itself skips the fallback;
                // a subclass of it would still trigger the retry.
                if (ex1.GetType().ToString() != "System.ComponentModel.Win32Exception")
                {
                    try
                    {
                        Process.Start(new ProcessStartInfo("IExplore.exe", sUrl));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private void tableLayoutPanel21_Click(object sender, EventArgs e)
        {
            this.OpenLink("http://www.handsite.example/member.php");
        }

        /// <summary>
        /// Stored under "dest_zoom" although the control is named for CA, so any code reading this
        /// path back must use that key.
        /// </summary>
        private void tbStarsCA_TextChanged(object sender, EventArgs e)
        {
            Global.WriteMySetting("dest_zoom", tbStarsCA.Text);
        }

        private void cbStarsCA_CheckedChanged(object sender, EventArgs e)
        {
            Global.WriteMyBoolSetting("cbStarsCA", cbStarsCA.Checked);
        }

        private void pbStarsCA_Click(object sender, EventArgs e)
        {
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                tbStarsCA.Text = this.folderBrowserDialog1.SelectedPath;
            }
        }

        private void cbUnzipiPoker1_CheckedChanged(object sender, EventArgs e)
        {
            Global.WriteMyBoolSetting("unzip_ipn1", cbUnzipiPoker1.Checked);
        }

        private void cbUnzipiPoker2_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void cbEEE_CheckedChanged(object sender, EventArgs e)
        {
            Global.WriteMyBoolSetting("unzip_eee", cbEEE.Checked);
        }

        private void cbEEEPF_CheckedChanged(object sender, EventArgs e)
        {
            Global.WriteMyBoolSetting("unzip_eeepf", cbEEEPF.Checked);
        }

        private void pbArchive_Click(object sender, EventArgs e)
        {
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                tbArchive.Text = this.folderBrowserDialog1.SelectedPath;
            }
        }

        private void cbCopyZip_CheckedChanged(object sender, EventArgs e)
        {
            Global.WriteMyBoolSetting("cbCopyZip", cbCopyZip.Checked);
        }

        private void cbDeleteZip_CheckedChanged(object sender, EventArgs e)
        {
            Global.WriteMyBoolSetting("cbDeleteZip", cbDeleteZip.Checked);
        }

        private void cbSubZip_CheckedChanged(object sender, EventArgs e)
        {
            Global.WriteMyBoolSetting("cbSubZip", cbSubZip.Checked);
        }

        private void tbArchive_TextChanged(object sender, EventArgs e)
        {
            Global.WriteMySetting("tbArchive", tbArchive.Text);
        }

        /// <summary>
        /// Opens Form2 modally and passes this form in, so Form2 can call back into it while this
        /// window waits.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            Form2 form = new Form2(this);
            form.ShowDialog();
        }

        /// <summary>
        /// Mirrors checkBox1_CheckedChanged for live tracking. Ticking disables the manual button,
        /// starts timer2 and runs one tracking attempt at once; unticking stops the timer first.
        /// </summary>
        private void cbTracking_CheckedChanged(object sender, EventArgs e)
        {
            if (cbTracking.Checked)
            {
                pbTracking.Enabled = false;
                timer2.Start();
                timer2_Tick(null, null);
            }
            else
            {
                timer2.Stop();
                pbTracking.Enabled = true;
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OpenLink("http://www.handsite.example/client.php#livetracking");
        }

        /// <summary>
        /// Locks the download, check and tracking buttons and enables both stop buttons before
        /// anything starts. The UI therefore shows the running state even when the worker turns out
        /// to be busy and nothing new is started.
        /// </summary>
        private void pbTracking_Click(object sender, EventArgs e)
        {
            pbDownload.Enabled = false;
            pbCheck.Enabled = false;
            pbTracking.Enabled = false;
            pbCheck.Enabled = false;
            pbStop.Enabled = true;
            pbStopTracking.Enabled = true;
            // Global.g_LiveTracking is set only when a new run starts here, and initDL then
            // prepares the run. The second IsBusy test guards RunWorkerAsync, which throws
            // InvalidOperationException if the worker is already running.
            if (!dlWorker.IsBusy)
            {
                Global.g_LiveTracking = true;
                initDL();
                if (!dlWorker.IsBusy)
                    dlWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Stopping tracking reuses the general stop handler, so both stop buttons end the download
        /// worker the same way.
        /// </summary>
        private void pbStopTracking_Click(object sender, EventArgs e)
        {
            pbStop_Click(null, null);
        }

        /// <summary>
        /// Runs on a background thread and walks every running process. If any process name
        /// contains the client name in any letter case, Environment.Exit ends the whole application
        /// at once, without closing forms or workers.
        /// </summary>
        private void bwCheck_DoWork(object sender, DoWorkEventArgs e)
        {
            foreach (Process process in Process.GetProcesses())
            {
                if (process.ProcessName.ToLower().Contains("pokerstars"))
                {
                    Environment.Exit(Environment.ExitCode);
                }
            }
        }

        /// <summary>
        /// Polls by restarting bwCheck on each tick; while a scan is still running, the tick skips
        /// it, so scans never overlap.
        /// </summary>
        private void tCheck_Tick(object sender, EventArgs e)
        {
            if (!bwCheck.IsBusy)
                bwCheck.RunWorkerAsync();
        }

        /// <summary>
        /// Besides storing the setting, this flips the use_php field so the change takes effect
        /// without a restart.
        /// </summary>
        private void cbLog_CheckedChanged(object sender, EventArgs e)
        {
            Global.WriteMyBoolSetting("cbLog", cbLog.Checked);
            use_php = cbLog.Checked;
        }

        private void cbIPReg_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void cbIPShw_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Collects table IDs from two sets of log files into s_TableIDs and s_TableIDsES, clearing
        /// both first so each run reports only what the logs hold now. Every ID is then sent to the
        /// LiveTracking web service, with 0 for the first set and 1 for the second.
        /// </summary>
        private void bwLog_DoWork(object sender, DoWorkEventArgs e)
        {
            s_TableIDs.Clear();
            s_TableIDsES.Clear();
            string id = "";
            int pos1, pos2;
            foreach (var item in s_Logs)
            {
                // Missing log files are skipped, and the finally block closes each reader that was
                // opened even when reading throws.
                if (File.Exists(item))
                {
                    StreamReader sr = null;
                    try
                    {
                        sr = new StreamReader(item);
                        String line;

                        while ((line = sr.ReadLine()) != null)
                        {
                            try
                            {
                                // An ID runs from "bltable" up to, but not including, the last "}"
                                // on the line. For "bltable42}" it is "bltable42", but for
                                // "bltable42} x}" it is "bltable42} x". If the last "}" comes
                                // before "bltable", Substring throws and the inner catch skips
                                // that line.
                                pos1 = line.IndexOf("bltable");
                                if (pos1 != -1)
                                {
                                    pos2 = line.LastIndexOf("}");
                                    if (pos2 != -1)
                                    {
                                        id = line.Substring(pos1, pos2 - pos1);
                                        // Contains keeps each ID once per run, so a table seen on
                                        // many log lines is reported once.
                                        if (!s_TableIDs.Contains(id))
                                            s_TableIDs.Add(id);
                                    }

                                }
                            }
                            catch { }
                        }
                    }
                    finally
                    {
                        if (sr != null)
                        {
                            sr.Close();
                        }

                    }
                }
            }
            foreach (var item in s_LogsES)
            {
                if (File.Exists(item))
                {
                    StreamReader sr = null;
                    try
                    {
                        sr = new StreamReader(item);
                        String line;

                        while ((line = sr.ReadLine()) != null)
                        {
                            try
                            {
                                pos1 = line.IndexOf("bltable");
                                if (pos1 != -1)
                                {
                                    // Unlike the first loop, this searches for the first "}" after
                                    // "bltable", so "bltable42} x}" gives "bltable42" and the
                                    // length can never be negative.
                                    pos2 = line.IndexOf("}", pos1);
                                    if (pos2 != -1)
                                    {
                                        id = line.Substring(pos1, pos2 - pos1);
                                        if (!s_TableIDsES.Contains(id))
                                            s_TableIDsES.Add(id);
                                    }

                                }
                            }
                            catch { }
                        }
                    }
                    finally
                    {
                        if (sr != null)
                        {
                            sr.Close();
                        }

                    }
                }
            }
            // No web service object is made when both lists are empty, and calls use a 15-second
            // timeout. An exception from the service is not caught here: BackgroundWorker passes
            // it to its completion event, and the remaining IDs are not sent.
            if (s_TableIDs.Count > 0 || s_TableIDsES.Count > 0)
            {
                Launcher.LiveTracking.Service1 ws = new LiveTracking.Service1();
                ws.Timeout = 15000;
                foreach (var item in s_TableIDs)
                {
                    ws.Tracking_Log(item, 0, "HandSiteCom");
                }
                foreach (var item in s_TableIDsES)
                {
                    ws.Tracking_Log(item, 1, "HandSiteCom");
                }
            }
        }

        private void pbWPN_Click(object sender, EventArgs e)
        {
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                this.tbWPN.Text = this.folderBrowserDialog1.SelectedPath;
        }

        private void tbWPN_TextChanged(object sender, EventArgs e)
        {
            Global.WriteMySetting("dest_wpn", tbWPN.Text);
        }

        private void cbUnzipWpn_CheckedChanged(object sender, EventArgs e)
        {
            Global.WriteMyBoolSetting("unzip_wpn", cbUnzipWpn.Checked);
        }

        /// <summary>
        /// Returns the folder under local application data with the given name, or an empty string
        /// when it does not exist. Callers combine the result with a file name, and Path.Combine
        /// with an empty first part yields just that file name, relative to the working directory.
        /// </summary>
        private string getLocalAppDataPathForApplication(string applicationName)
        {
            string applicationFilePath = "";
            if (Directory.Exists(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), applicationName)))
                applicationFilePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), applicationName);
            return applicationFilePath;
        }

        /// <summary>
        /// Returns the trimmed text after the first '=' on the first line that contains keyName
        /// anywhere, or an empty string when the file is missing or no line matches. For
        /// "SaveMyHandsPath=C:\Hands\" it returns "C:\Hands\". A value that itself contains '=' is
        /// cut at that sign, and a matching line with no '=' throws IndexOutOfRangeException to the
        /// caller.
        /// </summary>
        private string readIniValueFromFile(string fileName, string keyName)
        {
            string val = string.Empty;
            if (File.Exists(fileName))
            {
                string[] iniFileLines = File.ReadAllLines(fileName);
                foreach (string line in iniFileLines)
                {
                    if (line.Contains(keyName))
                    {
                        return line.Split('=')[1].Trim();
                    }
                }
            }
            return val;
        }

        /// <summary>
        /// Finds an application's install folder from the UninstallString of its uninstall registry
        /// entry, trying the native view and then the 32-bit Wow6432Node view; when both exist, the
        /// second wins. Missing keys or values are swallowed (GetValue returns null and ToString
        /// then throws), leaving an empty string.
        /// </summary>
        private string getRegistryFilePathForApplication(string applicationName)
        {
            string val = "";
            try
            {
                try
                {
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\" + applicationName))
                    if (key != null)
                        val = key.GetValue("UninstallString").ToString();
                }
                catch
                {

                }


                try
                {
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\" + applicationName))
                    if (key != null)
                        val = key.GetValue("UninstallString").ToString();
                }
                catch
                {

                }

                if (!string.IsNullOrEmpty(val))
                {
                    Match m = Regex.Match(val, @"([""'])(?:(?=(\\?))\2.)*?\1");
                    if (m.Success)
                    {
                        val = m.Groups[0].Value;
                        val = val.Replace("\"", "");
                    }
                    val = Path.GetDirectoryName(val);

                }
            }
            catch
            { }
            // When an exception stops the outer try, val is returned as it stood at that point.
            return val;
        }

        /// <summary>
        /// Looks up keyName in user.ini, first in the application-data folder named diskName and
        /// then in the install folder found under registryName. The first non-empty value wins,
        /// with trailing slashes trimmed so "C:\Hands\" becomes "C:\Hands"; an empty string is
        /// returned when neither file yields a value.
        /// </summary>
        private string readIniValueForPokerSite(string registryName, string diskName, string keyName)
        {
            string val = string.Empty;

            //first check appdata location
            string file1 = Path.Combine(getLocalAppDataPathForApplication(diskName), "user.ini");
            val = readIniValueFromFile(file1, keyName);

            if (!string.IsNullOrEmpty(val))
            {
                return val.TrimEnd('\\', '/');
            }

            //it's not in appdata so try to find this from registry
            file1 = Path.Combine(getRegistryFilePathForApplication(registryName), "user.ini");
            val = readIniValueFromFile(file1, keyName);

            if (string.IsNullOrEmpty(val))
            {
                return string.Empty;
            }
            else
            {
                return val.TrimEnd('\\', '/');
            }
        }

        /// <summary>
        /// Expands a folder pattern that may contain '*' into the existing folders it matches,
        /// recursing once per '*'. Without '*' it returns a list holding the path if it exists, or
        /// an empty list. With '*' it returns null when the base folder is missing, nothing
        /// matches, or an exception occurs after a message box.
        /// </summary>
        private static List<string> PathExists(string pName)
        {
            List<string> pathsToWatch = new List<string>();
            try
            {
                pathsToWatch = new List<string>();
                int i = pName.IndexOf('*');
                if (i < 0)
                {
                    if (Directory.Exists(pName))
                        pathsToWatch.Add(pName);
                    return pathsToWatch;
                }
                // Worked case: for C:\A\Hist*\B the prefix is C:\A\Hist and the tail is \B. The
                // prefix's last segment becomes the search pattern Hist* under C:\A, and each
                // matching folder, say C:\A\Hist1, is tried again as C:\A\Hist1\B.
                string pPath = pName.Substring(0, i);
                string pTail = pName.Substring(i + 1);
                string pattern = "*";

                // When the prefix ends with a backslash, as in C:\A\*\B, the pattern stays "*" and
                // every subfolder of C:\A is tried.
                if (pPath.Contains(@"\") && !pPath.EndsWith(@"\"))
                {
                    pattern = pPath.Substring(pPath.LastIndexOf('\\') + 1) + "*";
                    pPath = pPath.Substring(0, pPath.LastIndexOf('\\'));
                }
                if (!Directory.Exists(pPath))
                    return null;

                foreach (string dir in Directory.GetDirectories(pPath, pattern))
                {
                    // The tail may hold further '*' characters, which the recursive call expands
                    // in turn; branches that return null add nothing.
                    List<string> paths = PathExists(dir + pTail);
                    if (paths != null)
                        pathsToWatch.AddRange(paths);
                }
                if (pathsToWatch.Count == 0)
                    return null;
                return pathsToWatch;

            }
            catch (Exception expt)
            {
                MessageBox.Show("Problem: " + expt.Message, "Holdem Manager 2");
                return null;
            }
        }

        /// <summary>
        /// Builds the list of hand-history folders to import, each entry a path followed by ",
        /// true" or ", false" to mark whether it is scanned recursively. Candidate patterns are
        /// grouped by site number, expanded through PathExists and added once each. The ini lookup
        /// runs outside the try, so an exception from it reaches the caller, while one during
        /// expansion returns the folders found so far.
        /// </summary>
        public List<string> DetectImportFolders()
        {

            List<string> paths = new List<string>();


            Dictionary<int, List<string>> pkList = new Dictionary<int, List<string>>();



            List<string> stListPaths = new List<string>();

            stListPaths.Add(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\pokerstars\HandHistory*, true");
            // Appending " (x86)" covers the 32-bit program files folder when the folder returned
            // is the 64-bit one.
            stListPaths.Add(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @" (x86)\pokerstars\HandHistory*, true");
            // The '*' after each folder name lets PathExists match any folder whose name starts
            // with that text.
            stListPaths.Add(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\PokerStars*\HandHistory*, true");
            stListPaths.Add(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\PokerStars*\TournSummary*, true");

            //if the path is not the default one
            string custPath = readIniValueForPokerSite("PokerStars", "PokerStars", "SaveMyHandsPath");
            // A custom save folder from user.ini goes through the same expansion, so it is kept
            // only if it exists, and any '*' in it is expanded too.
            if (!string.IsNullOrEmpty(custPath))
            {
                string customPath = custPath + @", true";
                stListPaths.Add(customPath);
            }
            pkList.Add(2, stListPaths); //PokerStars is 2

            try
            {
                foreach (var key in pkList)
                {
                    if (key.Key == 24)
                    { //BetOnline is 24
                    }
                    var sList = key.Value;
                    foreach (var item in sList)
                    {
                        string recursiveSuffix = @", true";
                        string i = item;
                        // The suffix is cut off before expansion and put back on each result: 6
                        // characters for ", true" and 7 for ", false". An entry with neither
                        // suffix is expanded as is and added with ", true".
                        if (i.EndsWith(@", true"))
                        {
                            i = i.Substring(0, i.Length - 6);
                        }
                        else if (i.EndsWith(@", false"))
                        {
                            i = i.Substring(0, i.Length - 7);
                            recursiveSuffix = @", false";
                        }
                        List<string> listSub = PathExists(i);
                        if (listSub != null && 0 < listSub.Count)
                        {
                            // Entries are compared with their suffix attached, so the same folder
                            // with ", true" and with ", false" would both be kept.
                            foreach (var imppath in listSub)
                            {
                                if (!paths.Contains(imppath + recursiveSuffix))
                                    paths.Add(imppath + recursiveSuffix);
                            }
                        }
                    }

                }
                return paths;
            }
            catch (Exception)
            {
                return paths;
            }

        }
        /// <summary>
        /// Returns the stored autoImportFolders collection itself, so every caller sees and
        /// observes the same instance.
        /// </summary>
        public ObservableCollection<IAutoImportFolder> AutoImportFolders
        {
            get
            {
                return autoImportFolders;
            }
        }

        private void cbUnzipWinamax_CheckedChanged(object sender, EventArgs e)
        {
            Global.WriteMyBoolSetting("unzip_winamax", cbUnzipWinamax.Checked);
        }

        private void pbStarsPA_Click(object sender, EventArgs e)
        {
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                tbStarsPA.Text = this.folderBrowserDialog1.SelectedPath;
            }
        }

        private void tbStarsPA_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {

        }

        private void tbStarsPA_TextChanged(object sender, EventArgs e)
        {
            Global.WriteMySetting("dest_stapa", tbStarsPA.Text);
        }

        private void cbStarsPA_CheckedChanged(object sender, EventArgs e)
        {
            Global.WriteMyBoolSetting("cbStarsPA", cbStarsPA.Checked);
        }

        /// <summary>
        /// Requests cancellation of the download worker if it is running, then starts Updater.exe
        /// with three arguments: the executable name, a download address and the executable name
        /// again. It closes this form without waiting for the worker to stop, since CancelAsync
        /// only sets a request flag that the worker must poll.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            if (dlWorker.IsBusy)
            {
                dlWorker.CancelAsync();
            }
            // Next(1, 1000) gives a number from 1 to 999, added as a query value so each update
            // request uses a different address.
            string random = new Random().Next(1, 1000).ToString();
            Process.Start("Updater.exe", @"Launcher.exe http://www.handsite.example/hhloader/Launcher.exe?sid=" + random + @" Launcher.exe");
            Close();
        }

        private void cbCoinPoker_CheckedChanged(object sender, EventArgs e)
        {
            Global.WriteMyBoolSetting("cbCoinPoker", cbCoinPoker.Checked);
        }

        private void cbCoinPokerPS_CheckedChanged(object sender, EventArgs e)
        {
            Global.WriteMyBoolSetting("cbCoinPokerPS", cbCoinPokerPS.Checked);
        }

        private void pbCoinPokerPS_Click(object sender, EventArgs e)
        {
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                tbCoinPokerPS.Text = this.folderBrowserDialog1.SelectedPath;
            }
        }

        private void pbCoinPoker_Click(object sender, EventArgs e)
        {
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                tbCoinPoker.Text = this.folderBrowserDialog1.SelectedPath;
            }
        }

        private void tbCoinPokerPS_TextChanged(object sender, EventArgs e)
        {
            Global.WriteMySetting("tbCoinPokerPS", tbCoinPokerPS.Text);
        }

        private void tbCoinPoker_TextChanged(object sender, EventArgs e)
        {
            Global.WriteMySetting("tbCoinPoker", tbCoinPoker.Text);
        }

        private void label34_Click(object sender, EventArgs e)
        {

        }

        private void tbPPPoker_TextChanged(object sender, EventArgs e)
        {
            Global.WriteMySetting("tbPPPoker", tbPPPoker.Text);
        }

        private void pbPPPoker_Click(object sender, EventArgs e)
        {
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                tbPPPoker.Text = this.folderBrowserDialog1.SelectedPath;
            }
        }

        private void cbPPPoker_CheckedChanged(object sender, EventArgs e)
        {
            Global.WriteMyBoolSetting("cbPPPoker", cbPPPoker.Checked);
        }

        /// <summary>
        /// Standard Windows Forms disposal: designer-created components are disposed only on an
        /// explicit Dispose, not from a finalizer, and the base Form then releases its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
