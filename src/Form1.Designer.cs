using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Launcher.Properties;

namespace Launcher
{
    public partial class Form1
    {
        private void InitializeComponent()
        {
            this.components = new Container();
            this.notifyIcon1 = new NotifyIcon(this.components);
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.timer1 = new Timer(this.components);
            this.timer2 = new Timer(this.components);
            this.tCheck = new Timer(this.components);
            this.dlWorker = new BackgroundWorker();
            this.bwCheck = new BackgroundWorker();
            this.bwLog = new BackgroundWorker();
            this.tableLayoutPanel21 = new TableLayoutPanel();
            this.pictureBox1 = new PictureBox();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.tabPage3 = new TabPage();
            this.tabPage4 = new TabPage();
            this.tabPage5 = new TabPage();
            this.tabPage6 = new TabPage();
            // Download
            this.flowLayoutPanel6 = new FlowLayoutPanel();
            this.pbCheck = new Button();
            this.pbDownload = new Button();
            this.pbStop = new Button();
            this.pbSelect = new Button();
            this.pbUnselect = new Button();
            this.pbRemoveSel = new Button();
            this.checkBox1 = new CheckBox();
            this.pictureBox2 = new PictureBox();
            this.button8 = new Button();
            this.button4 = new Button();
            this.dgvFiles = new DataGridView();
            this.prgDownload = new ProgressBar();
            this.lblProgress = new Label();
            this.tbProgress = new TextBox();
            // Preferences
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.label34 = new Label();
            this.flowLayoutPanel23 = new FlowLayoutPanel();
            this.label9 = new Label();
            this.tbEmail = new MaskedTextBox();
            this.flowLayoutPanel20 = new FlowLayoutPanel();
            this.label11 = new Label();
            this.tbiPoker = new MaskedTextBox();
            this.button3 = new Button();
            this.cbUnzipiPoker1 = new CheckBox();
            this.flowLayoutPanel10 = new FlowLayoutPanel();
            this.label17 = new Label();
            this.tbStars = new MaskedTextBox();
            this.pbStars = new Button();
            this.cbUnzipNonCap = new CheckBox();
            this.cbUnzipCap = new CheckBox();
            this.flowLayoutPanel19 = new FlowLayoutPanel();
            this.label21 = new Label();
            this.tbStarsCA = new MaskedTextBox();
            this.pbStarsCA = new Button();
            this.cbStarsCA = new CheckBox();
            this.flowLayoutPanel12 = new FlowLayoutPanel();
            this.label19 = new Label();
            this.tbStarsIT = new MaskedTextBox();
            this.pbStarsIT = new Button();
            this.cbStarsIT = new CheckBox();
            this.flowLayoutPanel17 = new FlowLayoutPanel();
            this.label18 = new Label();
            this.tbStarsES = new MaskedTextBox();
            this.pbStarsES = new Button();
            this.cbStarsESFRPT = new CheckBox();
            this.flowLayoutPanel13 = new FlowLayoutPanel();
            this.label20 = new Label();
            this.tbStarsNJ = new MaskedTextBox();
            this.pbStarsNJ = new Button();
            this.cbStarsNJ = new CheckBox();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.label12 = new Label();
            this.tbStarsPA = new MaskedTextBox();
            this.pbStarsPA = new Button();
            this.cbStarsPA = new CheckBox();
            this.flowLayoutPanel14 = new FlowLayoutPanel();
            this.label15 = new Label();
            this.tbGG = new MaskedTextBox();
            this.pbGG = new Button();
            this.cbGG = new CheckBox();
            this.flowLayoutPanel21 = new FlowLayoutPanel();
            this.label14 = new Label();
            this.tbEEE = new MaskedTextBox();
            this.pbEEE = new Button();
            this.cbEEE = new CheckBox();
            this.cbEEEPF = new CheckBox();
            this.tableLayoutPanel5 = new TableLayoutPanel();
            this.label13 = new Label();
            this.tbMerge = new MaskedTextBox();
            this.pbMerge = new Button();
            this.cbUnzipWinamax = new CheckBox();
            this.tableLayoutPanel7 = new TableLayoutPanel();
            this.label40 = new Label();
            this.tbWPN = new MaskedTextBox();
            this.pbWPN = new Button();
            this.cbUnzipWpn = new CheckBox();
            this.tableLayoutPanel28 = new TableLayoutPanel();
            this.label23 = new Label();
            this.tbCoinPoker = new MaskedTextBox();
            this.pbCoinPoker = new Button();
            this.cbCoinPoker = new CheckBox();
            this.tableLayoutPanel29 = new TableLayoutPanel();
            this.label33 = new Label();
            this.tbCoinPokerPS = new MaskedTextBox();
            this.pbCoinPokerPS = new Button();
            this.cbCoinPokerPS = new CheckBox();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this.label35 = new Label();
            this.tbPPPoker = new MaskedTextBox();
            this.pbPPPoker = new Button();
            this.cbPPPoker = new CheckBox();
            this.groupBox17 = new GroupBox();
            this.tableLayoutPanel24 = new TableLayoutPanel();
            this.label16 = new Label();
            this.tbArchive = new MaskedTextBox();
            this.pbArchive = new Button();
            this.cbCopyZip = new CheckBox();
            this.cbDeleteZip = new CheckBox();
            this.cbSubZip = new CheckBox();
            this.cbLog = new CheckBox();
            // Client page and news
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.pbHome = new Button();
            this.pbPrev = new Button();
            this.pbNext = new Button();
            this.webBrowser1 = new WebBrowser();
            this.tableLayoutPanel12 = new TableLayoutPanel();
            this.button1 = new Button();
            this.button2 = new Button();
            this.button6 = new Button();
            this.webBrowser2 = new WebBrowser();
            // Converter
            this.tableLayoutPanel17 = new TableLayoutPanel();
            this.label1 = new Label();
            this.tbInput = new TextBox();
            this.tableLayoutPanel18 = new TableLayoutPanel();
            this.label3 = new Label();
            this.cmbxExportFormat = new ComboBox();
            this.cbUsePlayerNames = new CheckBox();
            this.cbShowResults = new CheckBox();
            this.cbHideHero = new CheckBox();
            this.btnConvert = new Button();
            this.label2 = new Label();
            this.tbOutput = new TextBox();
            // Live tracking
            this.tableLayoutPanel4 = new TableLayoutPanel();
            this.pbTracking = new Button();
            this.pbStopTracking = new Button();
            this.cbTracking = new CheckBox();
            this.linkLabel1 = new LinkLabel();
            this.label36 = new Label();
            this.tbTracking = new TextBox();
            this.SuspendLayout();
            //
            // components
            //
            this.notifyIcon1.Icon = SystemIcons.Application;
            this.notifyIcon1.Text = "Launcher";
            this.notifyIcon1.MouseClick += new MouseEventHandler(this.notifyIcon1_MouseClick);
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            this.tCheck.Enabled = true;
            this.tCheck.Interval = 60000;
            this.tCheck.Tick += new System.EventHandler(this.tCheck_Tick);
            this.dlWorker.WorkerReportsProgress = true;
            this.dlWorker.WorkerSupportsCancellation = true;
            this.dlWorker.DoWork += new DoWorkEventHandler(this.dlWorker_DoWork);
            this.dlWorker.ProgressChanged += new ProgressChangedEventHandler(this.dlWorker_ProgressChanged);
            this.dlWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.dlWorker_RunWorkerCompleted);
            this.bwCheck.DoWork += new DoWorkEventHandler(this.bwCheck_DoWork);
            this.bwLog.DoWork += new DoWorkEventHandler(this.bwLog_DoWork);
            //
            // header
            //
            this.tableLayoutPanel21.Dock = DockStyle.Top;
            this.tableLayoutPanel21.Height = 60;
            this.tableLayoutPanel21.ColumnCount = 1;
            this.tableLayoutPanel21.Controls.Add(this.pictureBox1);
            this.tableLayoutPanel21.Click += new System.EventHandler(this.tableLayoutPanel21_Click);
            this.pictureBox1.Dock = DockStyle.Fill;
            this.pictureBox1.Image = Resources.headerBut;
            this.pictureBox1.Cursor = Cursors.Hand;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            //
            // tabControl1
            //
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabControl1.Deselecting += new TabControlCancelEventHandler(this.tabControl1_Deselecting);
            this.tabPage1.Text = "Download";
            this.tabPage2.Text = "Preferences";
            this.tabPage3.Text = "Client page";
            this.tabPage4.Text = "News";
            this.tabPage5.Text = "Converter";
            this.tabPage6.Text = "Live tracking";
            //
            // tabPage1: Download
            //
            this.flowLayoutPanel6.Dock = DockStyle.Top;
            this.flowLayoutPanel6.AutoSize = true;
            this.flowLayoutPanel6.Controls.AddRange(new Control[] { this.pbCheck, this.pbDownload, this.pbStop, this.pbSelect, this.pbUnselect, this.pbRemoveSel, this.checkBox1, this.pictureBox2, this.button8, this.button4 });
            this.pbCheck.Text = "Check";
            this.pbCheck.Click += new System.EventHandler(this.pbCheck_Click);
            this.pbDownload.Text = "Download";
            this.pbDownload.Enabled = false;
            this.pbDownload.Click += new System.EventHandler(this.pbDownload_Click);
            this.pbStop.Text = "Stop";
            this.pbStop.Enabled = false;
            this.pbStop.Click += new System.EventHandler(this.pbStop_Click);
            this.pbSelect.Text = "Select all";
            this.pbSelect.Click += new System.EventHandler(this.pbSelect_Click);
            this.pbUnselect.Text = "Unselect all";
            this.pbUnselect.Click += new System.EventHandler(this.pbUnselect_Click);
            this.pbRemoveSel.Text = "Remove selected";
            this.pbRemoveSel.Click += new System.EventHandler(this.pbRemoveSel_Click);
            this.checkBox1.Text = "Auto-download";
            this.checkBox1.AutoSize = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            this.pictureBox2.Image = Resources.none;
            this.pictureBox2.Size = new Size(16, 16);
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            this.button8.Text = "Hand-history folders";
            this.button8.Click += new System.EventHandler(this.button8_Click);
            this.button4.Text = "Update";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            this.dgvFiles.Dock = DockStyle.Fill;
            this.dgvFiles.AllowUserToAddRows = false;
            this.dgvFiles.ReadOnly = true;
            this.dgvFiles.CellContentClick += new DataGridViewCellEventHandler(this.dgvFiles_CellContentClick);
            this.prgDownload.Dock = DockStyle.Bottom;
            this.lblProgress.Dock = DockStyle.Bottom;
            this.tbProgress.Dock = DockStyle.Bottom;
            this.tbProgress.Height = 120;
            this.tbProgress.Multiline = true;
            this.tbProgress.ReadOnly = true;
            this.tbProgress.ScrollBars = ScrollBars.Vertical;
            this.tabPage1.Controls.AddRange(new Control[] { this.dgvFiles, this.flowLayoutPanel6, this.prgDownload, this.lblProgress, this.tbProgress });
            //
            // tabPage2: Preferences, one row a site
            //
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.Controls.AddRange(new Control[] { this.label34, this.flowLayoutPanel23, this.flowLayoutPanel20, this.flowLayoutPanel10, this.flowLayoutPanel19, this.flowLayoutPanel12, this.flowLayoutPanel17, this.flowLayoutPanel13, this.flowLayoutPanel1, this.flowLayoutPanel14, this.flowLayoutPanel21, this.tableLayoutPanel5, this.tableLayoutPanel7, this.tableLayoutPanel28, this.tableLayoutPanel29, this.flowLayoutPanel2, this.groupBox17, this.cbLog });
            this.label34.Text = "Each site's hand histories are downloaded into its folder and unzipped as its boxes say.";
            this.label34.AutoSize = true;
            this.label34.Click += new System.EventHandler(this.label34_Click);
            this.flowLayoutPanel23.AutoSize = true;
            this.flowLayoutPanel23.Controls.AddRange(new Control[] { this.label9, this.tbEmail });
            this.label9.Text = "E-mail:";
            this.tbEmail.Width = 300;
            this.tbEmail.TextChanged += new System.EventHandler(this.tbEmail_TextChanged);
            this.flowLayoutPanel20.AutoSize = true;
            this.flowLayoutPanel20.Controls.AddRange(new Control[] { this.label11, this.tbiPoker, this.button3, this.cbUnzipiPoker1 });
            this.label11.Text = "iPoker folder:";
            this.tbiPoker.Width = 300;
            this.tbiPoker.TextChanged += new System.EventHandler(this.tbiPoker_TextChanged);
            this.button3.Text = "Browse...";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            this.cbUnzipiPoker1.Text = "Unzip";
            this.cbUnzipiPoker1.Checked = true;
            this.cbUnzipiPoker1.CheckedChanged += new System.EventHandler(this.cbUnzipiPoker1_CheckedChanged);
            this.flowLayoutPanel10.AutoSize = true;
            this.flowLayoutPanel10.Controls.AddRange(new Control[] { this.label17, this.tbStars, this.pbStars, this.cbUnzipNonCap, this.cbUnzipCap });
            this.label17.Text = "PokerStars folder:";
            this.tbStars.Width = 300;
            this.tbStars.TextChanged += new System.EventHandler(this.tbStars_TextChanged);
            this.pbStars.Text = "Browse...";
            this.pbStars.Click += new System.EventHandler(this.pbStars_Click);
            this.cbUnzipNonCap.Text = "Unzip non-CAP";
            this.cbUnzipNonCap.CheckedChanged += new System.EventHandler(this.cbUnzipNonCap_CheckedChanged);
            this.cbUnzipCap.Text = "Unzip CAP";
            this.cbUnzipCap.CheckedChanged += new System.EventHandler(this.cbUnzipCap_CheckedChanged);
            this.flowLayoutPanel19.AutoSize = true;
            this.flowLayoutPanel19.Controls.AddRange(new Control[] { this.label21, this.tbStarsCA, this.pbStarsCA, this.cbStarsCA });
            this.label21.Text = "PokerStars.CA folder:";
            this.tbStarsCA.Width = 300;
            this.tbStarsCA.TextChanged += new System.EventHandler(this.tbStarsCA_TextChanged);
            this.pbStarsCA.Text = "Browse...";
            this.pbStarsCA.Click += new System.EventHandler(this.pbStarsCA_Click);
            this.cbStarsCA.Text = "Unzip";
            this.cbStarsCA.CheckedChanged += new System.EventHandler(this.cbStarsCA_CheckedChanged);
            this.flowLayoutPanel12.AutoSize = true;
            this.flowLayoutPanel12.Controls.AddRange(new Control[] { this.label19, this.tbStarsIT, this.pbStarsIT, this.cbStarsIT });
            this.label19.Text = "PokerStars.IT folder:";
            this.tbStarsIT.Width = 300;
            this.tbStarsIT.TextChanged += new System.EventHandler(this.tbStarsIT_TextChanged);
            this.pbStarsIT.Text = "Browse...";
            this.pbStarsIT.Click += new System.EventHandler(this.pbStarsIT_Click);
            this.cbStarsIT.Text = "Unzip";
            this.cbStarsIT.CheckedChanged += new System.EventHandler(this.cbStarsIT_CheckedChanged);
            this.flowLayoutPanel17.AutoSize = true;
            this.flowLayoutPanel17.Controls.AddRange(new Control[] { this.label18, this.tbStarsES, this.pbStarsES, this.cbStarsESFRPT });
            this.label18.Text = "PokerStars.ES/FR/PT folder:";
            this.tbStarsES.Width = 300;
            this.tbStarsES.TextChanged += new System.EventHandler(this.tbStarsES_TextChanged);
            this.pbStarsES.Text = "Browse...";
            this.pbStarsES.Click += new System.EventHandler(this.pbStarsES_Click);
            this.cbStarsESFRPT.Text = "Unzip";
            this.cbStarsESFRPT.CheckedChanged += new System.EventHandler(this.cbStarsESFRPT_CheckedChanged);
            this.flowLayoutPanel13.AutoSize = true;
            this.flowLayoutPanel13.Controls.AddRange(new Control[] { this.label20, this.tbStarsNJ, this.pbStarsNJ, this.cbStarsNJ });
            this.label20.Text = "PokerStars.NJ folder:";
            this.tbStarsNJ.Width = 300;
            this.tbStarsNJ.TextChanged += new System.EventHandler(this.tbStarsNJ_TextChanged);
            this.pbStarsNJ.Text = "Browse...";
            this.pbStarsNJ.Click += new System.EventHandler(this.pbStarsNJ_Click);
            this.cbStarsNJ.Text = "Unzip";
            this.cbStarsNJ.CheckedChanged += new System.EventHandler(this.cbStarsNJ_CheckedChanged);
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.AddRange(new Control[] { this.label12, this.tbStarsPA, this.pbStarsPA, this.cbStarsPA });
            this.label12.Text = "PokerStars.PA folder:";
            this.tbStarsPA.Width = 300;
            this.tbStarsPA.TextChanged += new System.EventHandler(this.tbStarsPA_TextChanged);
            this.tbStarsPA.MaskInputRejected += new MaskInputRejectedEventHandler(this.tbStarsPA_MaskInputRejected);
            this.pbStarsPA.Text = "Browse...";
            this.pbStarsPA.Click += new System.EventHandler(this.pbStarsPA_Click);
            this.cbStarsPA.Text = "Unzip";
            this.cbStarsPA.CheckedChanged += new System.EventHandler(this.cbStarsPA_CheckedChanged);
            this.flowLayoutPanel14.AutoSize = true;
            this.flowLayoutPanel14.Controls.AddRange(new Control[] { this.label15, this.tbGG, this.pbGG, this.cbGG });
            this.label15.Text = "GGPoker folder:";
            this.tbGG.Width = 300;
            this.tbGG.TextChanged += new System.EventHandler(this.tbGG_TextChanged);
            this.pbGG.Text = "Browse...";
            this.pbGG.Click += new System.EventHandler(this.pbGG_Click);
            this.cbGG.Text = "Unzip";
            this.cbGG.CheckedChanged += new System.EventHandler(this.cbGG_CheckedChanged);
            this.flowLayoutPanel21.AutoSize = true;
            this.flowLayoutPanel21.Controls.AddRange(new Control[] { this.label14, this.tbEEE, this.pbEEE, this.cbEEE, this.cbEEEPF });
            this.label14.Text = "888poker folder:";
            this.tbEEE.Width = 300;
            this.tbEEE.TextChanged += new System.EventHandler(this.tbEEE_TextChanged);
            this.pbEEE.Text = "Browse...";
            this.pbEEE.Click += new System.EventHandler(this.pbEEE_Click);
            this.cbEEE.Text = "Unzip";
            this.cbEEE.CheckedChanged += new System.EventHandler(this.cbEEE_CheckedChanged);
            this.cbEEEPF.Text = "Unzip Push/Fold";
            this.cbEEEPF.AutoSize = true;
            this.cbEEEPF.CheckedChanged += new System.EventHandler(this.cbEEEPF_CheckedChanged);
            this.tableLayoutPanel5.AutoSize = true;
            this.tableLayoutPanel5.ColumnCount = 4;
            this.tableLayoutPanel5.Controls.AddRange(new Control[] { this.label13, this.tbMerge, this.pbMerge, this.cbUnzipWinamax });
            this.label13.Text = "Winamax folder:";
            this.tbMerge.Width = 300;
            this.tbMerge.TextChanged += new System.EventHandler(this.tbMerge_TextChanged);
            this.pbMerge.Text = "Browse...";
            this.pbMerge.Click += new System.EventHandler(this.pbMerge_Click);
            this.cbUnzipWinamax.Text = "Unzip";
            this.cbUnzipWinamax.CheckedChanged += new System.EventHandler(this.cbUnzipWinamax_CheckedChanged);
            this.tableLayoutPanel7.AutoSize = true;
            this.tableLayoutPanel7.ColumnCount = 4;
            this.tableLayoutPanel7.Controls.AddRange(new Control[] { this.label40, this.tbWPN, this.pbWPN, this.cbUnzipWpn });
            this.label40.Text = "Winning Poker folder:";
            this.tbWPN.Width = 300;
            this.tbWPN.TextChanged += new System.EventHandler(this.tbWPN_TextChanged);
            this.pbWPN.Text = "Browse...";
            this.pbWPN.Click += new System.EventHandler(this.pbWPN_Click);
            this.cbUnzipWpn.Text = "Unzip";
            this.cbUnzipWpn.CheckedChanged += new System.EventHandler(this.cbUnzipWpn_CheckedChanged);
            this.tableLayoutPanel28.AutoSize = true;
            this.tableLayoutPanel28.ColumnCount = 4;
            this.tableLayoutPanel28.Controls.AddRange(new Control[] { this.label23, this.tbCoinPoker, this.pbCoinPoker, this.cbCoinPoker });
            this.label23.Text = "CoinPoker folder:";
            this.tbCoinPoker.Width = 300;
            this.tbCoinPoker.TextChanged += new System.EventHandler(this.tbCoinPoker_TextChanged);
            this.pbCoinPoker.Text = "Browse...";
            this.pbCoinPoker.Click += new System.EventHandler(this.pbCoinPoker_Click);
            this.cbCoinPoker.Text = "Unzip";
            this.cbCoinPoker.CheckedChanged += new System.EventHandler(this.cbCoinPoker_CheckedChanged);
            this.tableLayoutPanel29.AutoSize = true;
            this.tableLayoutPanel29.ColumnCount = 4;
            this.tableLayoutPanel29.Controls.AddRange(new Control[] { this.label33, this.tbCoinPokerPS, this.pbCoinPokerPS, this.cbCoinPokerPS });
            this.label33.Text = "CoinPoker PS folder:";
            this.tbCoinPokerPS.Width = 300;
            this.tbCoinPokerPS.TextChanged += new System.EventHandler(this.tbCoinPokerPS_TextChanged);
            this.pbCoinPokerPS.Text = "Browse...";
            this.pbCoinPokerPS.Click += new System.EventHandler(this.pbCoinPokerPS_Click);
            this.cbCoinPokerPS.Text = "Unzip";
            this.cbCoinPokerPS.CheckedChanged += new System.EventHandler(this.cbCoinPokerPS_CheckedChanged);
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.Controls.AddRange(new Control[] { this.label35, this.tbPPPoker, this.pbPPPoker, this.cbPPPoker });
            this.label35.Text = "PPPoker folder:";
            this.tbPPPoker.Width = 300;
            this.tbPPPoker.TextChanged += new System.EventHandler(this.tbPPPoker_TextChanged);
            this.pbPPPoker.Text = "Browse...";
            this.pbPPPoker.Click += new System.EventHandler(this.pbPPPoker_Click);
            this.cbPPPoker.Text = "Unzip";
            this.cbPPPoker.CheckedChanged += new System.EventHandler(this.cbPPPoker_CheckedChanged);
            this.groupBox17.Text = "Archive";
            this.groupBox17.AutoSize = true;
            this.groupBox17.Controls.Add(this.tableLayoutPanel24);
            this.tableLayoutPanel24.Dock = DockStyle.Fill;
            this.tableLayoutPanel24.AutoSize = true;
            this.tableLayoutPanel24.ColumnCount = 3;
            this.tableLayoutPanel24.Controls.AddRange(new Control[] { this.label16, this.tbArchive, this.pbArchive, this.cbCopyZip, this.cbDeleteZip, this.cbSubZip });
            this.label16.Text = "Archive folder:";
            this.tbArchive.Width = 300;
            this.tbArchive.TextChanged += new System.EventHandler(this.tbArchive_TextChanged);
            this.pbArchive.Text = "Browse...";
            this.pbArchive.Click += new System.EventHandler(this.pbArchive_Click);
            this.cbCopyZip.Text = "Copy the zip to the archive folder";
            this.cbCopyZip.CheckedChanged += new System.EventHandler(this.cbCopyZip_CheckedChanged);
            this.cbDeleteZip.Text = "Delete the zip";
            this.cbDeleteZip.CheckedChanged += new System.EventHandler(this.cbDeleteZip_CheckedChanged);
            this.cbSubZip.Text = "Unzip into sub-folders";
            this.cbSubZip.CheckedChanged += new System.EventHandler(this.cbSubZip_CheckedChanged);
            this.cbLog.Text = "Use plain HTTP instead of the web service";
            this.cbLog.CheckedChanged += new System.EventHandler(this.cbLog_CheckedChanged);
            this.tabPage2.Controls.Add(this.tableLayoutPanel1);
            //
            // tabPage3: Client page
            //
            this.tableLayoutPanel2.Dock = DockStyle.Top;
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.Controls.AddRange(new Control[] { this.pbHome, this.pbPrev, this.pbNext });
            this.pbHome.Text = "Home";
            this.pbHome.Click += new System.EventHandler(this.pbHome_Click);
            this.pbPrev.Text = "Back";
            this.pbPrev.Click += new System.EventHandler(this.pbPrev_Click);
            this.pbNext.Text = "Forward";
            this.pbNext.Click += new System.EventHandler(this.pbNext_Click);
            this.webBrowser1.Dock = DockStyle.Fill;
            this.tabPage3.Controls.AddRange(new Control[] { this.webBrowser1, this.tableLayoutPanel2 });
            //
            // tabPage4: News
            //
            this.tableLayoutPanel12.Dock = DockStyle.Top;
            this.tableLayoutPanel12.AutoSize = true;
            this.tableLayoutPanel12.ColumnCount = 3;
            this.tableLayoutPanel12.Controls.AddRange(new Control[] { this.button1, this.button2, this.button6 });
            this.button1.Text = "Home";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button2.Text = "Back";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            this.button6.Text = "Forward";
            this.button6.Click += new System.EventHandler(this.button6_Click);
            this.webBrowser2.Dock = DockStyle.Fill;
            this.tabPage4.Controls.AddRange(new Control[] { this.webBrowser2, this.tableLayoutPanel12 });
            //
            // tabPage5: Converter
            //
            this.tableLayoutPanel17.Dock = DockStyle.Fill;
            this.tableLayoutPanel17.ColumnCount = 1;
            this.tableLayoutPanel17.RowCount = 5;
            this.tableLayoutPanel17.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayoutPanel17.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel17.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayoutPanel17.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            this.tableLayoutPanel17.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel17.Controls.AddRange(new Control[] { this.label1, this.tbInput, this.tableLayoutPanel18, this.label2, this.tbOutput });
            this.label1.Text = "Hand history:";
            this.tbInput.Dock = DockStyle.Fill;
            this.tbInput.Multiline = true;
            this.tbInput.ScrollBars = ScrollBars.Both;
            this.tableLayoutPanel18.AutoSize = true;
            this.tableLayoutPanel18.ColumnCount = 6;
            this.tableLayoutPanel18.Controls.AddRange(new Control[] { this.label3, this.cmbxExportFormat, this.cbUsePlayerNames, this.cbShowResults, this.cbHideHero, this.btnConvert });
            this.label3.Text = "Forum:";
            this.cmbxExportFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbxExportFormat.Items.AddRange(new object[] { "2+2 Forums", "PocketFives", "CardRunners", "Facebook", "IntelliPoker", "BetThePot", "PartTimePoker", "PokerXFactor" });
            this.cmbxExportFormat.SelectedIndexChanged += new System.EventHandler(this.cmbxExportFormat_SelectedIndexChanged);
            this.cbUsePlayerNames.Text = "Real player names";
            this.cbUsePlayerNames.AutoSize = true;
            this.cbShowResults.Text = "Show results";
            this.cbShowResults.AutoSize = true;
            this.cbHideHero.Text = "Hide hero";
            this.cbHideHero.AutoSize = true;
            this.btnConvert.Text = "Convert";
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            this.label2.Text = "Forum text:";
            this.tbOutput.Dock = DockStyle.Fill;
            this.tbOutput.Multiline = true;
            this.tbOutput.ScrollBars = ScrollBars.Both;
            this.tabPage5.Controls.Add(this.tableLayoutPanel17);
            //
            // tabPage6: Live tracking
            //
            this.tableLayoutPanel4.Dock = DockStyle.Top;
            this.tableLayoutPanel4.AutoSize = true;
            this.tableLayoutPanel4.ColumnCount = 4;
            this.tableLayoutPanel4.Controls.AddRange(new Control[] { this.pbTracking, this.pbStopTracking, this.cbTracking, this.linkLabel1, this.label36 });
            this.pbTracking.Text = "Track now";
            this.pbTracking.Click += new System.EventHandler(this.pbTracking_Click);
            this.pbStopTracking.Text = "Stop";
            this.pbStopTracking.Enabled = false;
            this.pbStopTracking.Click += new System.EventHandler(this.pbStopTracking_Click);
            this.cbTracking.Text = "Auto-tracking";
            this.cbTracking.CheckedChanged += new System.EventHandler(this.cbTracking_CheckedChanged);
            this.linkLabel1.Text = "What is live tracking?";
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            this.label36.Text = "Tracked hand histories:";
            this.label36.AutoSize = true;
            this.tbTracking.Dock = DockStyle.Fill;
            this.tbTracking.Multiline = true;
            this.tbTracking.ReadOnly = true;
            this.tbTracking.ScrollBars = ScrollBars.Vertical;
            this.tabPage6.Controls.AddRange(new Control[] { this.tbTracking, this.tableLayoutPanel4 });
            //
            // Form1
            //
            foreach (Button button in new Button[] { this.pbCheck, this.pbDownload, this.pbStop, this.pbSelect, this.pbUnselect, this.pbRemoveSel, this.button8, this.button4, this.button3, this.pbStars, this.pbStarsCA, this.pbStarsIT, this.pbStarsES, this.pbStarsNJ, this.pbStarsPA, this.pbGG, this.pbEEE, this.pbMerge, this.pbWPN, this.pbCoinPoker, this.pbCoinPokerPS, this.pbPPPoker, this.pbArchive, this.pbHome, this.pbPrev, this.pbNext, this.button1, this.button2, this.button6, this.btnConvert, this.pbTracking, this.pbStopTracking })
            {
                button.AutoSize = true;
                button.FlatAppearance.MouseOverBackColor = MOverClr;
            }
            foreach (Label label in new Label[] { this.label9, this.label11, this.label17, this.label21, this.label19, this.label18, this.label20, this.label12, this.label15, this.label14, this.label13, this.label40, this.label23, this.label33, this.label35, this.label16, this.label1, this.label2, this.label3 })
            {
                label.AutoSize = true;
                label.Anchor = AnchorStyles.Left;
            }
            foreach (CheckBox box in new CheckBox[] { this.cbUnzipiPoker1, this.cbUnzipNonCap, this.cbUnzipCap, this.cbStarsCA, this.cbStarsIT, this.cbStarsESFRPT, this.cbStarsNJ, this.cbStarsPA, this.cbGG, this.cbEEE, this.cbUnzipWinamax, this.cbUnzipWpn, this.cbCoinPoker, this.cbCoinPokerPS, this.cbPPPoker, this.cbCopyZip, this.cbDeleteZip, this.cbSubZip, this.cbLog, this.cbTracking })
            {
                box.AutoSize = true;
            }
            this.ClientSize = new Size(875, 600);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.tableLayoutPanel21);
            this.Text = "Launcher";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosing += new FormClosingEventHandler(this.Form1_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
