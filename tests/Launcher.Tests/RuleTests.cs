/*
 * Checks three Form1 rules directly, without the server, by setting its fields and calling its
 * methods by name through Ui.Set and Ui.Call: SetPaths choosing the file and the folder from the
 * site code and the markers in the file name, Decompress unpacking the length-prefixed GZip text
 * the server sends, and uncompress picking zip entries by site and by the unzip boxes.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Launcher.Tests
{
    /// <summary>
    /// The rules that the download and tracking jobs rest on: where a file goes, how the server's
    /// text is unpacked, which entries of a zip are kept.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void SetPathsTakesTheSiteFromFileMarkersAndRefusesUnsetFolders()
        {
            Form1 form = Ui.NewForm();
            // Only the PokerStars and PokerStars.IT folders are set, each ending in a backslash,
            // so other markers have no folder.
            Ui.Set(form, "dest_sta", "/hh/stars\\");
            Ui.Set(form, "dest_stait", "/hh/it\\");

            // Of several markers the last tested one wins: _IT_ over _NJ_.
            object[] args = { "a_NJ_b_IT_.txt", "8", "Cash", "NLH", "0.5/1", "2026-12-01", null, null, null };
            Assert.True((bool)Ui.Call(form, "SetPaths", args));
            Assert.Equal("/hh/it\\a_NJ_b_IT_.txt", args[6]);
            Assert.Equal("/hh/it\\StarsIT\\Cash\\0.5-1\\NLH\\2026-12-01\\", args[7]);

            args = new object[] { "plain.txt", "8", "Cash", "NLH", "1/2", "2026-12-01", null, null, null };
            Assert.True((bool)Ui.Call(form, "SetPaths", args));
            // Without a marker, a site 8 file goes under Stars in the PokerStars folder.
            Assert.Equal("/hh/stars\\Stars\\Cash\\1-2\\NLH\\2026-12-01\\", args[7]);

            args = new object[] { "a_NJ_.txt", "8", "Cash", "NLH", "1/2", "2026-12-01", null, null, null };
            // Only _NJ_ is present, so SetPaths is expected to fail, blank the file path and name
            // PokerStars.FR in its message.
            Assert.False((bool)Ui.Call(form, "SetPaths", args));
            Assert.Equal("", args[6]);
            Assert.Contains("Set an existing destination folder for PokerStars.FR", Ui.Get<TextBox>(form, "tbProgress").Text);

            args = new object[] { "x.txt", "999", "Cash", "NLH", "1/2", "2026-12-01", null, null, null };
            // An unknown site code is accepted but gets no folder.
            Assert.True((bool)Ui.Call(form, "SetPaths", args));
            Assert.Equal("", args[7]);
        }

        private static string Compressed(string text, int length)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            using (MemoryStream memory = new MemoryStream())
            {
                memory.Write(BitConverter.GetBytes(length), 0, 4);
                using (GZipStream zip = new GZipStream(memory, CompressionMode.Compress, true))
                    zip.Write(bytes, 0, bytes.Length);
                return Convert.ToBase64String(memory.ToArray());
            }
        }

        [Fact]
        public void DecompressReadsTheLengthPrefixedGZipUpToItsLength()
        {
            Form1 form = Ui.NewForm();

            // 22 is the byte count, not the character count: the text has 21 characters, but "ë"
            // takes two bytes in UTF-8.
            Assert.Equal("Hand #1 ; Zoë\r\nline 2", Ui.Call(form, "Decompress", Compressed("Hand #1 ; Zoë\r\nline 2", 22)));
            // A prefix of 4 keeps only the first four bytes, "Hand".
            Assert.Equal("Hand", Ui.Call(form, "Decompress", Compressed("Hand #1", 4)));
            // A zero length gives the empty string.
            Assert.Equal("", Ui.Call(form, "Decompress", Compressed("", 0)));
        }

        [Theory]
        [InlineData("8", "unzip_cap", "CAP_1.txt")]
        [InlineData("8", "unzip_noncap", "HH_1.txt,IPoker1_1.txt,IPoker2_1.txt,PushFold_1.txt,SHW_1.txt")]
        [InlineData("8192", "unzip_eeepf", "PushFold_1.txt")]
        [InlineData("4", "unzip_ipn1", "IPoker1_1.txt")]
        [InlineData("2", "unzip_shallowftp", "SHW_1.txt")]
        [InlineData("16", "unzip_gg", "CAP_1.txt,HH_1.txt,IPoker1_1.txt,IPoker2_1.txt,PushFold_1.txt,SHW_1.txt")]
        public void UnzipKeepsTheEntriesThatTheSiteBoxesAsk(string site, string box, string kept)
        {
            string[] boxes = { "unzip_cap", "unzip_noncap", "unzip_eee", "unzip_eeepf", "unzip_ipn1", "unzip_ipn2", "unzip_ftp", "unzip_capftp", "unzip_shallowftp", "unzip_gg" };
            Form1 form = Ui.NewForm();
            // Every one of the ten box fields is set on each run, only the named one true, so no
            // box left on from the form counts.
            foreach (string name in boxes)
                Ui.Set(form, name, name == box);
            string folder = Ui.TempFolder();
            string zip = Path.Combine(folder, "p.zip");
            using (ZipOutputStream stream = new ZipOutputStream(File.Create(zip)))
            {
                // Six named entries plus one whose path climbs above the target folder; each holds
                // the two bytes "AB".
                foreach (string entry in new[] { "CAP_1.txt", "HH_1.txt", "IPoker1_1.txt", "IPoker2_1.txt", "PushFold_1.txt", "SHW_1.txt", "../outside.txt" })
                {
                    stream.PutNextEntry(new ZipEntry(entry));
                    stream.Write(new byte[] { 65, 66 }, 0, 2);
                }
            }
            // The target ends in a backslash, the folder form that SetPaths produces.
            string dest = Path.Combine(folder, "p") + "\\";

            Ui.Call(form, "uncompress", zip, dest, site);

            // Names are sorted and joined to compare with kept: site 8 with unzip_cap keeps only
            // CAP_1.txt, and site 16 with unzip_gg keeps all six.
            Assert.Equal(kept, string.Join(",", Directory.GetFiles(Path.Combine(folder, "p")).Select(Path.GetFileName).OrderBy(n => n)));
            // The "../outside.txt" entry must not land in the parent folder.
            Assert.False(File.Exists(Path.Combine(folder, "outside.txt")));
        }
    }
}
