/*
 * A Windows Forms window collects run settings, checks them, and starts up to ten
 * OnlineClientThread workers, each on its own thread. The send and receive combo boxes store their
 * indices in static fields, and MatchRecvSendFunctions checks the pair whenever either box
 * changes. Ticking IQUA fields builds a bit mask. Leaving or browsing the MICR, reference and
 * payee file boxes parses those text files into dictionaries keyed by lowercased names. Pressing
 * Run disables the inputs and hands each worker this form; its public Set* methods update status,
 * info, results and enable state from any thread through Invoke. Closing the form clears
 * bOnlineActiveSession and waits one second before the controls are disposed.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SyvaLor;
using SyvaLor.Types;
using System.Collections.Generic;

namespace DLLWrapperTest
{
    /// <summary>
    /// Main form for the DLL test application
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// An enum of the request IDs to show to the results in the right order
        /// </summary>
        public enum eSendFunctionName
        {
            /// <summary>
            /// Each value equals the position of the matching item in comboBoxSendFunc, so
            /// SelectedIndex is compared straight against these constants; reordering either the
            /// combo items or the enum breaks that link.
            /// </summary>
            adv_send_with_micr	= 0,
            aiqa_send_with_micr	= 1,
            PPay_send			= 2
        }; //eSendFunctionName

        /// <summary>
        /// An enum of the request IDs to show to the results in the right order
        /// </summary>
        public enum eRecvFunctionName
        {
            /// <summary>
            /// The same index contract holds for comboBoxRecvFunc: its items 0 to 3 map to these
            /// four values in order.
            /// </summary>
            orbocar_adv_multi_recv			= 0,
            orbocar_aiqa_adv_multi_recv		= 1,
            orbocar_aiqa_multi_recv			= 2,
            PPay_recv						= 3
        }; //eRecvFunctionName

        /// <summary>
        /// Flag which determines if the online thread loop is active or not
        /// </summary>
        public static bool bOnlineActiveSession;

        /// <summary>
        /// Worker slots, sized to ten in InitData; CreateOnlineThread writes slot i, and
        /// textBox2_Leave uses the array length as the upper bound for the thread count.
        /// </summary>
        private OnlineClientThread[] m_OnlineClientThread;

        // These variables are for tcpip use only, communication with RUM
        public static string m_server_name;
        /// <summary>
        /// Kept as text rather than a number; like m_server_name it is public static, so every
        /// Form1 instance and every thread see one shared value with no locking.
        /// </summary>
        public static string m_port;

        // IQUA related variables
        public static long m_IQUAFieldsMask = 0;

        /// <summary>
        /// The selected send function as an index
        /// </summary>
        public static int m_selected_send_function_index;
        /// <summary>
        /// Index of the chosen receive function, copied from comboBoxRecvFunc.SelectedIndex. The
        /// value -1, set in InitData, means none is chosen yet, and MatchRecvSendFunctions treats
        /// that as compatible.
        /// </summary>
        public static int m_selected_recv_function_index;

        // Mobile device (offline) related vairables
        /// <summary>
        /// TRUE is send and recv functions match, FALSE otherwies
        /// </summary>
        public static bool m_match_send_recv = false;

        /// <summary>
        /// Image directory, seeded from textBoxImgDir in InitData and replaced by the folder dialog
        /// or by leaving that box, even when CheckIsValidDir then rejects it.
        /// </summary>
        public static string m_folderName = "";
        /// <summary>
        /// Result file path, copied from textBoxResFile at start-up and again whenever that box
        /// loses focus.
        /// </summary>
        public static string m_OnlineResultFileNAme = "";
        public static string m_ResFileName = "";

        /// <summary>
        /// Paths of the three input lists. Each is set just before its parse method runs, so the
        /// matching dictionary always reflects the last path tried.
        /// </summary>
        public static string m_MicrFileName = "";
        public static string m_xml_folder = "";
        public static string m_PnvFileName = "";
        public static string m_RefFileName = "";

        /// <summary>
        /// Zero until the IRD button sets it; nothing in this form resets it afterwards.
        /// </summary>
        public static int m_iConfigDoctype = 0;
        /// <summary>
        /// Number of worker threads Run starts, kept between 0 and 10 by textBox2_Leave; defaults
        /// to one.
        /// </summary>
        public static int m_NumThreads = 1;

        /// <summary>
        /// Keys are the lowercased names taken from each line. ParseMicrFile clears and refills it,
        /// so a parse that stops early leaves only the entries read before the stop.
        /// </summary>
        public static Dictionary<string, MicrRecord> m_micrs = new Dictionary<string, MicrRecord>();
        /// <summary>
        /// Filled by ParsePnvFile with lowercased keys; the first line for a key wins and later
        /// duplicates are skipped.
        /// </summary>
        public static Dictionary<string, string> m_pnvs = new Dictionary<string, string>();
        /// <summary>
        /// Filled by ParseReferenceFile with the same lowercase-key and first-wins rules as m_pnvs.
        /// </summary>
        public static Dictionary<string, string> m_refs = new Dictionary<string, string>();

        private RichTextBox richTextBox1;
        /// <summary>
        /// Each reader is assigned inside a using statement and disposed when its parse ends, so
        /// none of them can be read again afterwards.
        /// </summary>
        private StreamReader m_micrfile_sr;
        private StreamReader m_Pnvfile_sr;
        private StreamReader m_RefFile_str;
        private FolderBrowserDialog folderBrowserDialog1;
        private FolderBrowserDialog folderBrowserDialog2;
        private OpenFileDialog openFileDialog1;
        private GroupBox ResultsgroupBox1;
        private CheckedListBox checkedListBox3;
        private Button buttonBrowse;
        private TabControl tabControl1;
        private TabPage tabPage4;
        private GroupBox groupBoxBasic;
        /// <summary>
        /// Last function-selection message. The folder handlers put it in front of the folder
        /// message so the status box shows both.
        /// </summary>
        private String m_function_text = "";
        /// <summary>
        /// Last folder message, rebuilt each time a folder is chosen or typed.
        /// </summary>
        private String m_folder_text = "";
        private TextBox textBoxImgDir;
        private TextBox textBoxInfo;
        private ComboBox comboBoxRecvFunc;
        private Label labelRecv;
        private Button buttonRun;
        private ComboBox comboBoxSendFunc;
        public TextBox textBoxPort;
        private Label labelPort;
        private Label labelSend;
        private Label labelHost;
        public TextBox textBoxHost;
        private Button buttonBrowseFolder;
        private TextBox textBoxStatus;
        private Label labelBrowseFolder;
        private TabPage tabPage5;
        private GroupBox groupBoxResults;
        private Button buttonSaveXml;
        private TextBox textBoxSaveXml;
        private Label labelXmlSave;
        private TextBox textBoxResults;
        private TabPage tabPage6;
        private CheckedListBox checkedListBox4;
        private Label labelPNVfile;
        private TextBox textBoxPNVfile;
        private CheckedListBox checkedListBox5;
        private Label labelMICRfile;
        private TextBox textBoxMicrFile;
        private GroupBox groupBoxIQUAoptions;
        private Label labelIQAFields;
        private CheckedListBox checkedListBoxIQUAFields;
        private GroupBox groupBoxStatus;
        private OpenFileDialog openFileDialog2;
        private OpenFileDialog openFileDialog3;
        private Button buttonMicrFile;
        private Button buttonPNVfile;
        private Button buttonIRD;
        private GroupBox groupBoxGeneral;
        private Label labelThreads;
        private TextBox textBoxThreads;
        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem BrowseToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private GroupBox groupBoxCfgXml;
        private RichTextBox richTextBoxCfgXml;
        private GroupBox groupBoxReference;
        private Button buttonRefFile;
        private Label labelRefFile;
        private TextBox textBoxRefFile;
        public CheckBox checkBoxSaveXml;
        private Label labelResFile;
        private TextBox textBoxResFile;
        public TextBox textBox1;
        private Label label1;
        private ToolStripSeparator toolStripSeparator1;
        public CheckBox checkBoxMicrRepair;

        /// <summary>
        /// Constructor
        /// </summary>
        public Form1()
        {
            // InitializeComponent must run first because InitData reads the default texts of
            // textBoxImgDir, textBoxSaveXml and textBoxResFile.
            InitializeComponent();
            InitData();
        } //Form1


        /// <summary>
        /// Dispose resources 
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The flag is cleared before the pause, so any code checking this shared flag sees
            // false during it. The pause runs on the UI thread, so closing always takes at least a
            // second, and a worker calling Invoke meanwhile waits until the pause ends.
            bOnlineActiveSession = false;
            Thread.Sleep(1000); // give time to all online threads to finish the communication
            if (disposing && (components != null))
            {
                // Releases the designer container; base.Dispose then disposes the form and the
                // controls it holds.
                components.Dispose();
            }
            base.Dispose(disposing);
        } //Dispose

        /// <summary>
        /// Initialize all the form components 
        /// </summary>
        private void InitializeComponent()
        {
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.folderBrowserDialog2 = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.checkedListBox3 = new System.Windows.Forms.CheckedListBox();
            this.ResultsgroupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.groupBoxStatus = new System.Windows.Forms.GroupBox();
            this.textBoxStatus = new System.Windows.Forms.TextBox();
            this.groupBoxBasic = new System.Windows.Forms.GroupBox();
            this.textBoxImgDir = new System.Windows.Forms.TextBox();
            this.textBoxInfo = new System.Windows.Forms.TextBox();
            this.comboBoxRecvFunc = new System.Windows.Forms.ComboBox();
            this.labelRecv = new System.Windows.Forms.Label();
            this.comboBoxSendFunc = new System.Windows.Forms.ComboBox();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.labelSend = new System.Windows.Forms.Label();
            this.labelHost = new System.Windows.Forms.Label();
            this.textBoxHost = new System.Windows.Forms.TextBox();
            this.buttonBrowseFolder = new System.Windows.Forms.Button();
            this.labelBrowseFolder = new System.Windows.Forms.Label();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.groupBoxResults = new System.Windows.Forms.GroupBox();
            this.labelResFile = new System.Windows.Forms.Label();
            this.buttonSaveXml = new System.Windows.Forms.Button();
            this.textBoxSaveXml = new System.Windows.Forms.TextBox();
            this.textBoxResFile = new System.Windows.Forms.TextBox();
            this.labelXmlSave = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxResults = new System.Windows.Forms.TextBox();
            this.checkBoxSaveXml = new System.Windows.Forms.CheckBox();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.groupBoxReference = new System.Windows.Forms.GroupBox();
            this.buttonMicrFile = new System.Windows.Forms.Button();
            this.buttonPNVfile = new System.Windows.Forms.Button();
            this.buttonRefFile = new System.Windows.Forms.Button();
            this.labelMICRfile = new System.Windows.Forms.Label();
            this.labelPNVfile = new System.Windows.Forms.Label();
            this.labelRefFile = new System.Windows.Forms.Label();
            this.textBoxMicrFile = new System.Windows.Forms.TextBox();
            this.textBoxRefFile = new System.Windows.Forms.TextBox();
            this.textBoxPNVfile = new System.Windows.Forms.TextBox();
            this.groupBoxCfgXml = new System.Windows.Forms.GroupBox();
            this.richTextBoxCfgXml = new System.Windows.Forms.RichTextBox();
            this.groupBoxGeneral = new System.Windows.Forms.GroupBox();
            this.labelThreads = new System.Windows.Forms.Label();
            this.textBoxThreads = new System.Windows.Forms.TextBox();
            this.groupBoxIQUAoptions = new System.Windows.Forms.GroupBox();
            this.buttonIRD = new System.Windows.Forms.Button();
            this.labelIQAFields = new System.Windows.Forms.Label();
            this.checkedListBoxIQUAFields = new System.Windows.Forms.CheckedListBox();
            this.buttonRun = new System.Windows.Forms.Button();
            this.checkedListBox4 = new System.Windows.Forms.CheckedListBox();
            this.checkedListBox5 = new System.Windows.Forms.CheckedListBox();
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialog3 = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.BrowseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkBoxMicrRepair = new System.Windows.Forms.CheckBox();
            this.tabControl1.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBoxStatus.SuspendLayout();
            this.groupBoxBasic.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.groupBoxResults.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.groupBoxReference.SuspendLayout();
            this.groupBoxCfgXml.SuspendLayout();
            this.groupBoxGeneral.SuspendLayout();
            this.groupBoxIQUAoptions.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.Location = new System.Drawing.Point(0, 0);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(100, 96);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = "";
            // 
            // checkedListBox3
            // 
            this.checkedListBox3.CheckOnClick = true;
            this.checkedListBox3.Enabled = false;
            this.checkedListBox3.FormattingEnabled = true;
            this.checkedListBox3.Items.AddRange(new object[] {
            "IQA_CAR",
            "IQA_LAR",
            "IQA_MICR",
            "IQA_PAYEE",
            "IQA_PAYER",
            "IQA_SIGNTURE",
            "IQA_DOCUMENT",
            "IQA_DATE"});
            this.checkedListBox3.Location = new System.Drawing.Point(39, 92);
            this.checkedListBox3.Name = "checkedListBox3";
            this.checkedListBox3.Size = new System.Drawing.Size(120, 49);
            this.checkedListBox3.TabIndex = 22;
            // 
            // ResultsgroupBox1
            // 
            this.ResultsgroupBox1.Location = new System.Drawing.Point(20, 63);
            this.ResultsgroupBox1.Name = "ResultsgroupBox1";
            this.ResultsgroupBox1.Size = new System.Drawing.Size(637, 253);
            this.ResultsgroupBox1.TabIndex = 19;
            this.ResultsgroupBox1.TabStop = false;
            this.ResultsgroupBox1.Text = "Results";
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(163, 224);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(136, 23);
            this.buttonBrowse.TabIndex = 12;
            this.buttonBrowse.Text = "Browse";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Location = new System.Drawing.Point(12, 27);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(657, 402);
            this.tabControl1.TabIndex = 24;
            this.tabControl1.Tag = "";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.groupBoxStatus);
            this.tabPage4.Controls.Add(this.groupBoxBasic);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(649, 376);
            this.tabPage4.TabIndex = 0;
            this.tabPage4.Text = "Configuration";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // groupBoxStatus
            // 
            this.groupBoxStatus.Controls.Add(this.textBoxStatus);
            this.groupBoxStatus.Location = new System.Drawing.Point(13, 270);
            this.groupBoxStatus.Name = "groupBoxStatus";
            this.groupBoxStatus.Size = new System.Drawing.Size(561, 100);
            this.groupBoxStatus.TabIndex = 19;
            this.groupBoxStatus.TabStop = false;
            this.groupBoxStatus.Text = "Status";
            // 
            // textBoxStatus
            // 
            this.textBoxStatus.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.textBoxStatus.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.textBoxStatus.Location = new System.Drawing.Point(9, 23);
            this.textBoxStatus.Multiline = true;
            this.textBoxStatus.Name = "textBoxStatus";
            this.textBoxStatus.Size = new System.Drawing.Size(535, 60);
            this.textBoxStatus.TabIndex = 5;
            this.textBoxStatus.Text = "Idle";
            this.textBoxStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxBasic
            // 
            this.groupBoxBasic.Controls.Add(this.textBoxImgDir);
            this.groupBoxBasic.Controls.Add(this.textBoxInfo);
            this.groupBoxBasic.Controls.Add(this.comboBoxRecvFunc);
            this.groupBoxBasic.Controls.Add(this.labelRecv);
            this.groupBoxBasic.Controls.Add(this.comboBoxSendFunc);
            this.groupBoxBasic.Controls.Add(this.textBoxPort);
            this.groupBoxBasic.Controls.Add(this.labelPort);
            this.groupBoxBasic.Controls.Add(this.labelSend);
            this.groupBoxBasic.Controls.Add(this.labelHost);
            this.groupBoxBasic.Controls.Add(this.textBoxHost);
            this.groupBoxBasic.Controls.Add(this.buttonBrowseFolder);
            this.groupBoxBasic.Controls.Add(this.labelBrowseFolder);
            this.groupBoxBasic.Location = new System.Drawing.Point(13, 6);
            this.groupBoxBasic.Name = "groupBoxBasic";
            this.groupBoxBasic.Size = new System.Drawing.Size(561, 258);
            this.groupBoxBasic.TabIndex = 18;
            this.groupBoxBasic.TabStop = false;
            this.groupBoxBasic.Text = "Basic operation";
            // 
            // textBoxImgDir
            // 
            this.textBoxImgDir.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.textBoxImgDir.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.textBoxImgDir.Location = new System.Drawing.Point(160, 214);
            this.textBoxImgDir.Name = "textBoxImgDir";
            this.textBoxImgDir.Size = new System.Drawing.Size(306, 22);
            this.textBoxImgDir.TabIndex = 37;
            this.textBoxImgDir.Text = "D:\\qa\\tester";
            this.textBoxImgDir.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxImgDir.Leave += new System.EventHandler(this.textBox12_Leave);
            // 
            // textBoxInfo
            // 
            this.textBoxInfo.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.textBoxInfo.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.textBoxInfo.Location = new System.Drawing.Point(9, 75);
            this.textBoxInfo.Multiline = true;
            this.textBoxInfo.Name = "textBoxInfo";
            this.textBoxInfo.Size = new System.Drawing.Size(535, 40);
            this.textBoxInfo.TabIndex = 27;
            this.textBoxInfo.Text = "Information";
            // 
            // comboBoxRecvFunc
            // 
            this.comboBoxRecvFunc.FormattingEnabled = true;
            this.comboBoxRecvFunc.Items.AddRange(new object[] {
            "orbocar_adv_multi_recv - Reco only",
            "orbocar_aiqa_adv_multi_recv - IQA + optional Reco",
            "orbocar_aiqa_multi_recv - IQA only",
            "PPay_recv - Payee Reco"});
            this.comboBoxRecvFunc.Location = new System.Drawing.Point(160, 176);
            this.comboBoxRecvFunc.Name = "comboBoxRecvFunc";
            this.comboBoxRecvFunc.Size = new System.Drawing.Size(306, 21);
            this.comboBoxRecvFunc.TabIndex = 21;
            this.comboBoxRecvFunc.Text = "Choose one...";
            this.comboBoxRecvFunc.SelectedIndexChanged += new System.EventHandler(this.comboBox4_SelectedIndexChanged);
            // 
            // labelRecv
            // 
            this.labelRecv.AutoSize = true;
            this.labelRecv.Location = new System.Drawing.Point(6, 179);
            this.labelRecv.Name = "labelRecv";
            this.labelRecv.Size = new System.Drawing.Size(123, 13);
            this.labelRecv.TabIndex = 21;
            this.labelRecv.Text = "Receive function to use:";
            // 
            // comboBoxSendFunc
            // 
            this.comboBoxSendFunc.FormattingEnabled = true;
            this.comboBoxSendFunc.Items.AddRange(new object[] {
            "adv_send_with_micr - Configured by registry",
            "aiqa_send_with_micr - IQUA + optional Reco",
            "PPay_send - Payee Reco"});
            this.comboBoxSendFunc.Location = new System.Drawing.Point(160, 140);
            this.comboBoxSendFunc.Name = "comboBoxSendFunc";
            this.comboBoxSendFunc.Size = new System.Drawing.Size(306, 21);
            this.comboBoxSendFunc.TabIndex = 10;
            this.comboBoxSendFunc.Text = "Choose one...";
            this.comboBoxSendFunc.SelectedIndexChanged += new System.EventHandler(this.comboBox5_SelectedIndexChanged);
            // 
            // textBoxPort
            // 
            this.textBoxPort.Location = new System.Drawing.Point(330, 28);
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new System.Drawing.Size(136, 20);
            this.textBoxPort.TabIndex = 4;
            this.textBoxPort.Text = "6000";
            this.textBoxPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(254, 31);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(64, 13);
            this.labelPort.TabIndex = 7;
            this.labelPort.Text = "Port number";
            // 
            // labelSend
            // 
            this.labelSend.AutoSize = true;
            this.labelSend.Location = new System.Drawing.Point(6, 143);
            this.labelSend.Name = "labelSend";
            this.labelSend.Size = new System.Drawing.Size(108, 13);
            this.labelSend.TabIndex = 9;
            this.labelSend.Text = "Send function to use:";
            // 
            // labelHost
            // 
            this.labelHost.AutoSize = true;
            this.labelHost.Location = new System.Drawing.Point(13, 31);
            this.labelHost.Name = "labelHost";
            this.labelHost.Size = new System.Drawing.Size(60, 13);
            this.labelHost.TabIndex = 6;
            this.labelHost.Text = "Host Name";
            // 
            // textBoxHost
            // 
            this.textBoxHost.Location = new System.Drawing.Point(84, 28);
            this.textBoxHost.Name = "textBoxHost";
            this.textBoxHost.Size = new System.Drawing.Size(136, 20);
            this.textBoxHost.TabIndex = 3;
            this.textBoxHost.Text = "localhost";
            this.textBoxHost.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // buttonBrowseFolder
            // 
            this.buttonBrowseFolder.Location = new System.Drawing.Point(472, 213);
            this.buttonBrowseFolder.Name = "buttonBrowseFolder";
            this.buttonBrowseFolder.Size = new System.Drawing.Size(72, 23);
            this.buttonBrowseFolder.TabIndex = 12;
            this.buttonBrowseFolder.Text = "Browse";
            this.buttonBrowseFolder.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // labelBrowseFolder
            // 
            this.labelBrowseFolder.AutoSize = true;
            this.labelBrowseFolder.Location = new System.Drawing.Point(6, 215);
            this.labelBrowseFolder.Name = "labelBrowseFolder";
            this.labelBrowseFolder.Size = new System.Drawing.Size(82, 13);
            this.labelBrowseFolder.TabIndex = 11;
            this.labelBrowseFolder.Text = "Image directory:";
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.groupBoxResults);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(649, 376);
            this.tabPage5.TabIndex = 1;
            this.tabPage5.Text = "Results";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // groupBoxResults
            // 
            this.groupBoxResults.Controls.Add(this.checkBoxMicrRepair);
            this.groupBoxResults.Controls.Add(this.labelResFile);
            this.groupBoxResults.Controls.Add(this.buttonSaveXml);
            this.groupBoxResults.Controls.Add(this.textBoxSaveXml);
            this.groupBoxResults.Controls.Add(this.textBoxResFile);
            this.groupBoxResults.Controls.Add(this.labelXmlSave);
            this.groupBoxResults.Controls.Add(this.textBox1);
            this.groupBoxResults.Controls.Add(this.label1);
            this.groupBoxResults.Controls.Add(this.textBoxResults);
            this.groupBoxResults.Controls.Add(this.checkBoxSaveXml);
            this.groupBoxResults.Location = new System.Drawing.Point(22, 20);
            this.groupBoxResults.Name = "groupBoxResults";
            this.groupBoxResults.Size = new System.Drawing.Size(544, 333);
            this.groupBoxResults.TabIndex = 19;
            this.groupBoxResults.TabStop = false;
            this.groupBoxResults.Text = "Results";
            // 
            // labelResFile
            // 
            this.labelResFile.AutoSize = true;
            this.labelResFile.Location = new System.Drawing.Point(19, 238);
            this.labelResFile.Name = "labelResFile";
            this.labelResFile.Size = new System.Drawing.Size(53, 13);
            this.labelResFile.TabIndex = 37;
            this.labelResFile.Text = "Result file";
            // 
            // buttonSaveXml
            // 
            this.buttonSaveXml.Enabled = false;
            this.buttonSaveXml.Location = new System.Drawing.Point(455, 185);
            this.buttonSaveXml.Name = "buttonSaveXml";
            this.buttonSaveXml.Size = new System.Drawing.Size(68, 23);
            this.buttonSaveXml.TabIndex = 30;
            this.buttonSaveXml.Text = "Browse";
            this.buttonSaveXml.Click += new System.EventHandler(this.button14_Click);
            // 
            // textBoxSaveXml
            // 
            this.textBoxSaveXml.Enabled = false;
            this.textBoxSaveXml.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.textBoxSaveXml.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.textBoxSaveXml.Location = new System.Drawing.Point(153, 186);
            this.textBoxSaveXml.Name = "textBoxSaveXml";
            this.textBoxSaveXml.Size = new System.Drawing.Size(296, 22);
            this.textBoxSaveXml.TabIndex = 31;
            this.textBoxSaveXml.Text = "D:\\Xml";
            this.textBoxSaveXml.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxSaveXml.Leave += new System.EventHandler(this.textBoxSaveXml_Leave);
            // 
            // textBoxResFile
            // 
            this.textBoxResFile.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.textBoxResFile.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.textBoxResFile.Location = new System.Drawing.Point(153, 234);
            this.textBoxResFile.Name = "textBoxResFile";
            this.textBoxResFile.Size = new System.Drawing.Size(370, 22);
            this.textBoxResFile.TabIndex = 38;
            this.textBoxResFile.Text = "D:\\XML\\EltalinResults.txt";
            this.textBoxResFile.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxResFile.Leave += new System.EventHandler(this.textBox19_Leave);
            // 
            // labelXmlSave
            // 
            this.labelXmlSave.AutoSize = true;
            this.labelXmlSave.Location = new System.Drawing.Point(19, 190);
            this.labelXmlSave.Name = "labelXmlSave";
            this.labelXmlSave.Size = new System.Drawing.Size(86, 13);
            this.labelXmlSave.TabIndex = 29;
            this.labelXmlSave.Text = "XML result folder";
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.textBox1.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.textBox1.Location = new System.Drawing.Point(153, 282);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(370, 22);
            this.textBox1.TabIndex = 42;
            this.textBox1.Text = "D:\\XML\\Online_IQUA_Stat.txt";
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 286);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 13);
            this.label1.TabIndex = 41;
            this.label1.Text = "IQUA statistics file";
            // 
            // textBoxResults
            // 
            this.textBoxResults.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.textBoxResults.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.textBoxResults.Location = new System.Drawing.Point(22, 19);
            this.textBoxResults.Multiline = true;
            this.textBoxResults.Name = "textBoxResults";
            this.textBoxResults.Size = new System.Drawing.Size(501, 87);
            this.textBoxResults.TabIndex = 20;
            this.textBoxResults.Text = "Results";
            this.textBoxResults.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // checkBoxSaveXml
            // 
            this.checkBoxSaveXml.AutoSize = true;
            this.checkBoxSaveXml.Location = new System.Drawing.Point(22, 138);
            this.checkBoxSaveXml.Name = "checkBoxSaveXml";
            this.checkBoxSaveXml.Size = new System.Drawing.Size(68, 17);
            this.checkBoxSaveXml.TabIndex = 21;
            this.checkBoxSaveXml.Text = "SaveXml";
            this.checkBoxSaveXml.UseVisualStyleBackColor = true;
            this.checkBoxSaveXml.CheckedChanged += new System.EventHandler(this.checkbox1_CheckedChanged);
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.groupBoxReference);
            this.tabPage6.Controls.Add(this.groupBoxCfgXml);
            this.tabPage6.Controls.Add(this.groupBoxGeneral);
            this.tabPage6.Controls.Add(this.groupBoxIQUAoptions);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(649, 376);
            this.tabPage6.TabIndex = 2;
            this.tabPage6.Text = "Run options";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // groupBoxReference
            // 
            this.groupBoxReference.Controls.Add(this.buttonMicrFile);
            this.groupBoxReference.Controls.Add(this.buttonPNVfile);
            this.groupBoxReference.Controls.Add(this.buttonRefFile);
            this.groupBoxReference.Controls.Add(this.labelMICRfile);
            this.groupBoxReference.Controls.Add(this.labelPNVfile);
            this.groupBoxReference.Controls.Add(this.labelRefFile);
            this.groupBoxReference.Controls.Add(this.textBoxMicrFile);
            this.groupBoxReference.Controls.Add(this.textBoxRefFile);
            this.groupBoxReference.Controls.Add(this.textBoxPNVfile);
            this.groupBoxReference.Enabled = false;
            this.groupBoxReference.Location = new System.Drawing.Point(223, 21);
            this.groupBoxReference.Name = "groupBoxReference";
            this.groupBoxReference.Size = new System.Drawing.Size(404, 212);
            this.groupBoxReference.TabIndex = 34;
            this.groupBoxReference.TabStop = false;
            this.groupBoxReference.Text = "Reference";
            // 
            // buttonMicrFile
            // 
            this.buttonMicrFile.Location = new System.Drawing.Point(303, 96);
            this.buttonMicrFile.Name = "buttonMicrFile";
            this.buttonMicrFile.Size = new System.Drawing.Size(81, 22);
            this.buttonMicrFile.TabIndex = 27;
            this.buttonMicrFile.Text = "Browse";
            this.buttonMicrFile.UseVisualStyleBackColor = true;
            this.buttonMicrFile.Click += new System.EventHandler(this.button5_Click);
            // 
            // buttonPNVfile
            // 
            this.buttonPNVfile.Location = new System.Drawing.Point(303, 139);
            this.buttonPNVfile.Name = "buttonPNVfile";
            this.buttonPNVfile.Size = new System.Drawing.Size(81, 22);
            this.buttonPNVfile.TabIndex = 28;
            this.buttonPNVfile.Text = "Browse";
            this.buttonPNVfile.UseVisualStyleBackColor = true;
            this.buttonPNVfile.Click += new System.EventHandler(this.button15_Click);
            // 
            // buttonRefFile
            // 
            this.buttonRefFile.Location = new System.Drawing.Point(303, 50);
            this.buttonRefFile.Name = "buttonRefFile";
            this.buttonRefFile.Size = new System.Drawing.Size(81, 24);
            this.buttonRefFile.TabIndex = 28;
            this.buttonRefFile.Text = "Browse";
            this.buttonRefFile.UseVisualStyleBackColor = true;
            this.buttonRefFile.Click += new System.EventHandler(this.buttonRefFile_Click);
            // 
            // labelMICRfile
            // 
            this.labelMICRfile.AutoSize = true;
            this.labelMICRfile.Location = new System.Drawing.Point(6, 99);
            this.labelMICRfile.Name = "labelMICRfile";
            this.labelMICRfile.Size = new System.Drawing.Size(50, 13);
            this.labelMICRfile.TabIndex = 24;
            this.labelMICRfile.Text = "MICR file";
            // 
            // labelPNVfile
            // 
            this.labelPNVfile.AutoSize = true;
            this.labelPNVfile.Location = new System.Drawing.Point(6, 142);
            this.labelPNVfile.Name = "labelPNVfile";
            this.labelPNVfile.Size = new System.Drawing.Size(53, 13);
            this.labelPNVfile.TabIndex = 24;
            this.labelPNVfile.Text = "Payee file";
            // 
            // labelRefFile
            // 
            this.labelRefFile.AutoSize = true;
            this.labelRefFile.Location = new System.Drawing.Point(6, 56);
            this.labelRefFile.Name = "labelRefFile";
            this.labelRefFile.Size = new System.Drawing.Size(73, 13);
            this.labelRefFile.TabIndex = 24;
            this.labelRefFile.Text = "Reference file";
            // 
            // textBoxMicrFile
            // 
            this.textBoxMicrFile.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.textBoxMicrFile.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.textBoxMicrFile.Location = new System.Drawing.Point(85, 96);
            this.textBoxMicrFile.Name = "textBoxMicrFile";
            this.textBoxMicrFile.Size = new System.Drawing.Size(209, 22);
            this.textBoxMicrFile.TabIndex = 25;
            this.textBoxMicrFile.Text = "not defined";
            this.textBoxMicrFile.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxMicrFile.Leave += new System.EventHandler(this.textBox11_Leave);
            // 
            // textBoxRefFile
            // 
            this.textBoxRefFile.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.textBoxRefFile.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.textBoxRefFile.Location = new System.Drawing.Point(85, 52);
            this.textBoxRefFile.Name = "textBoxRefFile";
            this.textBoxRefFile.Size = new System.Drawing.Size(209, 22);
            this.textBoxRefFile.TabIndex = 25;
            this.textBoxRefFile.Text = "not defined";
            this.textBoxRefFile.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxRefFile.Leave += new System.EventHandler(this.textBoxRefFile_Leave);
            // 
            // textBoxPNVfile
            // 
            this.textBoxPNVfile.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.textBoxPNVfile.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.textBoxPNVfile.Location = new System.Drawing.Point(85, 139);
            this.textBoxPNVfile.Name = "textBoxPNVfile";
            this.textBoxPNVfile.Size = new System.Drawing.Size(209, 22);
            this.textBoxPNVfile.TabIndex = 25;
            this.textBoxPNVfile.Text = "not defined";
            this.textBoxPNVfile.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxPNVfile.Leave += new System.EventHandler(this.textBox9_Leave);
            // 
            // groupBoxCfgXml
            // 
            this.groupBoxCfgXml.Controls.Add(this.richTextBoxCfgXml);
            this.groupBoxCfgXml.Location = new System.Drawing.Point(223, 242);
            this.groupBoxCfgXml.Name = "groupBoxCfgXml";
            this.groupBoxCfgXml.Size = new System.Drawing.Size(404, 123);
            this.groupBoxCfgXml.TabIndex = 33;
            this.groupBoxCfgXml.TabStop = false;
            this.groupBoxCfgXml.Text = "Configuration XML";
            // 
            // richTextBoxCfgXml
            // 
            this.richTextBoxCfgXml.Location = new System.Drawing.Point(9, 37);
            this.richTextBoxCfgXml.Name = "richTextBoxCfgXml";
            this.richTextBoxCfgXml.Size = new System.Drawing.Size(375, 68);
            this.richTextBoxCfgXml.TabIndex = 0;
            this.richTextBoxCfgXml.Text = "";
            this.richTextBoxCfgXml.TextChanged += new System.EventHandler(this.richTextBoxCfgXml_TextChanged);
            // 
            // groupBoxGeneral
            // 
            this.groupBoxGeneral.Controls.Add(this.labelThreads);
            this.groupBoxGeneral.Controls.Add(this.textBoxThreads);
            this.groupBoxGeneral.Location = new System.Drawing.Point(21, 242);
            this.groupBoxGeneral.Name = "groupBoxGeneral";
            this.groupBoxGeneral.Size = new System.Drawing.Size(189, 124);
            this.groupBoxGeneral.TabIndex = 32;
            this.groupBoxGeneral.TabStop = false;
            this.groupBoxGeneral.Text = "General";
            // 
            // labelThreads
            // 
            this.labelThreads.AutoSize = true;
            this.labelThreads.Location = new System.Drawing.Point(6, 31);
            this.labelThreads.Name = "labelThreads";
            this.labelThreads.Size = new System.Drawing.Size(94, 13);
            this.labelThreads.TabIndex = 26;
            this.labelThreads.Text = "Number of threads";
            // 
            // textBoxThreads
            // 
            this.textBoxThreads.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.textBoxThreads.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.textBoxThreads.Location = new System.Drawing.Point(106, 27);
            this.textBoxThreads.Name = "textBoxThreads";
            this.textBoxThreads.Size = new System.Drawing.Size(60, 22);
            this.textBoxThreads.TabIndex = 25;
            this.textBoxThreads.Text = "1";
            this.textBoxThreads.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxThreads.Leave += new System.EventHandler(this.textBox2_Leave);
            // 
            // groupBoxIQUAoptions
            // 
            this.groupBoxIQUAoptions.Controls.Add(this.buttonIRD);
            this.groupBoxIQUAoptions.Controls.Add(this.labelIQAFields);
            this.groupBoxIQUAoptions.Controls.Add(this.checkedListBoxIQUAFields);
            this.groupBoxIQUAoptions.Enabled = false;
            this.groupBoxIQUAoptions.Location = new System.Drawing.Point(21, 21);
            this.groupBoxIQUAoptions.Name = "groupBoxIQUAoptions";
            this.groupBoxIQUAoptions.Size = new System.Drawing.Size(189, 212);
            this.groupBoxIQUAoptions.TabIndex = 29;
            this.groupBoxIQUAoptions.TabStop = false;
            this.groupBoxIQUAoptions.Text = "IQUA options";
            // 
            // buttonIRD
            // 
            this.buttonIRD.Location = new System.Drawing.Point(9, 178);
            this.buttonIRD.Name = "buttonIRD";
            this.buttonIRD.Size = new System.Drawing.Size(112, 28);
            this.buttonIRD.TabIndex = 28;
            this.buttonIRD.Text = "IRD";
            this.buttonIRD.UseVisualStyleBackColor = true;
            this.buttonIRD.Click += new System.EventHandler(this.button16_Click);
            // 
            // labelIQAFields
            // 
            this.labelIQAFields.AutoSize = true;
            this.labelIQAFields.Location = new System.Drawing.Point(6, 25);
            this.labelIQAFields.Name = "labelIQAFields";
            this.labelIQAFields.Size = new System.Drawing.Size(60, 13);
            this.labelIQAFields.TabIndex = 23;
            this.labelIQAFields.Text = "IQUA fields";
            // 
            // checkedListBoxIQUAFields
            // 
            this.checkedListBoxIQUAFields.CheckOnClick = true;
            this.checkedListBoxIQUAFields.FormattingEnabled = true;
            this.checkedListBoxIQUAFields.Items.AddRange(new object[] {
            "IQA_CAR",
            "IQA_LAR",
            "IQA_MICR",
            "IQA_PAYEE",
            "IQA_PAYER",
            "IQA_SIGNTURE",
            "IQA_DOCUMENT",
            "IQA_DATE",
            "IQA_REAR_ENDORSEMENT"});
            this.checkedListBoxIQUAFields.Location = new System.Drawing.Point(9, 43);
            this.checkedListBoxIQUAFields.Name = "checkedListBoxIQUAFields";
            this.checkedListBoxIQUAFields.Size = new System.Drawing.Size(157, 124);
            this.checkedListBoxIQUAFields.TabIndex = 22;
            this.checkedListBoxIQUAFields.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxIQUAFields_ItemCheck);
            this.checkedListBoxIQUAFields.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxIQUAFields_SelectedIndexChanged);
            // 
            // buttonRun
            // 
            this.buttonRun.Location = new System.Drawing.Point(679, 402);
            this.buttonRun.Name = "buttonRun";
            this.buttonRun.Size = new System.Drawing.Size(75, 23);
            this.buttonRun.TabIndex = 1;
            this.buttonRun.Text = "Run";
            this.buttonRun.UseVisualStyleBackColor = true;
            this.buttonRun.Click += new System.EventHandler(this.buttonRun_Click);
            // 
            // checkedListBox4
            // 
            this.checkedListBox4.CheckOnClick = true;
            this.checkedListBox4.Enabled = false;
            this.checkedListBox4.FormattingEnabled = true;
            this.checkedListBox4.Items.AddRange(new object[] {
            "IQA_CAR",
            "IQA_LAR",
            "IQA_MICR",
            "IQA_PAYEE",
            "IQA_PAYER",
            "IQA_SIGNTURE",
            "IQA_DOCUMENT",
            "IQA_DATE"});
            this.checkedListBox4.Location = new System.Drawing.Point(39, 92);
            this.checkedListBox4.Name = "checkedListBox4";
            this.checkedListBox4.Size = new System.Drawing.Size(120, 49);
            this.checkedListBox4.TabIndex = 22;
            // 
            // checkedListBox5
            // 
            this.checkedListBox5.CheckOnClick = true;
            this.checkedListBox5.Enabled = false;
            this.checkedListBox5.FormattingEnabled = true;
            this.checkedListBox5.Items.AddRange(new object[] {
            "IQA_CAR",
            "IQA_LAR",
            "IQA_MICR",
            "IQA_PAYEE",
            "IQA_PAYER",
            "IQA_SIGNTURE",
            "IQA_DOCUMENT",
            "IQA_DATE"});
            this.checkedListBox5.Location = new System.Drawing.Point(39, 92);
            this.checkedListBox5.Name = "checkedListBox5";
            this.checkedListBox5.Size = new System.Drawing.Size(120, 49);
            this.checkedListBox5.TabIndex = 22;
            // 
            // openFileDialog2
            // 
            this.openFileDialog2.FileName = "openFileDialog2";
            // 
            // openFileDialog3
            // 
            this.openFileDialog3.FileName = "openFileDialog3";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(766, 24);
            this.menuStrip1.TabIndex = 25;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.toolStripSeparator1,
            this.BrowseToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.fileToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(283, 22);
            this.aboutToolStripMenuItem.Text = "About Ixvivik\'s integration";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(280, 6);
            // 
            // BrowseToolStripMenuItem
            // 
            this.BrowseToolStripMenuItem.Name = "BrowseToolStripMenuItem";
            this.BrowseToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.B)));
            this.BrowseToolStripMenuItem.Size = new System.Drawing.Size(283, 22);
            this.BrowseToolStripMenuItem.Text = "&Visit us in www.Ixvivik.example";
            this.BrowseToolStripMenuItem.Click += new System.EventHandler(this.BrowseToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(283, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // checkBoxMicrRepair
            // 
            this.checkBoxMicrRepair.AutoSize = true;
            this.checkBoxMicrRepair.Location = new System.Drawing.Point(153, 138);
            this.checkBoxMicrRepair.Name = "checkBoxMicrRepair";
            this.checkBoxMicrRepair.Size = new System.Drawing.Size(115, 17);
            this.checkBoxMicrRepair.TabIndex = 43;
            this.checkBoxMicrRepair.Text = "MICR reject repair";
            this.checkBoxMicrRepair.UseVisualStyleBackColor = true;
            // 
            // Form1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(766, 445);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buttonRun);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "EltalinCARSampleApp";
            this.tabControl1.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.groupBoxStatus.ResumeLayout(false);
            this.groupBoxStatus.PerformLayout();
            this.groupBoxBasic.ResumeLayout(false);
            this.groupBoxBasic.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.groupBoxResults.ResumeLayout(false);
            this.groupBoxResults.PerformLayout();
            this.tabPage6.ResumeLayout(false);
            this.groupBoxReference.ResumeLayout(false);
            this.groupBoxReference.PerformLayout();
            this.groupBoxCfgXml.ResumeLayout(false);
            this.groupBoxGeneral.ResumeLayout(false);
            this.groupBoxGeneral.PerformLayout();
            this.groupBoxIQUAoptions.ResumeLayout(false);
            this.groupBoxIQUAoptions.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        /// <summary>
        /// Menu item action - exits the application
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closes the application's forms and ends the message loop started in Main.
            Application.Exit();
        } //exitToolStripMenuItem_Click

        /// <summary>
        /// Main static function
        /// </summary>
        [STAThread]
        static void Main()
        {

            // Runs the message loop until this form closes. [STAThread] is needed because WinForms
            // dialogs such as FolderBrowserDialog require a single-threaded apartment.
            Application.Run(new Form1());
        } //Main

        /// <summary>
        /// Writes only a fixed console line. Its single Object parameter matches the
        /// one-state-argument callback shape used by timers and the thread pool.
        /// </summary>
        private static void checkStatus(Object state)
        {
            Console.WriteLine("Checking status");
        }

        //#############################################################################
        // DotNetSampleApp processing functions
        //#############################################################################


        // InitData function
        // ==================
        // Parameters
        // INPUT :  None
        // OUTPUT:  None
        // ACTION:  This function initialize some data members before execution.
        //###########################################################################/

        /// <summary>
        /// This function initialize some data members before execution.
        /// </summary>
        private void InitData()
        {
            // Copies the designer defaults into the static fields, so a Run without touching any
            // box still uses those paths.
            m_folderName = textBoxImgDir.Text;
            m_xml_folder = textBoxSaveXml.Text;
            // Set true at construction, before any Run, and cleared only in Dispose.
            bOnlineActiveSession = true;
            m_IQUAFieldsMask = 0;
            m_OnlineResultFileNAme = textBoxResFile.Text;
            // -1 marks "not chosen" for both indices, and the name helpers turn it into "None".
            m_selected_send_function_index = -1;
            m_selected_recv_function_index = -1;
            m_match_send_recv = false;
            // Fixed capacity of ten workers. textBox2_Leave keeps m_NumThreads within this length,
            // which keeps the index in CreateOnlineThread in range.
            m_OnlineClientThread = new OnlineClientThread[10];
        }

        /// <summary>
        /// CreateOnlineThread can create up to ten online Threads
        /// </summary>
        /// <param name="i"></param>
        private void CreateOnlineThread(int i)
        {
            // The slot number doubles as the id passed to the worker's constructor. A second Run
            // writes the same slots again and replaces the references to the earlier workers.
            m_OnlineClientThread[i] = new OnlineClientThread(i);
            // Gives the worker this form, whose public Set* methods can be called safely from the
            // worker's own thread.
            m_OnlineClientThread[i].SetGuiComponents(this);
            // The Thread object is not kept. It is a foreground thread by default, so the process
            // stays alive until ThreadMainFunction returns, even after the form closes.
            Thread l_OnlineThread = new Thread(m_OnlineClientThread[i].ThreadMainFunction);
            l_OnlineThread.Start();
        }

        /// <summary>
        /// GetSendFunctionNameByIndex returns the send function name according to
        /// the selected function index
        /// </summary>
        /// <returns></returns>
        private string GetSendFunctionNameByIndex()
        {
            // Reads the static send index rather than a parameter. A value of -1, or any value
            // outside 0 to 2, falls to the default and yields "None", which then appears in the
            // status text.
            switch (m_selected_send_function_index)
            {
                case (int)eSendFunctionName.adv_send_with_micr:
                    {
                        Console.WriteLine("Case adv_send_with_micr");
                        return "adv_send_with_micr";
                    }//case adv_send_with_micr
                case (int)eSendFunctionName.aiqa_send_with_micr:
                    {
                        Console.WriteLine("Case aiqa_send_with_micr");
                        return "aiqa_send_with_micr";
                    } //case aiqa_send_with_micr
                case (int)eSendFunctionName.PPay_send:
                    {
                        Console.WriteLine("Case PPay_send");
                        return "PPay_send";
                    } //case PPay_send
                default:
                    {
                        Console.WriteLine("Default case");
                        return "None";
                    } //default
            } //switch
        } //GetSendFunctionNameByIndex

        /// <summary>
        /// GetRecvFunctionNameByIndex returns the recv function name according to
        /// the selected function index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private string GetRecvFunctionNameByIndex(int index)
        {
            // The index comes in as an argument, although every caller in this form passes
            // m_selected_recv_function_index; -1 returns "None".
            int function_index = index;
            switch (function_index)
            {
                case (int)eRecvFunctionName.orbocar_adv_multi_recv:
                    {
                        Console.WriteLine("Case adv_send_with_micr");
                        return "orbocar_adv_multi_recv";
                    }//case adv_send_with_micr
                case (int)eRecvFunctionName.orbocar_aiqa_adv_multi_recv:
                    {
                        Console.WriteLine("Case aiqa_send_with_micr");
                        return "orbocar_aiqa_adv_multi_recv";
                    } //case aiqa_send_with_micr
                case (int)eRecvFunctionName.orbocar_aiqa_multi_recv:
                    {
                        Console.WriteLine("Case orbocar_aiqa_multi_recv");
                        return "orbocar_aiqa_multi_recv";
                    } //case orbocar_aiqa_multi_recv
                case (int)eRecvFunctionName.PPay_recv:
                    {
                        Console.WriteLine("Case PPay_recv");
                        return "PPay_recv";
                    } //case PPay_recv
                default:
                    {
                        Console.WriteLine("Default case");
                        return "None";
                    } //default
            } //switch
        } //GetRecvFunctionNameByIndex

        /// <summary>
        /// GetRecvFuncByEnum returns the recv function ID which will be used later
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static MultiResultFunctions GetRecvFuncByEnum(int index)
        {
            // Turns the receive index into the library's MultiResultFunctions value; being public
            // static, it can be called without a form instance.
            int function_index = index;
            switch (function_index)
            {
                case (int)eRecvFunctionName.orbocar_adv_multi_recv:
                    {
                        return MultiResultFunctions.AdvMultiRecv;
                    }//case orbocar_adv_multi_recv
                case (int)eRecvFunctionName.orbocar_aiqa_adv_multi_recv:
                    {
                        return MultiResultFunctions.AiqaAdv;
                    } //case orbocar_aiqa_adv_multi_recv
                case (int)eRecvFunctionName.orbocar_aiqa_multi_recv:
                    {
                        return MultiResultFunctions.AiqaRecv;
                    } //case orbocar_aiqa_multi_recv
                case (int)eRecvFunctionName.PPay_recv:
                    {
                        return MultiResultFunctions.PPayRecv;
                    } //case PPay_recv
                default:
                    {
                        // Any index outside 0 to 3, including the -1 "none chosen" value, throws
                        // EltalinCarException with code 1 instead of returning a default, unlike
                        // the two name helpers.
                        throw new EltalinCarException(string.Format("Orbocar::GetRecvFuncByEnum, Undecalred recv function, m_selected_function_index = {0}", m_selected_recv_function_index), 1);
                    } //default
            } //switch
        } //GetRecvFuncByEnum

        /// <summary>
        /// This function is used to dynamically allocate the form elements
        /// </summary>
        delegate void EnableComponentsCallback();
        public void SetComponents()
        {
            // textBoxImgDir stands in for all the controls this method touches, since they were
            // all created on the same thread.
            if (textBoxImgDir.InvokeRequired)
            {
                // The method passes itself to Invoke, which blocks until the UI thread has run it
                // and taken the else branch.
                EnableComponentsCallback d = new EnableComponentsCallback(SetComponents);
                this.Invoke(d);
            } //if
            else
            {
                EnableComponents();
            } //else
        } //SetComponents

        /// <summary>
        /// A delegate with no arguments, so ResetComponents can pass itself to Invoke.
        /// </summary>
        delegate void DisableComponentsCallback();
        /// <summary>
        /// Counterpart of SetComponents that runs DisableComponents on the UI thread.
        /// buttonRun_Click calls it from the UI thread, so there it takes the direct branch.
        /// </summary>
        public void ResetComponents()
        {
            if (textBoxImgDir.InvokeRequired)
            {
                DisableComponentsCallback d = new DisableComponentsCallback(ResetComponents);
                this.Invoke(d);
            } //if
            else
            {
                DisableComponents();
            } //else
        } //ResetComponents



        /// <summary>
        /// This function is used to dynamically set the form elements from a thread
        /// </summary>
        /// <param name="text"></param>

        private delegate void SetTextCallback(string text);

        /// <summary>
        /// Replaces the status text rather than appending to it, so callers such as the folder
        /// handlers build the whole message themselves.
        /// </summary>
        public void SetTextBox(string text)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (textBoxStatus.InvokeRequired)
            {	
                SetTextCallback d = new SetTextCallback(SetTextBox);
                // Invoke waits for the UI thread, so a worker calling this while the UI thread
                // sleeps in buttonRun_Click or Dispose stalls until that sleep ends.
                this.Invoke(d, new object[] { text });
            } //if
            else
            {
                textBoxStatus.Text = text;
            } //else
        } //SetTextBox


        /// <summary>
        /// This function is used to dynamically set the form elements from a thread
        /// </summary>
        /// <param name="text"></param>
        public void SetTextBoxInfo(string text)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (textBoxInfo.InvokeRequired)
            {	
                // Same marshal-then-assign pattern as SetTextBox, aimed at the info box.
                SetTextCallback d = new SetTextCallback(SetTextBoxInfo);
                this.Invoke(d, new object[] { text });
            } //if
            else
            {
                textBoxInfo.Text = text;
            } //else
        } //SetTextBoxInfo

        /// <summary>
        /// This function is used to dynamically set the form elements from a thread
        /// </summary>
        /// <param name="text"></param>
        public void SetResultsText(string text)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (textBoxResults.InvokeRequired)
            {	
                // Same pattern again, for the box on the Results tab.
                SetTextCallback d = new SetTextCallback(SetResultsText);
                this.Invoke(d, new object[] { text });
            } //if
            else
            {
                textBoxResults.Text = text;
            } //else
        } //SetResultsText

        /// <summary>
        /// This function is used to dynamically disable the form elements
        /// </summary>
        public void DisableComponents()
        {
            // Locks the connection, path and function inputs and Run itself, so a second click
            // cannot start more threads while this state holds. The Run options tab, with its
            // thread count, file and IQUA controls, stays enabled.
            textBoxHost.Enabled = false;
            textBoxPort.Enabled = false;
            textBoxImgDir.Enabled = false;
            textBoxResFile.Enabled = false;
            textBoxSaveXml.Enabled = false;
            buttonBrowseFolder.Enabled = false;
            buttonSaveXml.Enabled = false;
            buttonRun.Enabled = false;
            comboBoxRecvFunc.Enabled = false;
            comboBoxSendFunc.Enabled = false;
        } //DisableComponents

        /// <summary>
        /// This function is used to dynamically set the form elements
        /// </summary>
        private void EnableComponents()
        {
            // Re-enables the same ten controls DisableComponents turned off. buttonSaveXml and
            // textBoxSaveXml become enabled here even when checkBoxSaveXml is unchecked.
            textBoxHost.Enabled = true;
            textBoxPort.Enabled = true;
            textBoxImgDir.Enabled = true;
            textBoxResFile.Enabled = true;
            textBoxSaveXml.Enabled = true;
            buttonBrowseFolder.Enabled = true;
            buttonSaveXml.Enabled = true;
            buttonRun.Enabled = true;
            comboBoxRecvFunc.Enabled = true;
            comboBoxSendFunc.Enabled = true;
        } //EnableComponents

        /// <summary>
        /// This function checks that the selected recv/send functions are actually match
        /// </summary>
        /// <returns></returns>
        bool MatchRecvSendFunctions()
        {
            // Return true if one of the functions not chosen yet
            if ((m_selected_send_function_index == -1) ||
                (m_selected_recv_function_index == -1))
            {
                // Lets the first combo choice through, so the user can pick either function first.
                return true;
            }

            // Can't have PPay_send and not PPay_recv
            if ((m_selected_send_function_index == (int)eSendFunctionName.PPay_send) &&
                (m_selected_recv_function_index != (int)eRecvFunctionName.PPay_recv))
            {
                // PPay_send pairs only with PPay_recv; every other receive index is rejected.
                return false;
            }

            // Can't have aiqa_send_with_micr and not iqa+reco
            if ((m_selected_send_function_index == (int)eSendFunctionName.aiqa_send_with_micr) &&
                (m_selected_recv_function_index == (int)eRecvFunctionName.orbocar_adv_multi_recv))
            {
                // With aiqa_send_with_micr, this check rejects only the reco-only receive
                // function; PPay_recv is rejected by the next check.
                return false;
            }

            // Can't have aiqa_send_with_micr and PPay_recv
            if ((m_selected_send_function_index == (int)eSendFunctionName.aiqa_send_with_micr) &&
                (m_selected_recv_function_index == (int)eRecvFunctionName.PPay_recv))
            {
                return false;
            }

            // Can't have adv_send_with_micr and not reco only
            if ((m_selected_send_function_index == (int)eSendFunctionName.adv_send_with_micr) &&
                (m_selected_recv_function_index == (int)eRecvFunctionName.PPay_recv))
            {
                // adv_send_with_micr is rejected only with PPay_recv; both orbocar aiqa receive
                // functions still pass.
                return false;
            }

            // This pair is allowed, but it shows a modal warning every time a combo change
            // re-checks it, for example send index 0 with receive index 2.
            if ((m_selected_send_function_index == (int)eSendFunctionName.adv_send_with_micr) &&
               (m_selected_recv_function_index == (int)eRecvFunctionName.orbocar_aiqa_multi_recv )) 
            {
                MessageBox.Show("Make sure that you are running with IQA_mode=1 in the registry!!!!");
            }

            // Resulting table: send 0 accepts receive 0, 1 or 2; send 1 accepts 1 or 2; send 2
            // accepts only 3.
            return true;
        } //MatchRecvSendFunctions

        /// <summary>
        /// This function gets the file name and read it content
        /// </summary>
        /// <param name="currentFile"></param>
        /// <returns></returns>
        public static byte[] GetFileData(string currentFile)
        {
            // Opens the file read-only. Nothing here catches, so a missing file raises
            // FileNotFoundException to the caller.
            Stream fileStream = new FileStream(currentFile, FileMode.Open, FileAccess.Read);
            // The buffer is sized once, from the length at the moment the file is opened.
            byte[] buf = new byte[fileStream.Length];
            Int32 rest = (Int32)fileStream.Length;
            Int32 index = 0;
            while (rest > 0)
            {
                // Read may return fewer bytes than requested, so the loop moves index forward and
                // shrinks rest until all bytes arrive. For example, a 10-byte file read as 6 and
                // then 4 ends with index 10 and rest 0.
                Int32 count = fileStream.Read(buf, index, rest);
                if (count == 0)
                {
                    // A count of zero means the stream ended before Length bytes were read; the
                    // loop stops and the unread tail of buf stays zero.
                    break;
                }
                index += count;
                rest -= count;
            }
            fileStream.Close();
            return buf;
        } //GetFileData

        //#############################################################################
        // DotNetSampleApp events
        //#############################################################################

        /// <summary>
        /// A click on comboBox3 (send functions) initiates m_selected_send_function_index action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox5_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is 0 to 2 for a chosen item; the enable changes below run only for
            // those values.
            m_selected_send_function_index = comboBoxSendFunc.SelectedIndex;

            // Check if the user selected adv_send_with_micr
            // If yes, configure it with the registry and disable the functions that can't run with this function, in this case,
            // disable iqua options
            if (m_selected_send_function_index == (int)eSendFunctionName.adv_send_with_micr)
            {
                // Every send choice enables the Reference group; only aiqa_send_with_micr also
                // enables the IQUA options group.
                groupBoxIQUAoptions.Enabled = false;
                groupBoxReference.Enabled = true;
            } //if

            // Check if the user selected aiqa_send_with_micr
            // If yes, enable iqua options
            if (m_selected_send_function_index == (int)eSendFunctionName.aiqa_send_with_micr)
            {
                groupBoxIQUAoptions.Enabled = true;
                groupBoxReference.Enabled = true;
            } //if

            // Check if the user selected PPay_send
            // If yes, disable iqua options
            if (m_selected_send_function_index == (int)eSendFunctionName.PPay_send)
            {

                groupBoxIQUAoptions.Enabled = false;
                groupBoxReference.Enabled = true;
            } //if

            // Set the selected function in the status box

            if (!MatchRecvSendFunctions())
            {
                // The message names both functions. The receive side is always set here, because
                // an unset index makes the check pass.
                m_function_text = "\nYou can't run the functions: " + GetSendFunctionNameByIndex() + " and " + GetRecvFunctionNameByIndex(m_selected_recv_function_index) + ".";
                SetTextBox(m_function_text);
                m_match_send_recv = false;
            } //if
            else
            {
                // Both combo handlers overwrite m_match_send_recv, so it reflects only the latest
                // pairing check.
                m_match_send_recv = true;
                m_function_text = "\nYou choose to run the function: " + GetSendFunctionNameByIndex() + ".";
                SetTextBox(m_function_text);
            } //else
        } //comboBox5_SelectedIndexChanged

        /// <summary>
        /// A click on "Browse" button initiates folder browsing 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            // Show the FolderBrowserDialog.
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                // m_folderName changes before validation, so a rejected folder is still the stored
                // path while textBoxImgDir keeps its old text.
                m_folderName = folderBrowserDialog1.SelectedPath;
                m_folder_text = "\nYou choose to run from: " + m_folderName;

                // On failure CheckIsValidDir has already written its error to the status box, so
                // this handler just returns.
                if (!CheckIsValidDir())
                    return;

                // Rebuilds the status from the saved function text plus the folder text, because
                // SetTextBox replaces the whole content.
                SetTextBox(m_function_text + "\n" + m_folder_text);
                textBoxImgDir.Text = m_folderName;
            }
        } //buttonBrowse_Click

        /// <summary>
        /// A click on comboBox3 (recv functions) initiates m_selected_recv_function_index action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Check that the user not selected an invalid option
            m_selected_recv_function_index = comboBoxRecvFunc.SelectedIndex;
            // Same check as the send handler, so changing either combo can produce the mismatch
            // message.
            if (!MatchRecvSendFunctions())
            {
                m_match_send_recv = false;
                m_function_text = "\nYou can't run the functions: " + GetSendFunctionNameByIndex() + " and " + GetRecvFunctionNameByIndex(m_selected_recv_function_index) + ".";
                SetTextBox(m_function_text);
            } //if
            else
            {
                m_match_send_recv = true;
                // On a valid pair only the receive function is named; the send handler's text,
                // which named the send function, is replaced.
                m_function_text = "\nYou choose to recv with the function: " + GetRecvFunctionNameByIndex(m_selected_recv_function_index) + ".";
                SetTextBox(m_function_text);
            } //else
        } //comboBox4_SelectedIndexChanged

        /// <summary>
        /// If the user want to save the result XML files then enable altering
        /// the xml path directory
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkbox1_CheckedChanged(object sender, EventArgs e)
        {
            // Both controls follow the checkbox, so the XML folder can be edited only while saving
            // is on.
            buttonSaveXml.Enabled = checkBoxSaveXml.Checked;
            textBoxSaveXml.Enabled = checkBoxSaveXml.Checked;

            // Unchecking leaves m_xml_folder at its last value.
            if (checkBoxSaveXml.Checked)
                m_xml_folder = textBoxSaveXml.Text;
        } //checkbox1_CheckedChanged

        /// <summary>
        /// Allow the user to browse for result XML files folder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button14_Click(object sender, EventArgs e)
        {
            // Show the FolderBrowserDialog.
            if (folderBrowserDialog2.ShowDialog() == DialogResult.OK)
            {
                // Updates the field and the box together; textBoxSaveXml_Leave does the same for
                // typed paths.
                m_xml_folder = folderBrowserDialog2.SelectedPath;
                textBoxSaveXml.Text = m_xml_folder;
            }
        } //button14_Click

        /// <summary>
        /// Catching the event that the user left the result XML folder text box
        /// to update the result XML folder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxSaveXml_Leave(object sender, EventArgs e)
        {
            // Copies whatever was typed, with no check that the folder exists.
            m_xml_folder = textBoxSaveXml.Text;
        } //textBoxSaveXml_Leave

        /// <summary>
        /// Catching the event that the user left the result file name text box
        /// to update the result file name
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox19_Leave(object sender, EventArgs e)
        {
            // Takes the typed file name as it is, without validation.
            m_OnlineResultFileNAme = textBoxResFile.Text;
        } //textBox19_Leave

        /// <summary>
        /// Catching the event that the user left the micr file name text box
        /// to update the micr file name
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox11_Leave(object sender, EventArgs e)
        {
            // Leaving the box reparses even when the text is unchanged. The default "not defined"
            // fails File.Exists and produces the invalid-path message.
            m_MicrFileName = textBoxMicrFile.Text;

            ParseMicrFile();

        } //textBox11_Leave

        //--------------------------------------------------------------

        private void ParseMicrFile()
        {
            try
            {
                // Cleared first, so entries from an earlier file never mix with the new one, even
                // when the new path is invalid.
                m_micrs.Clear();

                if (File.Exists(m_MicrFileName))
                {
                    String fileText = "";
                    String tmpLine = "";
                    String micr = "";
                    int i = 0;

                    using (m_micrfile_sr = new StreamReader(m_MicrFileName))
                    {
                        // Peek returns -1 at end of file, which ends the loop.
                        while (m_micrfile_sr.Peek() >= 0)
                        {
                            fileText = m_micrfile_sr.ReadLine();

                            // A blank line anywhere stops parsing with an error message, and
                            // entries already added stay in m_micrs.
                            if (fileText == "")
                            {
                                SetTextBox("Invalid micr path");
                                return;
                            } //if

                            // The key runs from character 3 to two characters before "Mcr", and
                            // the MICR value from four characters after "Mcr" to the end. For
                            // "Im=file01 Mcr=12345", i is 10, the key is Substring(3, 6) =
                            // "file01", and micr is Substring(14, 5) = "12345".
                            i = fileText.IndexOf("Mcr");
                            // A line without "Mcr" gives i = -1, so the length here is negative
                            // and Substring throws; the catch below reports it and parsing stops.
                            tmpLine = fileText.Substring(3, i - 4);
                            micr = fileText.Substring(i + 4, fileText.Length - i - 4);
                            // Dictionary.Add throws ArgumentException on a repeated key, which
                            // also ends parsing through the catch; the reference and payee parsers
                            // skip duplicates instead.
                            m_micrs.Add(tmpLine.ToLower(), new MicrRecord(micr));
                        } //while
                    } //using
                } //if
                else
                {
                    SetTextBox("Invalid micr file path.");
                } //else
            } //try
            catch (Exception ex)
            {
                // The full exception text, stack trace included, goes to the status box.
                SetTextBox("Exception in MICR file open:" + ex.ToString());
            } //catch

        } //ParseMICRFile

        /// <summary>
        /// Catching the event that the user left the input directory text box
        /// to update the input directory
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox12_Leave(object sender, EventArgs e)
        {
            // Applies the typed text at once and validates afterwards, so an invalid folder still
            // becomes m_folderName.
            m_folderName = textBoxImgDir.Text;
            m_folder_text = "\nYou choose to run from: " + m_folderName;
            if (CheckIsValidDir())
                SetTextBox(m_function_text + "\n" + m_folder_text);
        } //textBox12_Leave

        /// <summary>
        /// This function checks that the user selected or entered valid directory
        /// </summary>
        /// <returns></returns>
        public bool CheckIsValidDir()
        {
            try
            {
                // Validates m_folderName rather than a parameter, so callers must set the field
                // first.
                DirectoryInfo dirInfo = new DirectoryInfo(m_folderName);
                if (!dirInfo.Exists)
                {
                    SetTextBox("Error: No such directory!!!");
                    return false;
                } //if

                // Only files matching *.tif in the folder itself count; subfolders are not
                // searched, and a folder holding only other file types fails.
                FileInfo[] fileInfos = dirInfo.GetFiles("*.tif");

                if (fileInfos.Length == 0)
                {
                    SetTextBox("Error: No images to run!!!");
                    return false;
                } //if

                return true;
            } //try
            catch (Exception ex)
            {
                // Errors such as invalid path characters or denied access end up here, and only
                // their message text is shown.
                SetTextBox(ex.Message);
                return false;
            } //catch
        } //CheckIsValidDir

        /// <summary>
        /// Catching the event that the user left the reference file text box
        /// to update the reference file directory
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxRefFile_Leave(object sender, EventArgs e)
        {
            // Same leave-then-parse flow as the MICR box.
            m_RefFileName = textBoxRefFile.Text;

            ParseReferenceFile();

        } //textBoxRefFile_Leave

        //--------------------------------------------------------------

        private void ParseReferenceFile()
        {
            try
            {
                // Cleared first for the same reason as in ParseMicrFile.
                m_refs.Clear();

                if (File.Exists(m_RefFileName))
                {
                    String fileText = "";
                    String tmpLine = "";
                    String rf = "";
                    int j = 0;
                    int i = 0;
                    int maxLen = 0;
                    int refLen = 0;

                    using (m_RefFile_str = new StreamReader(m_RefFileName))
                    {
                        while (m_RefFile_str.Peek() >= 0)
                        {
                            fileText = m_RefFile_str.ReadLine();

                            // A blank line stops parsing here as well, and the entries read so far
                            // stay.
                            if (fileText == "")
                            {
                                SetTextBox("Invalid reference path");
                                return;
                            } //if

                            // Same key layout as the MICR file, with "Rf" as the marker. The value
                            // starts three characters after "Rf" and runs to " Dt=" or to the line
                            // end. For "Im=file01 Rf=ABC Dt=x", i is 10, the key is "file01", j is
                            // 16, refLen is 16 - 10 - 3 = 3, and rf is "ABC".
                            i = fileText.IndexOf("Rf");
                            tmpLine = fileText.Substring(3, i - 4).ToLower();
                            // The search for " Dt=" starts at the marker, so a " Dt=" earlier in
                            // the line is ignored.
                            j = fileText.IndexOf(" Dt=", i);
                            maxLen = j != -1 ? j : fileText.Length;
                            refLen = maxLen - i - 3;

                            // A refLen of zero or less, as when "Rf=" is followed at once by "
                            // Dt=" or the line end, adds nothing.
                            if (refLen > 0)
                            {
                                rf = fileText.Substring(i + 3, refLen);
                                // The first value for a key is kept; later lines with the same
                                // lowercased key are ignored.
                                if (!m_refs.ContainsKey(tmpLine))
                                    m_refs.Add(tmpLine, rf);
                            } //if
                        } //while
                    } //using
                } //if
                else
                {
                    SetTextBox("Invalid Reference file path.");
                } //else
            } //try
            catch (Exception ex)
            {
                // Concatenating ex calls its ToString, so the stack trace is shown, as in the MICR
                // parser.
                SetTextBox("Exception in Reference file open:" + ex);
            } //catch

        } //ParseRefFile

        /// <summary>
        /// Catching the event that the user left the PNV file text box
        /// to update the PNV file directory
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox9_Leave(object sender, EventArgs e)
        {
            // Same leave-then-parse flow as the other two file boxes.
            m_PnvFileName = textBoxPNVfile.Text;

            ParsePnvFile();
        } //textBox9_Leave

        //--------------------------------------------------------------

        private void ParsePnvFile()
        {
            try
            {
                m_pnvs.Clear();

                if (File.Exists(m_PnvFileName))
                {
                    String fileText;
                    int pnvPrefixPos;
                    String tmpLine;
                    int dtPos;
                    int maxLen;
                    int pnvLen;
                    String pnv;

                    using (m_Pnvfile_sr = new StreamReader(m_PnvFileName))
                    {
                        while (m_Pnvfile_sr.Peek() >= 0)
                        {
                            fileText = m_Pnvfile_sr.ReadLine();

                            if (fileText == "")
                            {
                                SetTextBox("Invalid pnv path");
                                return;
                            } //if

                            // Uses the same "Rf" marker and layout as the reference file, but with
                            // ordinal comparison, so matching is exact character by character
                            // whatever the culture.
                            pnvPrefixPos = fileText.IndexOf("Rf", System.StringComparison.Ordinal);
                            // As in the other parsers, a line without the marker makes this
                            // Substring throw, and the catch ends parsing.
                            tmpLine = fileText.Substring(3, pnvPrefixPos - 4).ToLower();
                            dtPos = fileText.IndexOf(" Dt=", pnvPrefixPos, System.StringComparison.Ordinal);
                            maxLen = dtPos != -1 ? dtPos : fileText.Length;
                            pnvLen = maxLen - pnvPrefixPos - 3;

                            if (pnvLen > 0)
                            {
                                // Trailing spaces are trimmed, so "ABC  " before " Dt=" becomes
                                // "ABC"; the reference parser keeps such spaces.
                                pnv = fileText.Substring(pnvPrefixPos + 3, pnvLen).TrimEnd(new char[] { ' ' });
                                if (!m_pnvs.ContainsKey(tmpLine))
                                    m_pnvs.Add(tmpLine, pnv);
                            } //if
                        } //while
                    } //using
                } //if
                else
                {
                    SetTextBox("Invalid PNV file path.");
                } //else
            } //try
            catch (Exception ex)
            {
                SetTextBox("Exception in PNV file open:" + ex);
            } //catch
        } //ParsePnvFile

        /// <summary>
        /// Allow the user to browse for micr file 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button5_Click(object sender, EventArgs e)
        {

            // Set the help text description for the FileOpen dialog.
            openFileDialog1.InitialDirectory = "C:\\";
            // The three browse buttons share one dialog, so each sets its own title and start
            // folder before showing it.
            openFileDialog1.Title = "Choose micr file dialog";

            // Show the FileOpen dialog.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Setting the box from code does not raise its Leave event, so the name is copied
                // and the file parsed here explicitly.
                textBoxMicrFile.Text = openFileDialog1.FileName;
                m_MicrFileName = textBoxMicrFile.Text;
                ParseMicrFile();
            }
        }

        /// <summary>
        /// Allow the user to browse for reference file 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRefFile_Click(object sender, EventArgs e)
        {
            openFileDialog1.InitialDirectory = "C:\\";
            openFileDialog1.Title = "Choose Reference file dialog";

            // Show the FileOpen dialog. 
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                textBoxRefFile.Text = openFileDialog1.FileName;
                m_RefFileName = textBoxRefFile.Text;

                ParseReferenceFile();
            }
        } //buttonRefFile_Click

        /// <summary>
        /// Allow the user to browse for PNV file 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button15_Click(object sender, EventArgs e)
        {
            openFileDialog1.InitialDirectory = "C:\\";
            openFileDialog1.Title = "Choose PNV file dialog";

            // Show the FileOpen dialog.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                textBoxPNVfile.Text = openFileDialog1.FileName;
                m_PnvFileName = textBoxPNVfile.Text;

                ParsePnvFile();
            }
        } //button15_Click

        /// <summary>
        /// Handling the IRD button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button16_Click(object sender, EventArgs e)
        {
            // Stores the fixed value 17 in the shared doctype field; the button does nothing else.
            m_iConfigDoctype = 17;
        } //button16_Click

        /// <summary>
        /// Catching the event that the user left the thread count text box
        /// to update the thread count
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox2_Leave(object sender, EventArgs e)
        {
            int numThreads;
            // Accepts 0 to 10. Non-numbers and out-of-range values are ignored without a message:
            // the box keeps showing the rejected text while m_NumThreads stays unchanged. A value
            // of 0 makes Run start no thread.
            if (int.TryParse(textBoxThreads.Text, out numThreads) && numThreads >= 0 && numThreads <= m_OnlineClientThread.Length)
                m_NumThreads = numThreads;
        }

        /// <summary>
        /// Clicking the RUN button activates the test application
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRun_Click(object sender, EventArgs e)
        {
            // Runs on the UI thread, so the controls are disabled directly. This handler does not
            // enable them again; SetComponents is the way back.
            ResetComponents();

            // Each thread starts before the following two-second sleep. With three threads the UI
            // thread is blocked for six seconds, and Invoke calls from workers already started
            // wait during that time.
            for (int i = 0; i < m_NumThreads; i++)
            {
                CreateOnlineThread(i);
                Thread.Sleep(2000);
            } //for
        } //buttonRun_Click

        /// <summary>
        /// Create the about form and present it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new modeless window is built on each click, so several can be open at once.
            Form aboutForm = new Form();

            // Create and initialize a TextBox.
            TextBox textBoxInfo = new TextBox();

            // This local textBoxInfo hides the form field of the same name, so the main window's
            // info box is untouched.
            textBoxInfo.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular,
                             System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            textBoxInfo.ForeColor = System.Drawing.SystemColors.HotTrack;
            textBoxInfo.Location = new System.Drawing.Point(9, 10);
            textBoxInfo.Multiline = true;
            textBoxInfo.Name = "textBoxInfo";
            textBoxInfo.Size = new System.Drawing.Size(281, 240);
            textBoxInfo.Text = "Information";

            // Read the InfoFile amd present it in the textBoxInfo
            try
            {
                // The path is resolved two levels above the current working directory. Any
                // failure, such as a missing file, is swallowed, and the box keeps "Information".
                using (StreamReader sr = new StreamReader("..\\..\\InfoFile.txt"))
                {
                    textBoxInfo.Text = sr.ReadToEnd();
                } //using
            } //try
            catch
            {
            } //catch

            aboutForm.Controls.Add(textBoxInfo);
            aboutForm.Text = "How to use this application ";
            aboutForm.Show();
        } //aboutToolStripMenuItem_Click 

        //--------------------------------------------------------------

        /// <summary>
        /// Create the Browse (web site) form and present it
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BrowseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Make the form of the app
            Form webForm = new Form();

            // Openning a web browser
            WebBrowser webBrowser = new System.Windows.Forms.WebBrowser();
            webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            try
            {
                // The Uri constructor throws UriFormatException for a malformed string, and the
                // form is then dropped without being shown.
                webBrowser.Navigate(new Uri("http://www.ixvivik.example"));
            }
            catch (System.UriFormatException)
            {
                return;
            }

            webForm.Controls.Add(webBrowser);
            webForm.Text = "www.ixvivik.example ";
            webForm.Show();
        } //BrowseToolStripMenuItem_Click

        //--------------------------------------------------------------

        /// <summary>
        /// This function detects configuration XML changes, if exists.
        /// We are aware of the use case that user can coppy/paste different
        /// XMLs to the XML configuration test area and thus we need to
        /// detect the change and register it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void richTextBoxCfgXml_TextChanged(object sender, EventArgs e)
        {
            // Runs on every edit, so the property always mirrors the box; it stays null until the
            // first change.
            ConfigurationXml = richTextBoxCfgXml.Text;
        } //richTextBoxCfgXml_TextChanged

        /// <summary>
        /// Property for configuration XML member.
        /// We may need it also in GUI for further reinitialization.
        /// </summary>
        public String ConfigurationXml { get; private set; }

        /// <summary>
        /// This function gets list box index of IQUA field and returns actual
        /// Iqa field type
        /// 
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private static IqaField GetIqaFieldByListBoxIndex(uint index)
        {
            // The array is rebuilt on each call. Because index is a uint it cannot be negative, so
            // the range test needs no lower bound.
            IqaField[] iqaFieldList = { IqaField.IqFieldCar,  IqaField.IqFieldLar,  IqaField.IqFieldMicr, IqaField.IqFieldPayee, 
                                        IqaField.IqFieldPayer, IqaField.IqFieldSignature, IqaField.IqDocument, IqaField.IqFieldDate, 
                                        IqaField.IqFieldRearEndorsement };
            // Indices 0 to 8 map in the same order as the items in checkedListBoxIQUAFields.
            // Reordering either list breaks the mapping. Any larger index returns IqFieldAll.
            if (index <= 8)
                return iqaFieldList[index];
            
            return IqaField.IqFieldAll;
        } //GetIqaFieldByListBoxIndex

        /// <summary>
        /// This function handles item state changes for IQUA fields.
        /// List of chosen field is golbally registred in m_IQUAFieldsMask
        /// member.
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkedListBoxIQUAFields_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the list's checked state changes, so e.NewValue decides, not
            // the current state. Indeterminate matches neither branch and leaves the mask
            // unchanged.
            if (e.NewValue == CheckState.Checked)
            {
                // ORs the field's value into the shared mask.
                m_IQUAFieldsMask |= (long)GetIqaFieldByListBoxIndex((uint)e.Index);
            }
            else if (e.NewValue == CheckState.Unchecked)
            {
                // Clears every bit of that field's value; if two fields shared a bit, unchecking
                // one would drop it for the other too.
                m_IQUAFieldsMask &= ~(long)GetIqaFieldByListBoxIndex((uint)e.Index);
            } //else
        } //checkedListBoxIQUAFields_ItemCheck

       
        /// <summary>
        /// This function handles check state changes for IQUA fields.
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkedListBoxIQUAFields_SelectedIndexChanged(object sender, EventArgs e)
        {
        } //checkedListBoxIQUAFields_SelectedIndexChanged

    }//class Form1

}//namespace DLLWrapperTest
