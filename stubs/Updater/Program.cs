// Stand-in for Updater.exe, the launcher's updater (another program): fetches url, replaces target with it, starts program.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;

namespace Updater
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: Updater.exe <target> <url> <program>");
                return 2;
            }
            string target = Path.GetFullPath(args[0]);
            string temp = target + ".update";
            try
            {
                using (var wc = new WebClient())
                    wc.DownloadFile(args[1], temp);
            }
            catch (Exception ex)
            {
                try { File.Delete(temp); } catch { }
                Console.Error.WriteLine("Update failed: " + ex.Message);
                return 1;
            }
            if (File.Exists(target))
                File.Delete(target);
            File.Move(temp, target);

            var psi = new ProcessStartInfo(args[2]) { UseShellExecute = false };
            if (Type.GetType("Mono.Runtime") != null && args[2].EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
            {
                psi.FileName = "mono";
                psi.Arguments = "\"" + args[2] + "\"";
            }
            Process.Start(psi);
            return 0;
        }
    }
}
