/*
 * Sets up the main launcher window. The constructor turns on double-buffered user painting and
 * wires a minimize-to-tray button, so that clicking it hides the form and shows the notify icon.
 * It also removes two tab pages and selects a starting tab. A left click on the tray icon, or the
 * Show handler, reverses this by showing the form and hiding the icon. Helpers write a registry
 * value that sets the WebBrowser emulation mode, collect every file path under a folder
 * recursively, and convert strings to and from Base64 over UTF-8, while the fields hold per-source
 * unzip switches, destination folders, static log and table-ID lists, and the designer's controls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using HHConverter;
using ICSharpCode.SharpZipLib.Tar;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using TyronM;

namespace Launcher
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Set once in the constructor; the field keeps a reference to the tray-button helper for
        /// as long as the form holds it.
        /// </summary>
        private MinTrayBtn mybutton = null;
        public Form1()
        {
            // Assigned before InitializeComponent, so the colour already has its value while the
            // designer code runs.
            MOverClr = Color.FromArgb(76, 135, 195);
            InitializeComponent();
            
            // Together with the last SetStyle call in the constructor, these flags enable user
            // painting, painting everything in WM_PAINT and both double-buffer styles.
            // ResizeRedraw is switched off, so a resize does not invalidate the whole client area
            // by itself.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, false);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            
            // The helper is given this form, and its MinTrayBtnClicked event is routed to
            // TrayBtn_clicked, which hides the window and shows the tray icon.
            mybutton = new MinTrayBtn(this);
            mybutton.MinTrayBtnClicked += TrayBtn_clicked;
            // Removing pages shifts the positions of the pages after them, so the index set below
            // counts only the pages still in the collection, not the designer order.
            tabControl1.TabPages.Remove(tabPage6);
            tabControl1.TabPages.Remove(tabPage3);
            tabControl1.SelectedTab = tabPage4;
            // This assignment comes after SelectedTab, so if the two point at different pages,
            // index 2 of the remaining pages is the selection that takes effect.
            tabControl1.SelectedIndex = 2;
            // Form1_Resize calls Update, which paints areas that are already invalid right away
            // instead of waiting for the message queue.
            this.Resize += Form1_Resize;
            // Adds SupportsTransparentBackColor, which allows BackColor to have an alpha below
            // 255. The other flags repeat those set above.
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }
        
        /// <summary>
        /// Update forces a synchronous repaint of regions that are already invalid while the size
        /// changes. It does not invalidate anything itself, so with ResizeRedraw off only the newly
        /// exposed areas are painted.
        /// </summary>
        void Form1_Resize(object sender, EventArgs e) {
                this.Update();
        }

        /// <summary>
        /// Hiding the form takes it off the screen and the taskbar. The notify icon is made visible
        /// so the window can be brought back through notifyIcon1_MouseClick or Show_Click.
        /// </summary>
        private void TrayBtn_clicked(object sender, EventArgs e)
        {
            this.Hide();
            this.notifyIcon1.Visible = true;
        }
                
        private void Exit_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Exit");
        }
        /// <summary>
        /// Mirror of TrayBtn_clicked. Between them, these handlers always set the form and the tray
        /// icon to opposite visibility.
        /// </summary>
        private void Show_Click(object sender, EventArgs e)
        {
            this.Show();
            this.notifyIcon1.Visible = false;
        }

        /// <summary>
        /// Only the left button restores the window. A right or middle click leaves the form hidden
        /// and the icon visible.
        /// </summary>
        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Show();
                this.notifyIcon1.Visible = false;
            }
        }
        
        
        private ContextMenu m_menu;
        
        //For WebBrowser control to behave like IE 11 browser engine.
        //
        //https://msdn.microsoft.com/en-us/library/ee330730.aspx#browser_emulation
        //
        private void SetIE11KeyforWebBrowserControl(string appName)
        {
            // Declared outside the try so the finally block can close the key on every exit path,
            // including the early returns and the catch.
            RegistryKey Regkey = null;
            try
            {
                //For 64 bit Machine 
                if (Environment.Is64BitOperatingSystem)
                    Regkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\\\Wow6432Node\\\\Microsoft\\\\Internet Explorer\\\\MAIN\\\\FeatureControl\\\\FEATURE_BROWSER_EMULATION", true);
                else  //For 32 bit Machine 
                    Regkey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\\\Microsoft\\\\Internet Explorer\\\\Main\\\\FeatureControl\\\\FEATURE_BROWSER_EMULATION", true);

                //If the path is not correct or 
                //If user't have priviledges to access registry 
                if (Regkey == null)
                {
                    MessageBox.Show("Application Settings Failed - Address Not found");
                    return;
                }

                // Convert.ToString turns a missing value (null) into an empty string and a DWORD
                // into its decimal text. So a stored DWord of 11000 compares equal to "11000", and
                // an absent value takes the IsNullOrEmpty branch below.
                string FindAppkey = Convert.ToString(Regkey.GetValue(appName));

                //Check if key is already present 
                if (FindAppkey == "11000")
                {
                    MessageBox.Show("Required Application Settings Present");
                    Regkey.Close();
                    return;
                }

                //If key is not present add the key , Key value 11000 - Decimal 
                if (string.IsNullOrEmpty(FindAppkey))
                    Regkey.SetValue(appName, 11000, RegistryValueKind.DWord);
                else if (FindAppkey != "11000") //Check for illegal values 
                    Regkey.SetValue(appName, 11000, RegistryValueKind.DWord);

                //Check for Key again 
                FindAppkey = Convert.ToString(Regkey.GetValue(appName));

                // Reading the value again after SetValue confirms the write took effect. Any other
                // value read back is shown in the failure message for reference.
                if (FindAppkey == "11000")
                    MessageBox.Show("Application Settings Applied Successfully");
                else
                    MessageBox.Show("Application Settings Failed, Ref: " + FindAppkey);
            }
            catch (Exception ex)
            {
                // Any exception ends up here, for example a security or unauthorized-access error
                // when opening or writing under LocalMachine. It is reported in two message boxes,
                // and the finally block still closes the key.
                MessageBox.Show("Application Settings Failed");
                MessageBox.Show(ex.Message);
            }
            finally
            {
                //Close the Registry 
                if (Regkey != null)
                    Regkey.Close();
            }
        }

        /// <summary>
        /// SuspendLayout at the start of a drag-resize and ResumeLayout at its end keep child
        /// controls from laying out again at every intermediate size. The two calls must stay
        /// paired, because layout stays suspended until ResumeLayout runs.
        /// </summary>
        protected override void OnResizeBegin(EventArgs e)
        {
            SuspendLayout();
            base.OnResizeBegin(e);
        }

        protected override void OnResizeEnd(EventArgs e)
        {
            // ResumeLayout with no argument performs any pending layout once, at the final size.
            ResumeLayout();
            base.OnResizeEnd(e);
        }

        private int LiveTrackingLines;
        /// <summary>
        /// The static members here are shared by every Form1 instance and by any code that reaches
        /// them through the class name, so changes are visible to all of them.
        /// </summary>
        public static string s_LocalFolder = "";
        public static List<string> s_Logs = new List<string>();
        public static List<string> s_LogsES = new List<string>();
        public static List<string> s_TableIDs = new List<string>();
        public static List<string> s_TableIDsES = new List<string>();
        public static bool s_CheckLog = false;
        /// <summary>
        /// Progress is passed as an id, a file name and two doubles. Dividing BytesRead by
        /// TotalBytes gives a fraction with no integer truncation: 512 of 2048 gives 0.25.
        /// </summary>
        public delegate void UpdateProgessCallback(int id, string file, double BytesRead, double TotalBytes);
        /// <summary>
        /// Encodes the UTF-8 bytes of the text, so non-ASCII characters survive a round trip
        /// through Base64Decode. For example, "hi" becomes "aGk=".
        /// </summary>
        public static string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }
        /// <summary>
        /// Convert.FromBase64String throws FormatException when the input is not valid Base64. The
        /// decoded bytes are read as UTF-8, the same encoding Base64Encode uses.
        /// </summary>
        public static string Base64Decode(string base64EncodedData)
        {
            var base64EncodedBytes = System.Convert.FromBase64String(base64EncodedData);
            return System.Text.Encoding.UTF8.GetString(base64EncodedBytes);
        }
        public Color MOverClr;
        void Completed(object sender, AsyncCompletedEventArgs e)
        {
        }

        private bool copy = false;
        private bool delete = false;
        private bool subfolder = false;
        private ToolTip ttAutoDownload;
        private ToolTip ttTracking;
        private static int PercentProgress;
        private ObservableCollection<IAutoImportFolder> autoImportFolders;

        /// <summary>
        /// Searches depth-first: subfolders are searched before the current folder's files are
        /// added. For a root holding a.txt and a subfolder s holding b.txt, the list gets s\b.txt
        /// first, then a.txt. Paths are appended to the caller's list, which is not cleared first.
        /// </summary>
        private void SearchDirectory(DirectoryInfo dir_info, List<string> file_list)
        {
            // The empty catch skips a folder whose subfolders cannot be listed, for example on
            // access denied, and the search carries on.
            try
            {
                foreach (System.IO.DirectoryInfo dir in dir_info.GetDirectories())
                {
                    SearchDirectory(dir, file_list);
                }
            }
            catch { }

            // Kept in its own try, so a failure listing subdirectories above still lets this
            // folder's files be collected.
            try
            {
                foreach (var file in dir_info.GetFiles())
                {
                    file_list.Add(file.FullName);
                }
            }
            catch { }
        }
        /// <summary>
        /// Per-source unzip switches, all true when the form is created.
        /// </summary>
        private bool unzip_ipn1 = true;
        private bool unzip_ipnReg = true;
        /// <summary>
        /// Read from the appSettings key "pass" of the application configuration when the form is
        /// constructed. ConfigurationManager returns null if that key is absent.
        /// </summary>
        private string pass = System.Configuration.ConfigurationManager.AppSettings["pass"];
        private bool unzip_ipnShw = true;
        private bool unzip_mic = true;
        private bool use_php = true;
        private bool unzip_ipn2 = true;
        private bool unzip_ftp = true;
        private bool unzip_cp = true;
        private bool unzip_cpps = true;
        private bool unzip_capftp = true;
        private bool unzip_shallowftp = true;
        private bool unzip_pty = true;
        private bool unzip_winamax = true;
        private bool unzip_cap = true;
        private bool unzip_noncap = true;
        private bool unzip_capit = true;
        private bool unzip_starsit = true;
        private bool unzip_capfr = true;
        private bool unzip_starsnj = true;
        private bool unzip_gg = true;
        private bool unzip_starsca = true;
        private bool unzip_ongit = true;
        private bool unzip_eee = true;
        private bool unzip_wpn = true;
        private bool unzip_eeepf = true;
        private bool unzip_sescap = true;
        private bool unzip_starsesfrpt = true;
        private bool unzip_starspa = true;
        private bool unzip_coinpokerps  = true;
        private bool unzip_pppoker = true;
        private bool unzip_coinpoker = true;
        /// <summary>
        /// Per-source destination folders, all starting empty.
        /// </summary>
        private string dest_ipn = "";
        private string dest_ftp = "";
        private string dest_pty = "";
        private string dest_sta = "";
        private string dest_pppoker = "";
        private string dest_staes = "";
        private string dest_staca = "";
        private string dest_stait = "";
        private string dest_stafr = "";
        private string dest_stapa = "";
        private string dest_ong = "";
        private string dest_ongit = "";
        private string dest_ongfr = "";
        private string dest_eee = "";
        private string dest_wpn = "";
        private string dest_coinpokerps = "";
        private string dest_coinpoker = "";
        private string dest_mic = "";
        private string dest_mge = "";
        private string copyDest = "";
        private Log g_Log = new Log("log.txt");
        private IContainer components;
        private NotifyIcon notifyIcon1;
        public SortableBindingList<Download> g_Dls = new SortableBindingList<Download>();
        private FolderBrowserDialog folderBrowserDialog1;
        private TabControl tabControl1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TableLayoutPanel tableLayoutPanel2;
        private WebBrowser webBrowser1;
        private Button pbHome;
        private Button pbPrev;
        private Button pbNext;
        private TabPage tabPage1;
        private BackgroundWorker dlWorker;
        private TabPage tabPage4;
        private TableLayoutPanel tableLayoutPanel12;
        private WebBrowser webBrowser2;
        private Button button1;
        private Button button2;
        private Button button6;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private TabPage tabPage5;
        private TableLayoutPanel tableLayoutPanel17;
        private TextBox tbInput;
        private TextBox tbOutput;
        private Label label1;
        private Label label2;
        private TableLayoutPanel tableLayoutPanel18;
        private GroupBox groupBox13;
        private GroupBox groupBox14;
        private Button btnConvert;
        private ComboBox cmbxExportFormat;
        private CheckBox cbHideHero;
        private CheckBox cbShowResults;
        private CheckBox cbUsePlayerNames;
        private GroupBox groupBox15;
        private TableLayoutPanel tableLayoutPanel19;
        private Label label6;
        private Label label5;
        private Label label4;
        private PictureBox pictureBox3;
        private PictureBox pictureBox4;
        private PictureBox pictureBox6;
        private PictureBox pictureBox5;
        private Label label3;
        private Label label7;
        private PictureBox pictureBox7;
        private Forum OutputFormat = Forum.Default;
        private TableLayoutPanel tableLayoutPanel20;
        private TableLayoutPanel tableLayoutPanel3;
        private Button pbStop;
        private ProgressBar prgDownload;
        private Label lblProgress;
        private SplitContainer splitContainer1;
        private TableLayoutPanel tableLayoutPanel8;
        private FlowLayoutPanel flowLayoutPanel6;
        private Button pbSelect;
        private Button pbUnselect;
        private Button pbRemoveSel;
        private Button pbDownload;
        private Button pbCheck;
        private DataGridView dgvFiles;
        private CheckBox checkBox1;
        private PictureBox pictureBox2;
        private TextBox tbProgress;
        private Button button8;
        private TableLayoutPanel tableLayoutPanel22;
        private TableLayoutPanel tableLayoutPanel21;
        private PictureBox pictureBox1;
        private TabPage tabPage6;
        private TableLayoutPanel tableLayoutPanel4;
        private CheckBox cbTracking;
        private Button pbStopTracking;
        private ProgressBar progressBar1;
        private Label label8;
        private Button pbTracking;
        private PictureBox pictureBox20;
        private TextBox tbTracking;
        private PictureBox pictureBox22;
        private Label label36;
        private TableLayoutPanel tableLayoutPanel6;
        private Label label37;
        private LinkLabel linkLabel1;
        private Label label38;
        private Label label39;
        private BackgroundWorker bwCheck;
        private System.Windows.Forms.Timer tCheck;
        private BackgroundWorker bwLog;
        private TableLayoutPanel tableLayoutPanel1;
        private PictureBox pictureBox15;
        private PictureBox pictureBox14;
        private PictureBox pictureBox11;
        private PictureBox pictureBox23;
        private PictureBox pictureBox18;
        private PictureBox pictureBox16;
        private PictureBox pictureBox17;
        private PictureBox pictureBox12;
        private PictureBox pictureBox10;
        private PictureBox pictureBox8;
        private Label label32;
        private Label label31;
        private Label label30;
        private Label label29;
        private Label label28;
        private Label label27;
        private Label label26;
        private Label label25;
        private Label label24;
        private FlowLayoutPanel flowLayoutPanel19;
        private CheckBox cbStarsCA;
        private Label label21;
        private MaskedTextBox tbStarsCA;
        private Button pbStarsCA;
        private FlowLayoutPanel flowLayoutPanel12;
        private CheckBox cbStarsIT;
        private Label label19;
        private MaskedTextBox tbStarsIT;
        private Button pbStarsIT;
        private FlowLayoutPanel flowLayoutPanel17;
        private CheckBox cbStarsESFRPT;
        private Label label18;
        private MaskedTextBox tbStarsES;
        private Button pbStarsES;
        private CheckBox cbGG;
        private Label label15;
        private MaskedTextBox tbGG;
        private Button pbGG;
        private FlowLayoutPanel flowLayoutPanel21;
        private CheckBox cbEEE;
        private CheckBox cbEEEPF;
        private CheckBox cbUnzipWinamax;
        private Label label14;
        private MaskedTextBox tbEEE;
        private Button pbEEE;
        private FlowLayoutPanel flowLayoutPanel20;
        private CheckBox cbUnzipiPoker1;
        private Label label11;
        private MaskedTextBox tbiPoker;
        private Button button3;
        private Label label10;
        private FlowLayoutPanel flowLayoutPanel23;
        private Label label9;
        private MaskedTextBox tbEmail;
        private Label label13;
        private MaskedTextBox tbMerge;
        private Button pbMerge;
        private GroupBox groupBox1;
        private Label label40;
        private MaskedTextBox tbWPN;
        private Button pbWPN;
        private CheckBox cbUnzipWpn;
        private Label label17;
        private MaskedTextBox tbStars;
        private Button pbStars;
        private FlowLayoutPanel flowLayoutPanel10;
        private CheckBox cbUnzipNonCap;
        private CheckBox cbUnzipCap;
        private FlowLayoutPanel flowLayoutPanel13;
        private Label label20;
        private MaskedTextBox tbStarsNJ;
        private Button pbStarsNJ;
        private FlowLayoutPanel flowLayoutPanel14;
        private CheckBox cbStarsNJ;
        private GroupBox groupBox17;
        private TableLayoutPanel tableLayoutPanel24;
        private CheckBox cbDeleteZip;
        private CheckBox cbSubZip;
        private CheckBox cbCopyZip;
        
        private MaskedTextBox tbArchive;
        private Button pbArchive;
        private CheckBox cbLog;
        private PictureBox pictureBox9;
        private TableLayoutPanel tableLayoutPanel13;
        private TableLayoutPanel tableLayoutPanel11;
        private TableLayoutPanel tableLayoutPanel9;
        private TableLayoutPanel tableLayoutPanel5;
        private TableLayoutPanel tableLayoutPanel7;
        private TableLayoutPanel tableLayoutPanel10;
        private TableLayoutPanel tableLayoutPanel15;
        private TableLayoutPanel tableLayoutPanel14;
        private TableLayoutPanel tableLayoutPanel23;
        private TableLayoutPanel tableLayoutPanel16;
        private TableLayoutPanel tableLayoutPanel25;
        private TableLayoutPanel tableLayoutPanel26;
        private Label label12;
        private Button pbStarsPA;
        private MaskedTextBox tbStarsPA;
        private FlowLayoutPanel flowLayoutPanel1;
        private CheckBox cbStarsPA;
        private PictureBox pictureBox13;
        private Label label16;
        private Button button4;
        private TableLayoutPanel tableLayoutPanel27;
        private Label label22;
        private CheckBox cbCoinPoker;
        private TableLayoutPanel tableLayoutPanel29;
        private Button pbCoinPokerPS;
        private MaskedTextBox tbCoinPokerPS;
        private Label label33;
        private CheckBox cbCoinPokerPS;
        private TableLayoutPanel tableLayoutPanel28;
        private Button pbCoinPoker;
        private MaskedTextBox tbCoinPoker;
        private Label label23;
        private PictureBox pictureBox21;
        private PictureBox pictureBox19;
        private Label label34;
        private Label label41;
        private TableLayoutPanel tableLayoutPanel30;
        private Label label35;
        private Button pbPPPoker;
        private MaskedTextBox tbPPPoker;
        private FlowLayoutPanel flowLayoutPanel2;
        private CheckBox cbPPPoker;
        private PictureBox pictureBox24;
        private Label label42;
    }
}
