/*
 * Holds one server-listed file as a bindable grid row. The constructor stores its text fields,
 * File takes the file name from the URL, and Room maps Site to an icon from Global.m_IconList.
 * Down raises PropertyChanged so a bound checkbox can follow changes made in code, while Done and
 * the other properties are plain auto-properties with no notification.
 */
using System.ComponentModel;
using System.Drawing;

namespace Launcher
{
    /// <summary>
    /// One file of the user's package, a row of the download grid.
    /// </summary>
    public class Download : INotifyPropertyChanged
    {
        private bool down = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public Download(string site, string struc, string stake, string type, string date, string end, string mail, string url)
        {
            Site = site;
            Struc = struc;
            Stake = stake;
            Type = type;
            Date = date;
            End = end;
            Mail = mail;
            URL = url;
        }

        public string Site { get; set; }
        public string Struc { get; set; }
        public string Stake { get; set; }
        public string Type { get; set; }
        public string Date { get; set; }
        public string End { get; set; }
        public string Mail { get; set; }
        public string URL { get; set; }
        public bool Done { get; set; }

        /// <summary>
        /// The last segment of the url: the file's name on the server and on disk.
        /// </summary>
        public string File
        {
            // When there is no '/', LastIndexOf gives -1, so the whole URL is returned. A URL
            // ending in '/' gives an empty name.
            get { return URL.Substring(URL.LastIndexOf('/') + 1); }
        }

        /// <summary>
        /// Selected for download; true at first, so auto-download takes every file.
        /// </summary>
        public bool Down
        {
            get { return down; }
            set
            {
                down = value;
                // The null check covers the case where no handler is attached. The event is raised
                // on every set, even when the value is unchanged.
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("Down"));
            }
        }

        /// <summary>
        /// The site's icon, by its position in Global.m_IconList.
        /// </summary>
        public Image Room
        {
            get
            {
                int icon;
                // Several Site strings share one icon index. For example, "2" and "4194304" both
                // give index 2, and any unlisted or null Site falls to 0.
                switch (Site)
                {
                    case "1": case "524288": case "1048576": case "2097152": icon = 1; break;
                    case "2": case "4194304": case "8388608": icon = 2; break;
                    case "4": icon = 4; break;
                    case "8": case "1024": case "16777216": icon = 8; break;
                    case "16": case "32": case "64": icon = 15; break;
                    case "2048": case "65536": icon = 7; break;
                    case "131072": icon = 11; break;
                    case "8192": case "33554432": icon = 10; break;
                    case "256": case "268435456": icon = 17; break;
                    case "32768": case "134217728": icon = 18; break;
                    case "262144": icon = 16; break;
                    case "4096": case "67108864": icon = 19; break;
                    case "536870912": icon = 13; break;
                    default: icon = 0; break;
                }
                // An index at or beyond the list's count, such as before the list is filled, gives
                // null rather than throwing.
                return icon < Global.m_IconList.Count ? Global.m_IconList[icon] : null;
            }
        }
    }
}
