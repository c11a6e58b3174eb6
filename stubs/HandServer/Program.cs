// Stand-in for the hand-history server (cannot be had here): serves v.php, today3.php, done.php,
// /files/<e-mail>/<file> and the SOAP service /Service1.asmx from a data folder, keeping its state in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace HandServer
{
    static class Program
    {
        const string Ns = "http://tempuri.org/";
        static string s_Data;
        static int s_Port;
        static readonly object s_Lock = new object();
        static readonly HashSet<string> s_Done = new HashSet<string>(); // "<e-mail>/<file>"
        static readonly HashSet<string> s_Stamped = new HashSet<string>(); // tracking ids

        static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2 || (args.Length == 2 && !int.TryParse(args[1], out s_Port)))
            {
                Console.Error.WriteLine("usage: HandServer.exe <dataFolder> [port]");
                return 2;
            }
            if (args.Length == 1) s_Port = 8711;
            s_Data = Path.GetFullPath(args[0]);
            if (!Directory.Exists(s_Data))
            {
                Console.Error.WriteLine("no such data folder: " + s_Data);
                return 2;
            }
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + s_Port + "/");
            listener.Start();
            Console.WriteLine("listening on http://localhost:" + s_Port + "/");
            Console.Out.Flush();
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            HttpListenerResponse res = ctx.Response;
            HttpListenerRequest req = ctx.Request;
            string raw = req.RawUrl;
            int q = raw.IndexOf('?');
            string path = q < 0 ? raw : raw.Substring(0, q);
            try
            {
                string[] seg = path.Split('/').Select(Uri.UnescapeDataString).ToArray();
                var qs = req.QueryString;

                if (path == "/v.php")
                    Text(res, 200, "9\n"); // always expired: this client version is not served
                else if (path == "/today3.php")
                    Text(res, 200, Today(qs["id"]) + "\n");
                else if (path == "/done.php")
                {
                    if (SafeName(qs["id"]) && SafeName(qs["f"]))
                        lock (s_Lock) s_Done.Add(qs["id"] + "/" + qs["f"]);
                    Text(res, 200, "OK\n");
                }
                else if (seg.Length == 4 && seg[1] == "files" && SafeName(seg[2]) && SafeName(seg[3])
                         && File.Exists(Path.Combine(s_Data, seg[2], seg[3])))
                {
                    byte[] bytes = File.ReadAllBytes(Path.Combine(s_Data, seg[2], seg[3]));
                    res.ContentType = "application/octet-stream";
                    res.ContentLength64 = bytes.Length;
                    res.OutputStream.Write(bytes, 0, bytes.Length);
                }
                else if (path == "/Service1.asmx" && req.HttpMethod == "POST")
                    Soap(req, res);
                else
                    Text(res, 404, "not found\n");
            }
            catch (Exception ex)
            {
                try
                {
                    if (path == "/Service1.asmx") Fault(res, "soap:Server", ex.Message);
                    else Text(res, 500, ex.Message + "\n");
                }
                catch { }
            }
            finally
            {
                try { res.Close(); } catch { }
            }
        }

        // A single path segment: no separators, not "." or "..".
        static bool SafeName(string s)
        {
            return !string.IsNullOrEmpty(s) && s != "." && s != ".." && s.IndexOfAny(new[] { '/', '\\', '\0' }) < 0;
        }

        static void Text(HttpListenerResponse res, int status, string text)
        {
            byte[] b = Encoding.UTF8.GetBytes(text);
            res.StatusCode = status;
            res.ContentType = "text/plain; charset=utf-8";
            res.ContentLength64 = b.Length;
            res.OutputStream.Write(b, 0, b.Length);
        }

        static string[] Lines(string file)
        {
            if (!File.Exists(file)) return new string[0];
            return File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
        }

        // package.txt lines "stake;site;date;type;struc;end;file" of the e-mail, not done yet.
        static IEnumerable<string[]> Package(string mail)
        {
            if (!SafeName(mail)) yield break;
            foreach (string line in Lines(Path.Combine(s_Data, mail, "package.txt")))
            {
                string[] f = line.Split(';');
                if (f.Length < 7 || !SafeName(f[6])) continue;
                lock (s_Lock) if (s_Done.Contains(mail + "/" + f[6])) continue;
                yield return f;
            }
        }

        static string Today(string mail)
        {
            var sb = new StringBuilder();
            foreach (string[] f in Package(mail))
            {
                for (int i = 0; i < 6; i++) sb.Append(f[i]).Append(';');
                sb.Append("http://localhost:").Append(s_Port).Append("/files/")
                  .Append(Uri.EscapeDataString(mail)).Append('/').Append(f[6]).Append(';');
            }
            return sb.ToString();
        }

        // What the client's Decompress reads: Base64(4-byte little-endian length + GZip of the UTF-8 bytes).
        static string Compress(string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            using (var ms = new MemoryStream())
            {
                ms.Write(new[] { (byte)data.Length, (byte)(data.Length >> 8), (byte)(data.Length >> 16), (byte)(data.Length >> 24) }, 0, 4);
                using (var gz = new GZipStream(ms, CompressionMode.Compress, true))
                    gz.Write(data, 0, data.Length);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        static void Soap(HttpListenerRequest req, HttpListenerResponse res)
        {
            var doc = new XmlDocument();
            using (var r = new StreamReader(req.InputStream, Encoding.UTF8))
                doc.LoadXml(r.ReadToEnd());
            var nsm = new XmlNamespaceManager(doc.NameTable);
            nsm.AddNamespace("s", "http://schemas.xmlsoap.org/soap/envelope/");
            XmlElement body = doc.SelectSingleNode("/s:Envelope/s:Body", nsm) as XmlElement;
            XmlElement op = body == null ? null : body.ChildNodes.OfType<XmlElement>().FirstOrDefault();
            if (op == null) { Fault(res, "soap:Client", "no operation in the SOAP body"); return; }
            Func<string, string> arg = n =>
            {
                XmlElement e = op.ChildNodes.OfType<XmlElement>().FirstOrDefault(c => c.LocalName == n);
                return e == null ? "" : e.InnerText;
            };

            string name = op.LocalName;
            string result = null; // null: a void operation
            switch (name)
            {
                case "Today3":
                    result = Compress(Today(arg("id")));
                    break;
                case "Auth":
                    {
                        string mail = arg("mail"), file = arg("file");
                        long len = 0;
                        if (Package(mail).Any(f => f[6] == file))
                        {
                            string p = Path.Combine(s_Data, mail, file);
                            if (File.Exists(p)) len = new FileInfo(p).Length;
                        }
                        result = len.ToString();
                        break;
                    }
                case "Tracking_FileList":
                    {
                        string mail = arg("id");
                        string[] lines = SafeName(mail) ? Lines(Path.Combine(s_Data, mail, "tracking.txt")) : new string[0];
                        lock (s_Lock) lines = lines.Where(l => !s_Stamped.Contains(l.Split(';')[0])).ToArray();
                        result = Compress(string.Join("\r", lines));
                        break;
                    }
                case "Tracking_DownloadFile":
                    {
                        string line = arg("line").Trim();
                        string file = line.Split(';').Last();
                        result = "";
                        if (SafeName(file))
                            foreach (string dir in Directory.GetDirectories(s_Data))
                                if (Lines(Path.Combine(dir, "tracking.txt")).Contains(line) && File.Exists(Path.Combine(dir, file)))
                                {
                                    result = Compress(File.ReadAllText(Path.Combine(dir, file)));
                                    break;
                                }
                        break;
                    }
                case "Tracking_SetTimeStamp":
                    lock (s_Lock) s_Stamped.Add(arg("id"));
                    break;
                case "Tracking_Log":
                    lock (s_Lock) File.AppendAllText(Path.Combine(s_Data, "tracking_log.txt"), arg("table") + ";" + arg("room") + "\n");
                    break;
                default:
                    Fault(res, "soap:Client", "unknown operation " + name);
                    return;
            }

            string inner = result == null ? "" : "<" + name + "Result>" + SecurityElement.Escape(result) + "</" + name + "Result>";
            Envelope(res, 200, "<" + name + "Response xmlns=\"" + Ns + "\">" + inner + "</" + name + "Response>");
        }

        static void Fault(HttpListenerResponse res, string code, string message)
        {
            Envelope(res, 500, "<soap:Fault><faultcode>" + code + "</faultcode><faultstring>"
                + SecurityElement.Escape(message) + "</faultstring></soap:Fault>");
        }

        static void Envelope(HttpListenerResponse res, int status, string body)
        {
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
                + "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\""
                + " xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">"
                + "<soap:Body>" + body + "</soap:Body></soap:Envelope>";
            byte[] b = Encoding.UTF8.GetBytes(xml);
            res.StatusCode = status;
            res.ContentType = "text/xml; charset=utf-8";
            res.ContentLength64 = b.Length;
            res.OutputStream.Write(b, 0, b.Length);
        }
    }
}
