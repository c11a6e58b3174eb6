/*
 * Maps a downloaded file and a site code to a local file path, a sorted destination folder and an
 * unzip flag. It reads per-site destination folders and unzip preferences held in form fields.
 * SetPaths first lets markers in the file name replace the passed site code, then picks one branch
 * by that code. Each branch checks its destination field, builds both paths from it and combines
 * the related unzip flags. When a destination is unset it logs a message through AddLine and
 * returns false, so callers should use the outputs only after a true result.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Launcher
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Sets the source path corresponding to a site product selection
        /// </summary>
        /// <param name="file">The file.</param>
        /// <param name="_site">The site.</param>
        /// <param name="struc">The struc.</param>
        /// <param name="type">The type.</param>
        /// <param name="stake">The stake.</param>
        /// <param name="date">The date.</param>
        /// <param name="txtPath">The source.</param>
        /// <param name="subdest">The destination.</param>
        /// <param name="unzip">if set to <c>true</c> [unzip].</param>
        private bool SetPaths(string file, string _site, string struc, string type, string stake, string date, out string txtPath, out string subdest, out bool unzip)
        {
            // C# requires every out parameter to be assigned before any return, and setting them
            // here first means each early false return hands back empty paths and no unzip.
            subdest = "";
            txtPath = "";
            unzip = false;
            // site starts as the caller's code and may be replaced by the file-name markers below;
            // only this local copy drives the branch choice, and the caller's value is left as it
            // was.
            string site = _site;

            //CASO NON CAP PRIMA DELLA DIVISIONE CAP/NONCAP
            if (file.Contains("_SCAON_"))
            { //PokerStars CA NonCAP site=262144
                // The marker checks are separate ifs, not an else-if chain, so when a name holds
                // more than one marker the last matching check wins: a name containing both _NJ_
                // and _IT_ ends with site 256. String.Contains is ordinal and case-sensitive, so a
                // lower-case marker is not recognised and the caller's code is kept.
                site = "262144";
            }

            //CASO PAP
            if (file.Contains("_PA_"))
            { //PokerStars PA site=1024
                site = "1024";
            }

            //CASO CPPT
            if (file.Contains("_CPPT_"))
            { //PokerStars CPPT site=4194304
                site = "4194304";
            }

            //CASO CPH2N
            if (file.Contains("_CPH2N_"))
            { //PokerStars CPH2N site=8388608
                site = "8388608";
            }


            //CASO PSNJ
            if (file.Contains("_NJ_"))
            { //PokerStars NJ site=32768
                site = "32768";
            }

            //CASO PSIT
            if (file.Contains("_IT_"))
            { //PokerStars IT site=256
                site = "256";
            }

            //CASO PSES
            if (file.Contains("_ES_"))
            { //PokerStars ES site=4096
                site = "4096";
            }

            //CASO GGChile
            if (file.Contains("_GG_"))
            { //GG site=16
                site = "16";
            }

            //CASO GGRC
            if (file.Contains("_GGRC_"))
            { //RC GG site=16
                // Several markers map to 16, so files tagged with any of them fall into whichever
                // branch below first lists 16.
                site = "16";
            }

            //CASO GGRH
            if (file.Contains("_GGRH_"))
            { //RH GG site=16
                site = "16";
            }

            //CASO ONGAME
            if (file.Contains("_ONG_"))
            { //Ongame 16 
                site = "16";
            }

            // The branches compare site as a string, so codes must match exactly; a value such as
            // "08" or one with spaces matches no branch and falls through to the final true return
            // with empty outputs.
            if (site == "1" || site == "2097152")
            { //se site=1 dest !=""  PartyPoker/Party
                // A destination shorter than two characters, including an empty one, counts as
                // unset. The method logs why and returns false, and the out values keep their
                // empty defaults. The field must not be null, since its Length is read directly.
                if (dest_pty.Length < 2)
                {
                    AddLine("Download cancelled... Set an existing destination folder for PartyPoker in the preferences tab please.\r\n");
                    return false;
                }

                // Nothing inserts a separator after the destination, so it must already end in a
                // backslash for the result to be a valid path. Slashes in the stake become dashes
                // so they do not add folder levels: with struc S, stake 1/2, type T and date D,
                // the result is the destination, then the subfolder name, then S\1-2\T\D\ with a
                // trailing backslash.
                subdest = dest_pty + "Party\\" + struc + "\\" + stake.Replace("/", "-") + "\\" + type + "\\" + date + "\\";
                // txtPath points at the file directly under the destination root, while subdest is
                // the sorted folder beneath that same root.
                txtPath = dest_pty + file;
                unzip = unzip_pty;
            }
            else if (site == "2")
            {
                if (dest_ftp.Length < 2)
                {
                    AddLine("Download cancelled... Set an existing destination folder for CoinPoker in the preferences tab please.\r\n");
                    return false;
                }
                subdest = dest_ftp + "CoinPoker\\" + struc + "\\" + stake.Replace("/", "-") + "\\" + type + "\\" + date + "\\";
                txtPath = dest_ftp + file;
                // Extraction is requested when any one of the three related preference flags is
                // set.
                unzip = unzip_ftp || unzip_capftp || unzip_shallowftp;
            }
            else if (site == "8388608")
            {
                // Reached from the caller or from the _CPH2N_ marker above. This branch has its
                // own destination field and unzip flag, separate from the branch for code 2.
                if (dest_coinpoker.Length < 2)
                {
                    AddLine("Download cancelled... Set an existing destination folder for CoinPoker in the preferences tab please.\r\n");
                    return false;
                }
                subdest = dest_coinpoker + "CoinPoker\\" + struc + "\\" + stake.Replace("/", "-") + "\\" + type + "\\" + date + "\\";
                txtPath = dest_coinpoker + file;
                unzip = unzip_cp;
            }
            else if (site == "4194304")
            {
                // Reached from the caller or from the _CPPT_ marker. It uses a different
                // destination field and subfolder than the branch for 8388608.
                if (dest_coinpokerps.Length < 2)
                {
                    AddLine("Download cancelled... Set an existing destination folder for CoinPoker in the preferences tab please.\r\n");
                    return false;
                }
                subdest = dest_coinpokerps + "CoinPokerPS\\" + struc + "\\" + stake.Replace("/", "-") + "\\" + type + "\\" + date + "\\";
                txtPath = dest_coinpokerps + file;
                unzip = unzip_cpps;
            }
            else if (site == "4")
            {
                //CASO ERRORE
                if (dest_ipn.Length < 2)
                {
                    AddLine("Download cancelled... Set an existing destination folder for iPoker in the preferences tab please.\r\n");
                    return false;
                }
                subdest = dest_ipn + "iPoker\\" + struc + "\\" + stake.Replace("/", "-") + "\\" + type + "\\" + date + "\\";
                txtPath = dest_ipn + file;
                unzip = unzip_ipn1 || unzip_ipn2;
            }
            else if (site == "8" || site == "16777216")
            {
                // Two codes share this destination. Because unzip follows either of two flags,
                // setting one of them enables extraction for every file routed here.
                if (dest_sta.Length < 2)
                {
                    AddLine("Download cancelled... Set an existing destination folder for PokerStars in the preferences tab please.\r\n");
                    return false;
                }
                subdest = dest_sta + "Stars\\" + struc + "\\" + stake.Replace("/", "-") + "\\" + type + "\\" + date + "\\";
                txtPath = dest_sta + file;
                unzip = unzip_cap || unzip_noncap;
            }
            else if (site == "8192" || site == "33554432")
            {
                if (dest_eee.Length < 2)
                {
                    AddLine("Download cancelled... Set an existing destination folder for 888 Pacific in the preferences tab please.\r\n");
                    return false;
                }
                subdest = dest_eee + "888\\" + struc + "\\" + stake.Replace("/", "-") + "\\" + type + "\\" + date + "\\";
                txtPath = dest_eee + file;
                unzip = unzip_eee || unzip_eeepf;
            }
            else if (site == "32" || site == "16" || site == "1" || site == "64")
            {
                // Files whose marker set site to 16 above can land here, with unzip_gg deciding
                // extraction.
                if (dest_ong.Length < 2)
                {
                    AddLine("Download cancelled... Set an existing destination folder for GGPoker in the preferences tab please.\r\n");
                    return false;
                }
                subdest = dest_ong + "GG\\" + struc + "\\" + stake.Replace("/", "-") + "\\" + type + "\\" + date + "\\";
                txtPath = dest_ong + file;
                unzip = unzip_gg;
            }
            else if (site == "131072")
            {
                if (dest_mge.Length < 2)
                {
                    AddLine("Download cancelled... Set an existing destination folder for Winamax in the preferences tab please.\r\n");
                    return false;
                }
                subdest = dest_mge + "Merge\\" + struc + "\\" + stake.Replace("/", "-") + "\\" + type + "\\" + date + "\\";
                txtPath = dest_mge + file;
                unzip = unzip_winamax;
            }
            else if (site == "256" || site == "268435456")
            {
                // Code 256 is also what the _IT_ marker produces, so tagged files reach this
                // branch whatever code the caller passed.
                if (dest_stait.Length < 2)
                {
                    AddLine("Download cancelled... Set an existing destination folder for PokerStars.IT in the preferences tab please.\r\n");
                    return false;
                }
                subdest = dest_stait + "StarsIT\\" + struc + "\\" + stake.Replace("/", "-") + "\\" + type + "\\" + date + "\\";
                txtPath = dest_stait + file;
                unzip = unzip_starsit;
            }
            else if (site == "32768" || site == "134217728")
            {
                // The _NJ_ marker produces 32768 and lands here. These files therefore go under
                // dest_stafr, and their unzip choice reads the same flag as the branch for 4096.
                if (dest_stafr.Length < 2)
                {
                    AddLine("Download cancelled... Set an existing destination folder for PokerStars.FR in the preferences tab please.\r\n");
                    return false;
                }
                // Sites 32768 and 134217728 use the same "StarsNJ" subfolder name as site 262144,
                // but under dest_stafr instead of dest_staca.
                subdest = dest_stafr + "StarsNJ\\" + struc + "\\" + stake.Replace("/", "-") + "\\" + type + "\\" + date + "\\";
                txtPath = dest_stafr + file;
                unzip = unzip_starsesfrpt;
            }
            else if (site == "1024")
            {
                // The _PA_ marker sets 1024, which leads to this branch.
                if (dest_stapa.Length < 2)
                {
                    AddLine("Download cancelled... Set an existing destination folder for PokerStars.PA in the preferences tab please.\r\n");
                    return false;
                }
                subdest = dest_stapa + "StarsPA\\" + struc + "\\" + stake.Replace("/", "-") + "\\" + type + "\\" + date + "\\";
                txtPath = dest_stapa + file;
                unzip = unzip_starspa;
            }
            else if (site == "2048")
            {
                if (dest_ongit.Length < 2 && site == "2048")
                {
                    AddLine("Download cancelled... Set an existing destination folder for Ongame.FR in the preferences tab please.\r\n");
                    return false;
                }
                subdest = dest_ongit + "OngameFR\\" + struc + "\\" + stake.Replace("/", "-") + "\\" + type + "\\" + date + "\\";
                txtPath = dest_ongit + file;
                unzip = unzip_ongit;
            }
            else if (site == "4096" || site == "67108864")
            {
                // The _ES_ marker produces 4096. This branch shares its unzip flag with the branch
                // for 32768 and 134217728.
                if (dest_staes.Length < 2)
                {
                    AddLine("Download cancelled... Set an existing destination folder for PokerStars.ES in the preferences tab please.\r\n");
                    return false;
                }
                subdest = dest_staes + "StarsESFRPT\\" + struc + "\\" + stake.Replace("/", "-") + "\\" + type + "\\" + date + "\\";
                txtPath = dest_staes + file;
                unzip = unzip_starsesfrpt;
            }
            else if (site == "262144")
            {
                // The _SCAON_ marker produces 262144, but only if no later marker in the name also
                // matched and overrode it.
                if (dest_staca.Length < 2)
                {
                    AddLine("Download cancelled... Set an existing destination folder for PokerStars.NJ in the preferences tab please.\r\n");
                    return false;
                }
                subdest = dest_staca + "StarsNJ\\" + struc + "\\" + stake.Replace("/", "-") + "\\" + type + "\\" + date + "\\";
                txtPath = dest_staca + file;
                unzip = unzip_starsnj;
            }
            else if (site == "65536")
            {
                // This branch shares dest_ong and unzip_gg with the branch that lists 16. Only the
                // subfolder name differs, so both sets of files sit under one root without mixing.
                if (dest_ong.Length < 2)
                {
                    AddLine("Download cancelled... Set an existing destination folder for Ongame in the preferences tab please.\r\n");
                    return false;
                }
                subdest = dest_ong + "Ongame\\" + struc + "\\" + stake.Replace("/", "-") + "\\" + type + "\\" + date + "\\";
                txtPath = dest_ong + file;
                unzip = unzip_gg;
            }
            else if (site == "26214411111")
            {
                if (dest_mic.Length < 2)
                {
                    AddLine("Download cancelled... Set an existing destination folder for Pokerstars.CA in the preferences tab please.\r\n");
                    return false;
                }
                subdest = dest_mic + "StarsCA\\" + struc + "\\" + stake.Replace("/", "-") + "\\" + type + "\\" + date + "\\";
                txtPath = dest_mic + file;
                unzip = unzip_starsca;
            }
            else if (site == "524288")
            {
                // This branch shares dest_pty and unzip_pty with the first branch. The branch for
                // 1048576 below does the same, and each uses its own subfolder name to keep the
                // files apart.
                if (dest_pty.Length < 2)
                {
                    AddLine("Download cancelled... Set an existing destination folder for PartyPoker in the preferences tab please.\r\n");
                    return false;
                }
                subdest = dest_pty + "StarsIN\\" + struc + "\\" + stake.Replace("/", "-") + "\\" + type + "\\" + date + "\\";
                txtPath = dest_pty + file;
                unzip = unzip_pty;
            }
            else if (site == "1048576")
            {
                if (dest_pty.Length < 2)
                {
                    AddLine("Download cancelled... Set an existing destination folder for PartyPoker in the preferences tab please.\r\n");
                    return false;
                }
                subdest = dest_pty + "PartyFR\\" + struc + "\\" + stake.Replace("/", "-") + "\\" + type + "\\" + date + "\\";
                txtPath = dest_pty + file;
                unzip = unzip_pty;
            }
            else if (site == "536870912")
            {
                // This branch has its own destination field and unzip flag, unlike the branches
                // above that share one.
                if (dest_wpn.Length < 2)
                {
                    AddLine("Download cancelled... Set an existing destination folder for Winning Poker in the preferences tab please.\r\n");
                    return false;
                }
                subdest = dest_wpn + "WPN\\" + struc + "\\" + stake.Replace("/", "-") + "\\" + type + "\\" + date + "\\";
                txtPath = dest_wpn + file;
                unzip = unzip_wpn;
            }
            // Reached after a successful branch and also when no branch matches. In the second
            // case subdest and txtPath are empty and unzip is false, so a true result alone does
            // not promise usable paths.
            return true;
        }
    }
}
