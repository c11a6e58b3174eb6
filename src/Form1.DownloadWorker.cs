/*
 * Downloads hand-history files in a BackgroundWorker and then handles the worker's completion, the
 * package list buttons and the settings controls. Global.g_LiveTracking picks one of two paths in
 * dlWorker_DoWork. In the first, text files are fetched from the tracking service and written to
 * disk. In the second, each selected, unfinished entry of g_Dls is downloaded as a zip under a
 * per-site destination, then optionally extracted by uncompress, copied and deleted. Both paths
 * read shared form fields (dest_*, unzip_*, subfolder, copy, delete) and reach controls only
 * through Invoke or the AddLine helpers. When the worker ends, dlWorker_RunWorkerCompleted drops
 * finished entries and resets the buttons.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using System.ComponentModel;
using System.Threading;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Linq;
using HHConverter;
using System.Web.Services;

namespace Launcher
{
    public partial class Form1 : Form
    {
        #region dlWorker

        /// <summary>
        /// Runs on the worker thread, so every control read or progress update goes through Invoke.
        /// Returning early from either branch still ends the worker normally, so RunWorkerCompleted
        /// runs and re-enables the UI.
        /// </summary>
        private void dlWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Tracking mode: ask the service which files are new, fetch each one, then stamp every
            // id that delivered at least one file.
            if (Global.g_LiveTracking)
            {
                try
                {
                    // The timeout is in milliseconds, so each service call may wait up to 35
                    // seconds before throwing into the catch below.
                    LiveTracking.Service1 service = new LiveTracking.Service1();
                    service.Timeout = 35000;
                    // The email text box belongs to the UI thread, so its text is read through a
                    // synchronous Invoke rather than directly from this thread.
                    string fileList = service.Tracking_FileList((string)Invoke(new Func<string>(() => tbEmail.Text)), "YOUR_SERVICE_KEY");
                    fileList = Decompress(fileList);
                    // Records are separated by carriage returns. An empty reply splits into one
                    // empty string, so lines.Length is 1 and lines[0].Length is 0, which takes the
                    // "no new hand histories" branch.
                    string[] lines = fileList.Split('\r');
                    // A first record of 10 characters or fewer is taken to mean there is nothing
                    // to fetch.
                    if (lines.Length != 0 && lines[0].Length > 10)
                    {
                        // Holds the distinct first fields of records whose download delivered
                        // content; each gets one timestamp call after the loop.
                        List<string> trackedIds = new List<string>();
                        for (int j = 0; j < lines.Length; j++)
                        {
                            // Cancellation is checked once per record. Files already written stay
                            // on disk, and their ids are still stamped by the loop after this one.
                            if (dlWorker.CancellationPending)
                                break;

                            // Fields are separated by ';'. parts[0] is the id that gets stamped,
                            // parts[6] is the file name, and the others go to SetPaths. A record
                            // with fewer than seven fields throws into the outer catch, which ends
                            // the whole tracking run.
                            string[] parts = lines[j].Split(';');
                            // The whole raw record is passed back to the service to identify the
                            // file.
                            string downloaded = service.Tracking_DownloadFile(lines[j], "YOUR_SERVICE_KEY");
                            // Replies of 20 characters or fewer are skipped without a message, and
                            // their ids are not added to trackedIds.
                            if (downloaded.Length > 20)
                            {
                                string content = Decompress(downloaded);
                                string destFile = "";
                                string folder = "";
                                string subPath = "";
                                bool unzip;
                                // If SetPaths refuses the record, DoWork returns at once, so the
                                // remaining records and the whole timestamp loop are skipped.
                                if (!SetPaths(parts[6], parts[2], parts[3], parts[4], parts[1], parts[5], out destFile, out subPath, out unzip))
                                    return;

                                string target = "";
                                // With subfolder set, subPath is used as the folder and must
                                // already end with a separator because the name is appended
                                // directly. Otherwise the folder is destFile up to and including
                                // its last backslash. Example: destFile "C:\HH\x.txt" gives folder
                                // "C:\HH\". A destFile without a backslash makes Substring(0, -1)
                                // throw.
                                if (subfolder)
                                {
                                    folder = subPath;
                                    target = subPath + parts[6];
                                }
                                else
                                {
                                    folder = destFile.Substring(0, destFile.LastIndexOf('\\')) + "\\";
                                    target = folder + parts[6];
                                }

                                // CreateDirectory also builds any missing parent folders.
                                if (!Directory.Exists(folder))
                                    Directory.CreateDirectory(folder);

                                // An existing target is replaced if possible. A delete failure
                                // (for example, a file locked by another process) is swallowed,
                                // and the re-check below then reports the file as skipped instead
                                // of overwriting it.
                                if (File.Exists(target))
                                {
                                    try
                                    {
                                        File.Delete(target);
                                    }
                                    catch
                                    {
                                    }

                                    if (File.Exists(target))
                                    {
                                        AddLineTracking("Download of " + parts[6] + " skipped...Local file already exist.\r\n");
                                    }
                                    else
                                    {
                                        // WriteAllText replaces the file with the decompressed
                                        // text.
                                        File.WriteAllText(target, content);
                                        AddLineTracking("Download of " + parts[6] + " finished...\r\n");
                                    }
                                }
                                else
                                {
                                    File.WriteAllText(target, content);
                                    AddLineTracking("Download of " + parts[6] + " finished...\r\n");
                                }

                                // Several records can share one id; the Contains check keeps the
                                // timestamp call to once per id.
                                if (!trackedIds.Contains(parts[0]))
                                    trackedIds.Add(parts[0]);
                            }
                        }

                        // Timestamps are sent only after every record has been handled. An
                        // exception earlier in the loop means no id is stamped, so the service
                        // will offer the same files again.
                        for (int s = 0; s < trackedIds.Count; s++)
                            service.Tracking_SetTimeStamp(trackedIds[s], "YOUR_SERVICE_KEY");
                    }
                    else
                    {
                        AddLineTracking("No new hand histories yet...\r\n");
                    }
                }
                catch (Exception ex)
                {
                    // The full exception text is appended to Log.txt with an "(LT)" marker, so
                    // these entries can be told apart from entries logged by the download branch.
                    AddLineTracking("Error: Details written to log.txt\r\n");
                    File.AppendAllText(Global.AppPath + "\\Log.txt", ex.ToString() + "(LT)\r\n\r\n");
                }
            }
            else
            {
                // Becomes false once cancellation is seen during a transfer. The loop then keeps
                // running, but the goOn test on each entry skips the rest.
                bool goOn = true;
                try
                {
                    // Entries are handled from the last index to the first. Nothing is removed
                    // here; finished entries are only marked Done.
                    for (int v = g_Dls.Count - 1; v >= 0; v--)
                    {
                        // This try is per entry: a failure on one entry is logged and the loop
                        // moves on to the next.
                        try
                        {
                            var dl = g_Dls[v];
                            if (dl.Down && !dl.Done && goOn)
                            {
                                string zipFile = "";
                                string extractPath = "";
                                string structuredPath = "";
                                // Defaults to true. If dl.Site matches no branch below, zipFile
                                // stays empty. Then either the Substring at the extractPath step
                                // throws, or the FileStream on an empty path throws, and the
                                // per-entry catch logs it.
                                bool unzip = true;

                                // Each branch maps one or more site codes to a destination field,
                                // a top-level folder name and an unzip flag. A destination shorter
                                // than two characters counts as unset and returns from DoWork,
                                // which cancels all remaining entries, not just this one.
                                if (dl.Site == "1" || dl.Site == "2097152")
                                {
                                    if (dest_pty.Length < 2)
                                    {
                                        AddLine("Download cancelled... Set an existing destination folder for PartyPoker in the preferences tab please.\r\n");
                                        return;
                                    }
                                    // Destination fields are concatenated without a separator, so
                                    // they must end with a backslash. '/' in the stake becomes '-'
                                    // because Windows also treats '/' as a path separator.
                                    // Example: Stake "0.5/1" becomes the single folder "0.5-1"
                                    // instead of two levels.
                                    structuredPath = dest_pty + "Party\\" + dl.Struc + "\\" + dl.Stake.Replace("/", "-") + "\\" + dl.Type + "\\" + dl.Date + "\\";
                                    zipFile = dest_pty + dl.File;
                                    unzip = unzip_pty;
                                }
                                else if (dl.Site == "2")
                                {
                                    if (dest_ftp.Length < 2)
                                    {
                                        AddLine("Download cancelled... Set an existing destination folder for FullTilt in the preferences tab please.\r\n");
                                        return;
                                    }
                                    structuredPath = dest_ftp + "FullTilt\\" + dl.Struc + "\\" + dl.Stake.Replace("/", "-") + "\\" + dl.Type + "\\" + dl.Date + "\\";
                                    zipFile = dest_ftp + dl.File;
                                    // Extraction is turned on if any of the three flags is set;
                                    // uncompress later picks entries by name using the same flags.
                                    unzip = unzip_ftp || unzip_capftp || unzip_shallowftp;
                                }
                                else if (dl.Site == "4194304")
                                {
                                    if (dest_coinpokerps.Length < 2)
                                    {
                                        AddLine("Download cancelled... Set an existing destination folder for CoinPoker in the preferences tab please.\r\n");
                                        return;
                                    }
                                    structuredPath = dest_coinpokerps + "FullTilt\\" + dl.Struc + "\\" + dl.Stake.Replace("/", "-") + "\\" + dl.Type + "\\" + dl.Date + "\\";
                                    zipFile = dest_coinpokerps + dl.File;
                                    unzip = unzip_cpps;
                                }
                                else if (dl.Site == "8388608")
                                {
                                    if (dest_coinpoker.Length < 2)
                                    {
                                        AddLine("Download cancelled... Set an existing destination folder for CoinPoker in the preferences tab please.\r\n");
                                        return;
                                    }
                                    structuredPath = dest_coinpoker + "CoinPoker\\" + dl.Struc + "\\" + dl.Stake.Replace("/", "-") + "\\" + dl.Type + "\\" + dl.Date + "\\";
                                    zipFile = dest_coinpoker + dl.File;
                                    unzip = unzip_cp;
                                }
                                else if (dl.Site == "4")
                                {
                                    if (dest_ipn.Length < 2)
                                    {
                                        AddLine("Download cancelled... Set an existing destination folder for iPoker in the preferences tab please.\r\n");
                                        return;
                                    }
                                    structuredPath = dest_ipn + "iPoker\\" + dl.Struc + "\\" + dl.Stake.Replace("/", "-") + "\\" + dl.Type + "\\" + dl.Date + "\\";
                                    zipFile = dest_ipn + dl.File;
                                    unzip = unzip_ipn1 || unzip_ipn2;
                                }
                                else if (dl.Site == "8" || dl.Site == "16777216")
                                {
                                    if (dest_sta.Length < 2)
                                    {
                                        AddLine("Download cancelled... Set an existing destination folder for PokerStars in the preferences tab please.\r\n");
                                        return;
                                    }
                                    structuredPath = dest_sta + "Stars\\" + dl.Struc + "\\" + dl.Stake.Replace("/", "-") + "\\" + dl.Type + "\\" + dl.Date + "\\";
                                    zipFile = dest_sta + dl.File;
                                    unzip = unzip_cap || unzip_noncap;
                                }
                                else if (dl.Site == "8192" || dl.Site == "33554432")
                                {
                                    if (dest_eee.Length < 2)
                                    {
                                        AddLine("Download cancelled... Set an existing destination folder for 888 Pacific in the preferences tab please.\r\n");
                                        return;
                                    }
                                    structuredPath = dest_eee + "888\\" + dl.Struc + "\\" + dl.Stake.Replace("/", "-") + "\\" + dl.Type + "\\" + dl.Date + "\\";
                                    zipFile = dest_eee + dl.File;
                                    unzip = unzip_eee || unzip_eeepf;
                                }
                                else if (dl.Site == "32" || dl.Site == "16" || dl.Site == "64")
                                {
                                    if (dest_ong.Length < 2)
                                    {
                                        AddLine("Download cancelled... Set an existing destination folder for GGPoker in the preferences tab please.\r\n");
                                        return;
                                    }
                                    structuredPath = dest_ong + "GG\\" + dl.Struc + "\\" + dl.Stake.Replace("/", "-") + "\\" + dl.Type + "\\" + dl.Date + "\\";
                                    zipFile = dest_ong + dl.File;
                                    // This branch and the one for "65536" share dest_ong and
                                    // unzip_gg but use different top-level folder names.
                                    unzip = unzip_gg;
                                }
                                else if (dl.Site == "131072")
                                {
                                    if (dest_mge.Length < 2)
                                    {
                                        AddLine("Download cancelled... Set an existing destination folder for Winamax in the preferences tab please.\r\n");
                                        return;
                                    }
                                    structuredPath = dest_mge + "Winamax\\" + dl.Struc + "\\" + dl.Stake.Replace("/", "-") + "\\" + dl.Type + "\\" + dl.Date + "\\";
                                    zipFile = dest_mge + dl.File;
                                    unzip = unzip_winamax;
                                }
                                else if (dl.Site == "256")
                                {
                                    if (dest_stait.Length < 2)
                                    {
                                        AddLine("Download cancelled... Set an existing destination folder for PokerStars.IT in the preferences tab please.\r\n");
                                        return;
                                    }
                                    structuredPath = dest_stait + "StarsIT\\" + dl.Struc + "\\" + dl.Stake.Replace("/", "-") + "\\" + dl.Type + "\\" + dl.Date + "\\";
                                    zipFile = dest_stait + dl.File;
                                    unzip = unzip_starsit;
                                }
                                else if (dl.Site == "32768")
                                {
                                    if (dest_stafr.Length < 2)
                                    {
                                        AddLine("Download cancelled... Set an existing destination folder for PokerStars.FR in the preferences tab please.\r\n");
                                        return;
                                    }
                                    structuredPath = dest_stafr + "StarsFR\\" + dl.Struc + "\\" + dl.Stake.Replace("/", "-") + "\\" + dl.Type + "\\" + dl.Date + "\\";
                                    zipFile = dest_stafr + dl.File;
                                    unzip = unzip_starsesfrpt;
                                }
                                else if (dl.Site == "1024")
                                {
                                    if (dest_stapa.Length < 2)
                                    {
                                        AddLine("Download cancelled... Set an existing destination folder for PokerStars.PA in the preferences tab please.\r\n");
                                        return;
                                    }
                                    structuredPath = dest_stapa + "StarsPA\\" + dl.Struc + "\\" + dl.Stake.Replace("/", "-") + "\\" + dl.Type + "\\" + dl.Date + "\\";
                                    zipFile = dest_stapa + dl.File;
                                    unzip = unzip_starspa;
                                }
                                else if (dl.Site == "2048")
                                {
                                    if (dest_ongit.Length < 2)
                                    {
                                        AddLine("Download cancelled... Set an existing destination folder for Ongame.FR in the preferences tab please.\r\n");
                                        return;
                                    }
                                    structuredPath = dest_ongit + "OngameFR\\" + dl.Struc + "\\" + dl.Stake.Replace("/", "-") + "\\" + dl.Type + "\\" + dl.Date + "\\";
                                    zipFile = dest_ongit + dl.File;
                                    unzip = unzip_ongit;
                                }
                                else if (dl.Site == "4096" || dl.Site == "67108864")
                                {
                                    if (dest_staes.Length < 2)
                                    {
                                        AddLine("Download cancelled... Set an existing destination folder for PokerStars.ES in the preferences tab please.\r\n");
                                        return;
                                    }
                                    structuredPath = dest_staes + "StarsESFRPT\\" + dl.Struc + "\\" + dl.Stake.Replace("/", "-") + "\\" + dl.Type + "\\" + dl.Date + "\\";
                                    zipFile = dest_staes + dl.File;
                                    unzip = unzip_starsesfrpt;
                                }
                                else if (dl.Site == "262144")
                                {
                                    if (dest_staca.Length < 2)
                                    {
                                        AddLine("Download cancelled... Set an existing destination folder for PokerStars.NJ in the preferences tab please.\r\n");
                                        return;
                                    }
                                    structuredPath = dest_staca + "StarsCA\\" + dl.Struc + "\\" + dl.Stake.Replace("/", "-") + "\\" + dl.Type + "\\" + dl.Date + "\\";
                                    zipFile = dest_staca + dl.File;
                                    unzip = unzip_starsnj;
                                }
                                else if (dl.Site == "65536")
                                {
                                    if (dest_ong.Length < 2)
                                    {
                                        AddLine("Download cancelled... Set an existing destination folder for Ongame in the preferences tab please.\r\n");
                                        return;
                                    }
                                    structuredPath = dest_ong + "Ongame\\" + dl.Struc + "\\" + dl.Stake.Replace("/", "-") + "\\" + dl.Type + "\\" + dl.Date + "\\";
                                    zipFile = dest_ong + dl.File;
                                    unzip = unzip_gg;
                                }
                                else if (dl.Site == "26214411111")
                                {
                                    if (dest_mic.Length < 2)
                                    {
                                        AddLine("Download cancelled... Set an existing destination folder for Pokerstars.CA in the preferences tab please.\r\n");
                                        return;
                                    }
                                    structuredPath = dest_mic + "StarsCA\\" + dl.Struc + "\\" + dl.Stake.Replace("/", "-") + "\\" + dl.Type + "\\" + dl.Date + "\\";
                                    zipFile = dest_mic + dl.File;
                                    unzip = unzip_starsca;
                                }
                                else if (dl.Site == "524288")
                                {
                                    if (dest_pty.Length < 2)
                                    {
                                        AddLine("Download cancelled... Set an existing destination folder for PartyPoker in the preferences tab please.\r\n");
                                        return;
                                    }
                                    // This branch and the one for "1048576" write under dest_pty
                                    // with their own folder names, so several site codes share one
                                    // root.
                                    structuredPath = dest_pty + "PartyES\\" + dl.Struc + "\\" + dl.Stake.Replace("/", "-") + "\\" + dl.Type + "\\" + dl.Date + "\\";
                                    zipFile = dest_pty + dl.File;
                                    unzip = unzip_mic;
                                }
                                else if (dl.Site == "1048576")
                                {
                                    if (dest_pty.Length < 2)
                                    {
                                        AddLine("Download cancelled... Set an existing destination folder for PartyPoker in the preferences tab please.\r\n");
                                        return;
                                    }
                                    structuredPath = dest_pty + "PartyFR\\" + dl.Struc + "\\" + dl.Stake.Replace("/", "-") + "\\" + dl.Type + "\\" + dl.Date + "\\";
                                    zipFile = dest_pty + dl.File;
                                    unzip = unzip_mic;
                                }
                                else if (dl.Site == "536870912")
                                {
                                    if (dest_wpn.Length < 2)
                                    {
                                        AddLine("Download cancelled... Set an existing destination folder for Winning Poker in the preferences tab please.\r\n");
                                        return;
                                    }
                                    structuredPath = dest_wpn + "WPN\\" + dl.Struc + "\\" + dl.Stake.Replace("/", "-") + "\\" + dl.Type + "\\" + dl.Date + "\\";
                                    zipFile = dest_wpn + dl.File;
                                    unzip = unzip_wpn;
                                }

                                // Without subfolder, files are extracted next to the zip into a
                                // folder named after it. Example: "D:\HH\pack.zip" gives
                                // "D:\HH\pack\". The last dot is used, so "a.b.zip" gives "a.b\".
                                // A name with no dot makes Substring throw, which the per-entry
                                // catch logs.
                                if (subfolder)
                                    extractPath = structuredPath;
                                else
                                    extractPath = zipFile.Substring(0, zipFile.LastIndexOf('.')) + "\\";

                                // An existing zip is not downloaded again. It is reported as
                                // skipped and marked done on the server, but dl.Done stays false,
                                // so RemoveDone keeps the entry. Unzip, copy and delete still run
                                // on the existing file.
                                if (!File.Exists(zipFile))
                                {
                                    // dl.URL must be absolute; otherwise the Uri constructor
                                    // throws and the per-entry catch logs it.
                                    Uri uri = new Uri(dl.URL);
                                    long length = 0;
                                    // With use_php, the size comes from the HTTP Content-Length.
                                    // When that header is missing, ContentLength is -1, so the
                                    // check below reports the file as unavailable.
                                    if (use_php)
                                    {
                                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                                        request.Timeout = 35000;
                                        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                                        response.Close();
                                        length = response.ContentLength;
                                    }
                                    else
                                    {
                                        LiveTracking.Service1 service = new LiveTracking.Service1();
                                        service.Timeout = 35000;
                                        // Otherwise the tracking service's Auth call supplies the
                                        // length for this mail and file pair.
                                        length = service.Auth(dl.Mail, dl.File, "YOUR_SERVICE_KEY");
                                    }

                                    long received = 0;
                                    // A length of 40 or less is treated as a refusal or a missing
                                    // file.
                                    if (length > 40)
                                    {
                                        // FileMode.Create truncates any file of the same name, and
                                        // FileShare.None keeps other processes from opening it
                                        // while it is written. The three streams are disposed in
                                        // reverse order when the block ends.
                                        using (WebClient webClient = new WebClient())
                                        using (Stream input = webClient.OpenRead(uri))
                                        using (Stream output = new FileStream(zipFile, FileMode.Create, FileAccess.Write, FileShare.None))
                                        {
                                            int read;
                                            // The buffer is sized to the reported length, so
                                            // buffer.Length doubles as the progress total.
                                            // Example: length 1,000,000 and a first read of 65,536
                                            // bytes shows 65,536 of 1,000,000.
                                            byte[] buffer = new byte[length];
                                            // goOn is tested after Read, so after cancellation one
                                            // more chunk is read and then dropped without being
                                            // written.
                                            while ((read = input.Read(buffer, 0, buffer.Length)) > 0 && goOn)
                                            {
                                                output.Write(buffer, 0, read);
                                                received += read;
                                                double current = received;
                                                double total = buffer.Length;
                                                // Invoke is synchronous: the worker waits for the UI
                                                // to draw each progress step. The first argument is
                                                // 0 here and 1 in uncompress.
                                                Invoke(new UpdateProgessCallback(UpdateProgress), 0, dl.File, current, total);
                                                if (dlWorker.CancellationPending)
                                                    goOn = false;
                                            }
                                        }

                                        // Only a completed transfer sets Done locally, which lets
                                        // RemoveDone drop the entry, and reports it to the server.
                                        if (goOn)
                                        {
                                            AddLine("Download of " + dl.File + " finished...\r\n");
                                            dl.Done = true;
                                            SetDone(dl.File, dl.Mail);
                                        }
                                        else
                                        {
                                            AddLine("Download of " + dl.File + " cancelled...\r\n");
                                            // The partial zip is deleted; if it stayed, the
                                            // File.Exists check on the next run would skip it as
                                            // already downloaded.
                                            File.Delete(zipFile);
                                        }
                                    }
                                    else
                                    {
                                        AddLine("Download of " + dl.File + " failed: Download Limit Reached or File unavailable\r\n");
                                        // continue skips the unzip, copy and delete steps for this
                                        // entry.
                                        continue;
                                    }
                                }
                                else
                                {
                                    AddLine("Download of " + dl.File + " skipped: A local file is already exist\r\n");
                                    SetDone(dl.File, dl.Mail);
                                }

                                // This runs both after a fresh download and after the "already
                                // exists" path, as long as no cancellation was seen.
                                if (unzip && goOn)
                                {
                                    AddLine("Starting to uncompress " + dl.File + "...\r\n");
                                    // The site code is passed on so uncompress can filter entries
                                    // by name for that site.
                                    uncompress(zipFile, extractPath, dl.Site);
                                }

                                // File.Copy does not overwrite. If the target already exists it
                                // throws, the per-entry catch logs it, and the delete below is
                                // skipped for this entry.
                                if (copy && goOn)
                                    File.Copy(zipFile, copyDest + dl.File);

                                // The delete runs last, so the zip is removed only after
                                // extraction and copying have used it.
                                if (delete && goOn)
                                    File.Delete(zipFile);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The exception text is appended without a trailing newline, so
                            // consecutive entries in Log.txt run together.
                            AddLine("Error: Details written to log.txt\r\n");
                            File.AppendAllText(Global.AppPath + "\\Log.txt", ex.ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Catches anything thrown outside the per-entry try, such as g_Dls changing
                    // size while the loop is running.
                    File.AppendAllText(Global.AppPath + "\\Log.txt", ex.ToString());
                }
            }
        }

        /// <summary>
        /// Tells the server a file is finished with a GET to the decoded base address plus
        /// done.php. The file name and mail are URL-escaped, and the single reply line is read and
        /// thrown away. Network errors are not caught here. From DoWork they reach the per-entry
        /// catch. From pbRemoveSel_Click they leave the click handler before RemoveAt.
        /// </summary>
        private void SetDone(string file, string mail)
        {
            using (var webClient = new WebClient())
            using (var stream = webClient.OpenRead(Base64Decode(pass) + "/done.php?f=" + Uri.EscapeDataString(file) + "&id=" + Uri.EscapeDataString(mail)))
            using (var reader = new StreamReader(stream))
                reader.ReadLine();
        }

        /// <summary>
        /// Reads the archive one entry at a time. Each entry is first filtered by the site-specific
        /// flags, then checked against dest, then written in 2048-byte chunks. goon is this
        /// method's own cancellation flag.
        /// </summary>
        private void uncompress(string source, string dest, string site)
        {
            bool goon = true;
            int i = 0;
            try
            {
                using (ZipInputStream s = new ZipInputStream(File.OpenRead(source)))
                {
                    // DefaultCodePage is a static setting used to decode entry names. It is set
                    // before the first GetNextEntry, and it stays in effect for every later zip
                    // read in the process.
                    ZipConstants.DefaultCodePage = 850;
                    // dest is created even if every entry ends up skipped, so an empty folder can
                    // be left behind.
                    if (Directory.Exists(dest) == false)
                    {
                        Directory.CreateDirectory(dest);
                    }

                    ZipEntry theEntry;
                    // GetNextEntry returns null at the end of the archive and skips any data left
                    // unread in the previous entry.
                    while ((theEntry = s.GetNextEntry()) != null)
                    {
                        Console.WriteLine(theEntry.Name);
                        // Directory entries have an empty file name and are passed over. Once goon
                        // is false, all remaining entries are passed over while the loop reads to
                        // the end.
                        if (Path.GetFileName(theEntry.Name) != String.Empty && goon)
                        {
                            // Starts as false, so codes without a branch below ("16777216",
                            // "33554432" and the rest) extract every entry.
                            bool skip = false;
                            try
                            {
                                // Three flags choose among three kinds of entry. Example:
                                // "CAP_x.txt" with only unzip_ftp set stays skipped, because the
                                // first test requires that neither marker is present.
                                if (site == "2")
                                {
                                    skip = true;
                                    if (unzip_ftp && !theEntry.Name.Contains("CAP_") && !theEntry.Name.Contains("SHW_"))
                                        skip = false;
                                    if (unzip_capftp && theEntry.Name.Contains("CAP_"))
                                        skip = false;
                                    if (unzip_shallowftp && theEntry.Name.Contains("SHW_"))
                                        skip = false;
                                }
                                // Entries containing "CAP_" follow unzip_cap; all other entries
                                // follow unzip_noncap.
                                if (site == "8")
                                {
                                    skip = true;
                                    if (unzip_cap && theEntry.Name.Contains("CAP_"))
                                        skip = false;
                                    if (unzip_noncap && !theEntry.Name.Contains("CAP_"))
                                        skip = false;
                                }
                                if (site == "8192")
                                {
                                    skip = true;
                                    if (unzip_eeepf && theEntry.Name.Contains("PushFold_"))
                                        skip = false;
                                    if (unzip_eee && !theEntry.Name.Contains("PushFold_"))
                                        skip = false;
                                }
                                // An entry must first match one of the two name prefixes. Then
                                // "Shallow" in the name makes unzip_ipnShw decide, and otherwise
                                // unzip_ipnReg decides.
                                if (site == "4")
                                {
                                    skip = true;
                                    if (unzip_ipn1 && (theEntry.Name.Contains("IPoker1_") || theEntry.Name.Contains("IPoker-")))
                                    {
                                        if (theEntry.Name.Contains("Shallow"))
                                        {
                                            if (unzip_ipnShw)
                                                skip = false;
                                        }
                                        else if (unzip_ipnReg)
                                            skip = false;
                                    }
                                    if (unzip_ipn2 && (theEntry.Name.Contains("IPoker2_") || theEntry.Name.Contains("IPoker2-")))
                                    {
                                        if (theEntry.Name.Contains("Shallow"))
                                        {
                                            if (unzip_ipnShw)
                                                skip = false;
                                        }
                                        else if (unzip_ipnReg)
                                            skip = false;
                                    }
                                }
                                // Here unzip_starsit alone re-enables every entry, whether or not
                                // it contains "CAP_".
                                if (site == "128")
                                {
                                    skip = true;
                                    if (unzip_capit && theEntry.Name.Contains("CAP_"))
                                        skip = false;
                                    if (unzip_starsit)
                                        skip = false;
                                }
                                if (site == "256")
                                {
                                    skip = true;
                                    if (unzip_capit && theEntry.Name.Contains("CAP_"))
                                        skip = false;
                                    if (unzip_starsit)
                                        skip = false;
                                }
                                // Here unzip_starsnj alone re-enables every entry, whether or not
                                // it contains "CAP_".
                                if (site == "512")
                                {
                                    skip = true;
                                    if (unzip_capfr && theEntry.Name.Contains("CAP_"))
                                        skip = false;
                                    if (unzip_starsnj)
                                        skip = false;
                                }

                                try
                                {
                                    // The total number of entries is not known in advance, so
                                    // progress cycles from 0 to 99 out of 100. A failed progress
                                    // update is ignored and does not affect extraction.
                                    Invoke(new UpdateProgessCallback(UpdateProgress), 1,
                                                    theEntry.Name, (i++ % 100), 100d);
                                }
                                catch
                                {
                                    //not important
                                }
                                try
                                {
                                    // dest ends with a separator on both DoWork paths, so plain
                                    // concatenation yields a path inside it.
                                    string entryPath = dest + theEntry.Name;
                                    // A name such as "..\x.txt" resolves outside dest and is
                                    // refused here. The check only runs when the entry has not
                                    // already been skipped.
                                    if (!skip && !IsInsideFolder(dest, entryPath))
                                    {
                                        AddLine("Entry " + theEntry.Name + " skipped: path outside of extraction folder\r\n");
                                        skip = true;
                                    }
                                    if (!skip)
                                    {
                                        //Decompress the File.
                                        Directory.CreateDirectory(Path.GetDirectoryName(entryPath));
                                        // File.Create overwrites any existing file, and the
                                        // CreateDirectory call above builds the folders nested
                                        // inside the entry name.
                                        using (FileStream streamWriter = File.Create(entryPath))
                                        {
                                            int size = 2048;
                                            byte[] data = new byte[2048];
                                            // Reads until Read returns 0 at the end of the entry.
                                            // Cancellation stops mid-entry and leaves a partly
                                            // written file.
                                            while (goon)
                                            {
                                                size = s.Read(data, 0, data.Length);
                                                if (size > 0)
                                                {
                                                    streamWriter.Write(data, 0, size);
                                                    if (dlWorker.CancellationPending)
                                                        goon = false;
                                                }
                                                else
                                                    break;
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Write errors are shown in the log box and the next entry is
                                    // processed.
                                    AddLine(ex.ToString() + "\r\n");
                                }
                            }
                            catch (Exception e)
                            {
                                AddLine(e.ToString() + "\r\n");
                            }
                        }
                    }
                }
                // This message is printed even after cancellation or after per-entry errors.
                AddLine("Unzip finished...\r\n");
            }
            catch (Exception)
            {
                // Reached when the zip cannot be opened or reading an entry header fails; only
                // this generic message is shown.
                AddLine("Error = Unzip failed...\r\n");
            }
        }

        /// <summary>
        /// Compares resolved full paths. An empty folder means the current directory. The added
        /// trailing separator stops a sibling such as "C:\HHx\a" from matching the base "C:\HH".
        /// The comparison ignores case, as Windows paths do.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string baseFull = Path.GetFullPath(folder.Length == 0 ? "." : folder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFull += Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        private void dlWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        private delegate void RemoveDoneDel();

        /// <summary>
        /// Marshals itself onto the UI thread if needed. It then removes Done entries from the end
        /// backwards so the indices still to visit do not shift.
        /// </summary>
        private void RemoveDone()
        {
            if (dgvFiles.InvokeRequired)
            {
                RemoveDoneDel d = RemoveDone;
                Invoke(d);
            }
            else
            {
                for (int i = g_Dls.Count - 1; i >= 0; i--)
                    if (g_Dls[i].Done == true)
                        g_Dls.RemoveAt(i);
            }
        }

        private delegate void FinishedDel();

        /// <summary>
        /// Marshals onto the UI thread if needed, then writes the completion message to the log box
        /// that matches the current mode.
        /// </summary>
        private void Finished()
        {
            if (lblProgress.InvokeRequired)
            {
                FinishedDel d = Finished;
                Invoke(d);
            }
            else
            {
                lblProgress.Text = "Finished...";
                if (Global.g_LiveTracking)
                    AddLineTracking("Task completed...\r\n");
                else
                    AddLine("Task completed...\r\n");
                // Fills the progress bar completely, whether the run finished or was cancelled.
                prgDownload.Value = prgDownload.Maximum;
                pbStop.Enabled = false;
                pbStopTracking.Enabled = false;
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, normally the UI thread, so
        /// the controls below can be set directly.
        /// </summary>
        private void dlWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //remove done ones
            if (!Global.g_LiveTracking)
                RemoveDone();

            Finished();

            // Re-enables the start buttons that stay disabled while the worker is running.
            pbDownload.Enabled = true;
            pbTracking.Enabled = true;
            cbTracking.Enabled = true;
            pbCheck.Enabled = true;
        }
        #endregion

        #region Settings

     
        #region unzip

        private void cbUnzipiPoker_CheckedChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// The setting is written on every text change, so each keystroke rewrites "dest_ipn".
        /// </summary>
        private void tbiPoker_TextChanged(object sender, EventArgs e)
        {
            Global.WriteMySetting("dest_ipn", tbiPoker.Text);
        }
      

        #endregion


        #region Stars

        /// <summary>
        /// A folder chosen in the dialog goes into the text box, whose TextChanged handler then
        /// saves it.
        /// </summary>
        private void pbStars_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                tbStars.Text = folderBrowserDialog1.SelectedPath;
        }

        /// <summary>
        /// Saves under "dest_sta", the key DoWork uses for that destination.
        /// </summary>
        private void tbStars_TextChanged(object sender, EventArgs e)
        {
            Global.WriteMySetting("dest_sta", tbStars.Text);
        }


        #endregion

        /// <summary>
        /// Marks every package entry for download; DoWork only handles entries with Down set.
        /// </summary>
        private void pbSelect_Click(object sender, EventArgs e)
        {
            for (int i = g_Dls.Count - 1; i >= 0; i--)
                g_Dls[i].Down = true;
        }

        /// <summary>
        /// Clears every entry's Down flag, so DoWork will skip them all.
        /// </summary>
        private void pbUnselect_Click(object sender, EventArgs e)
        {
            for (int i = g_Dls.Count - 1; i >= 0; i--)
                g_Dls[i].Down = false;
        }

        /// <summary>
        /// Goes backwards so RemoveAt leaves the unvisited lower indices unchanged.
        /// </summary>
        private void pbRemoveSel_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do you really want to remove all selected files from your package?", "Remove files?", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                for (int i = g_Dls.Count - 1; i >= 0; i--)
                    if (g_Dls[i].Down == true)
                    {
                        // The server is told first; if SetDone throws, this entry and every lower
                        // index stay in the list.
                        SetDone(g_Dls[i].File, g_Dls[i].Mail);
                        g_Dls.RemoveAt(i);
                    }
            }
        }

        private void pbEEE_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                tbEEE.Text = folderBrowserDialog1.SelectedPath;
        }

        /// <summary>
        /// Saves under "dest_eee" on each change.
        /// </summary>
        private void tbEEE_TextChanged(object sender, EventArgs e)
        {
            Global.WriteMySetting("dest_eee", tbEEE.Text);
        }

        private void pbGG_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                tbGG.Text = folderBrowserDialog1.SelectedPath;
        }

        private void tbGG_TextChanged(object sender, EventArgs e)
        {
            // Saves under "dest_ong", the key shared by the two DoWork branches that use that
            // field.
            Global.WriteMySetting("dest_ong", tbGG.Text);
        }

        private void cbGG_CheckedChanged(object sender, EventArgs e)
        {
            Global.WriteMyBoolSetting("cbGG", cbGG.Checked);
        }

        /// <summary>
        /// Saves this checkbox under the key "cbDelCap".
        /// </summary>
        private void cbUnzipNonCap_CheckedChanged(object sender, EventArgs e)
        {
            Global.WriteMyBoolSetting("cbDelCap", cbUnzipNonCap.Checked);
        }

        /// <summary>
        /// Saves this checkbox under the key "cbDelNonCap".
        /// </summary>
        private void cbUnzipCap_CheckedChanged(object sender, EventArgs e)
        {
            Global.WriteMyBoolSetting("cbDelNonCap", cbUnzipCap.Checked);
        }
       
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void tabControl1_Deselecting(object sender, TabControlCancelEventArgs e)
        {
        }


        #region Merge
        private void pbMerge_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                tbMerge.Text = folderBrowserDialog1.SelectedPath;
        }

        private void tbMerge_TextChanged(object sender, EventArgs e)
        {
            // Saves under "dest_mge", the key read as dest_mge in DoWork.
            Global.WriteMySetting("dest_mge", tbMerge.Text);
        }

        private void cbUnzipMerge_CheckedChanged(object sender, EventArgs e)
        {
            // Saves the Winamax checkbox's state under "unzip_mge".
            Global.WriteMyBoolSetting("unzip_mge", cbUnzipWinamax.Checked);
        }
        #endregion
       #endregion

       
        private void button1_Click(object sender, EventArgs e)
        {
            // Opens a fixed blog page in the embedded browser.
            webBrowser2.Navigate("http://blog.gardebex.example/");
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Moves the embedded browser one page back in its history.
            webBrowser2.Document.Window.History.Back(1);
        }

        private void button6_Click(object sender, EventArgs e)
        {
            // Moves the embedded browser one page forward in its history.
            webBrowser2.Document.Window.History.Forward(1);
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            // Shows the auto-download explanation as a tooltip anchored to the clicked picture
            // box.
            ttAutoDownload.Show("The HHLoader will automatically search\nfor new hand histories every hour\nand download them\n(if there is any new hand histories available", this.pictureBox2);
        }
    }
}
