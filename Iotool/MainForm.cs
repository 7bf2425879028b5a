/*
 * Shows a live table of I/O signals read through a SimIoPort, lets the user override their values,
 * and adds optional derived columns, filter windows and timed override scripts. A Windows Forms
 * timer drives the refresh. Each tick calls ListData.Basic and then one ListData helper per
 * optional column, and when Basic returns false every open filter view is closed. Ticking a row's
 * box goes through the grid's cell events into ListData, which applies or clears the override.
 * Start Script turns each script row into a ScriptHolder and runs it on its own thread; the
 * threads send their grid changes back through Invoke and count their exits so that the last one
 * restores the button. Preferences are read from an XML file during Load, before the timer starts,
 * and are written back on closing only when the user is an administrator.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.ComponentModel;
using System.Security.Principal;
using System.Drawing;
using System.Threading;
using System.Xml;
using Maximatecc.CaldaRex;
using Iotool.Properties;

namespace Iotool
{
    /// <summary>
    /// Main window. ListData (m_data) holds the signal rows and maps signal handles and port names
    /// to grid rows; the grid events and the timer keep that map and the grid in step.
    /// </summary>
    public class MainForm : Form
    {
        #region Private Constant Fields

        /// 
        /// Max length of value list.
        /// 
        private const int m_maxNumberOfHistoryEntries = 30;

        // TTP 62086: Max length of the I/O list is a number between 1 and 100000 
        private const int m_maxNumberOfIoSignals = 100000;

        #endregion

        #region Designer Fields

        /// <summary>
        /// Owns the components created with it (the context menus and updateTimer), so that Dispose
        /// can release them together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ContextMenuStrip saveSignals;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog scriptOpenFileDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem13;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem15;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem16;
        private System.Windows.Forms.ContextMenuStrip scriptList;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem17;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem18;
        /// <summary>
        /// Drives every refresh. The Update menu sets its interval, and Load starts it only after
        /// InitFromXml has filled the grid for the first time.
        /// </summary>
        private System.Windows.Forms.Timer updateTimer;
        private System.Windows.Forms.ContextMenuStrip inputMode;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem19;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem20;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem21;
        private System.Windows.Forms.Button scriptBtn;
        /// <summary>
        /// Tick list for the optional columns. The indices of its ticked items are saved as the
        /// Checked preference, so reordering the items changes how saved preferences are read back.
        /// </summary>
        private System.Windows.Forms.CheckedListBox checkedListBox1;
        private System.Windows.Forms.Button filterBtn;
        /// <summary>
        /// The designer adds four fixed columns in this order: tick box, override value, port name,
        /// value. The timer treats every column from index 4 on as an optional one and handles it
        /// by its Name.
        /// </summary>
        private CustomDataGridView mainDataGridView;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStripMenuItem clearAllOverridesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disconnectAllSignalToolStripMenuItem;
        private System.Windows.Forms.GroupBox filterGroupBox;
        private System.Windows.Forms.Button filterStringBtn;
        private System.Windows.Forms.TextBox filterStringTextBox;
        private System.Windows.Forms.GroupBox miscGroupBox;
        private System.Windows.Forms.ToolStripMenuItem filterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterBasedOnSelectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem filterBasedOnStringToolStripMenuItem;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.ToolStripMenuItem maxNumberOfIOEntriesToolStripMenuItem;
        /// <summary>
        /// Text field for the signal limit; its value is only adopted when the parent menu's
        /// drop-down closes.
        /// </summary>
        private System.Windows.Forms.ToolStripComboBox maxEntriesComboBox1;

        #endregion

        #region Private Fields

        /// 
        /// Array that holds all scripts currently running.
        /// 
        private ScriptHolder[] m_scriptHold;

        /// 
        /// Object that reads and displays scripts.
        /// 
        private ScriptView m_scriptView;

        /// 
        /// Table that stores data from a certain script.
        /// 
        private DataGridView m_scriptList;

        /// 
        /// Keeps track of the amount of scripts running.
        /// 
        private int m_scriptThreadsNum;

        /// 
        /// Used to detect when script has terminated.
        /// 
        private int m_scriptThreadsExitNum;

        /// 
        /// Stores if script is running or not.
        /// 
        private bool m_scriptRunning;

        /// 
        /// Set while a tick of the override column is handled. Mono's DataGridView commits the
        /// tick again when the current cell moves, raising CellValueChanged again; this ends that.
        /// 
        private bool m_handlingTick;

        /// <summary>
        /// True until the first tick that handles a Min Value column; it is passed to m_data.Min
        /// and then cleared, and set again when the column is removed so that a new column starts
        /// over.
        /// </summary>
        private bool m_firstMin;

        /// <summary>
        /// Same role as m_firstMin, for the Max Value column and m_data.Max.
        /// </summary>
        private bool m_firstMax;

        /// 
        /// Stores if user is admin or not.
        /// 
        private bool isAdmin;

        /// 
        /// Access to CaldaRexIoPort.dll.
        /// 
        private SimIoPort m_simIoPort;

        /// 
        /// Max value of entries in the IO list.
        /// 
        private int m_maxEntries;

        /// 
        /// Temporary max value of entries in the IO list.
        /// 
        private int m_tmpMaxEntries;

        /// 
        /// Updates/holds current signals in form.
        /// 
        private ListData m_data;

        /// 
        /// List of FilterViews that are currently open.
        /// 
        private List<FilterView> m_filterViewList;

        /// 
        /// Path to IoTool.xml
        /// 
        private string m_initFilePath;

        #endregion

        #region Delegates

        /// <summary>
        /// The three delegates are used with Control.Invoke so that script threads run these
        /// handlers on the UI thread, which owns the grid and the button.
        /// </summary>
        private delegate void ScriptDoneEvent(object sender, int e);

        private delegate void ScriptSignalStartEvent(object sender, int rowIndex);

        private delegate void ScriptSignalStopEvent(object sender, int rowIndex);

        #endregion

        #region Private Methods

        /// 
        /// Clean up any resources being used.
        /// 
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when called from Dispose(), not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout and event wiring. Handlers named here must keep their signatures,
        /// and the order of checkedListBox1's items matters because the saved preferences store
        /// indices.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.inputMode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem19 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem20 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem21 = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.maxNumberOfIOEntriesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.maxEntriesComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
            this.clearAllOverridesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectAllSignalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.filterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterBasedOnSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterBasedOnStringToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveSignals = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.scriptOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.scriptList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripMenuItem();
            this.updateTimer = new System.Windows.Forms.Timer(this.components);
            this.scriptBtn = new System.Windows.Forms.Button();
            this.checkedListBox1 = new System.Windows.Forms.CheckedListBox();
            this.filterBtn = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.filterGroupBox = new System.Windows.Forms.GroupBox();
            this.filterStringTextBox = new System.Windows.Forms.TextBox();
            this.filterStringBtn = new System.Windows.Forms.Button();
            this.miscGroupBox = new System.Windows.Forms.GroupBox();
            this.mainDataGridView = new Iotool.CustomDataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.inputMode.SuspendLayout();
            this.mainMenu.SuspendLayout();
            this.saveSignals.SuspendLayout();
            this.scriptList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.filterGroupBox.SuspendLayout();
            this.miscGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // inputMode
            // 
            this.inputMode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem19,
            this.toolStripMenuItem20,
            this.toolStripMenuItem21});
            this.inputMode.Name = "inputMode";
            this.inputMode.Size = new System.Drawing.Size(166, 70);
            // 
            // toolStripMenuItem19
            // 
            this.toolStripMenuItem19.Name = "toolStripMenuItem19";
            this.toolStripMenuItem19.Size = new System.Drawing.Size(165, 22);
            this.toolStripMenuItem19.Text = "Hexa";
            this.toolStripMenuItem19.Click += new System.EventHandler(this.toolStripMenuItem19_Click);
            // 
            // toolStripMenuItem20
            // 
            this.toolStripMenuItem20.Name = "toolStripMenuItem20";
            this.toolStripMenuItem20.Size = new System.Drawing.Size(165, 22);
            this.toolStripMenuItem20.Text = "Binary";
            // 
            // toolStripMenuItem21
            // 
            this.toolStripMenuItem21.Name = "toolStripMenuItem21";
            this.toolStripMenuItem21.Size = new System.Drawing.Size(165, 22);
            this.toolStripMenuItem21.Text = "Decimal (default)";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem4});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(103, 22);
            this.toolStripMenuItem4.Text = "Close";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.maxNumberOfIOEntriesToolStripMenuItem,
            this.toolStripMenuItem5,
            this.clearAllOverridesToolStripMenuItem,
            this.disconnectAllSignalToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // maxNumberOfIOEntriesToolStripMenuItem
            // 
            this.maxNumberOfIOEntriesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.maxEntriesComboBox1});
            this.maxNumberOfIOEntriesToolStripMenuItem.Name = "maxNumberOfIOEntriesToolStripMenuItem";
            this.maxNumberOfIOEntriesToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.maxNumberOfIOEntriesToolStripMenuItem.Text = "Max Number of I/O Signals";
            this.maxNumberOfIOEntriesToolStripMenuItem.DropDownClosed += new System.EventHandler(this.maxNumberOfIOEntriesToolStripMenuItem_DropDownClosed);
            // 
            // maxEntriesComboBox1
            // 
            this.maxEntriesComboBox1.Items.AddRange(new object[] {
            "10000",
            "20000",
            "30000",
            "40000",
            "50000",
            "60000",
            "70000",
            "80000",
            "90000",
            "100000"});
            this.maxEntriesComboBox1.Name = "maxEntriesComboBox1";
            this.maxEntriesComboBox1.Size = new System.Drawing.Size(121, 23);
            this.maxEntriesComboBox1.TextChanged += new System.EventHandler(this.maxEntriesComboBox1_TextChanged);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.toolStripMenuItem8,
            this.toolStripMenuItem9,
            this.toolStripMenuItem10,
            this.toolStripMenuItem11,
            this.toolStripMenuItem12,
            this.toolStripMenuItem13,
            this.toolStripMenuItem14});
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(217, 22);
            this.toolStripMenuItem5.Text = "Update";
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem6.Text = "10  [ms]";
            this.toolStripMenuItem6.Click += new System.EventHandler(this.toolStripMenuItem6_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem7.Text = "20  [ms]";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.toolStripMenuItem7_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem8.Text = "30  [ms]";
            this.toolStripMenuItem8.Click += new System.EventHandler(this.toolStripMenuItem8_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem9.Text = "40  [ms]";
            this.toolStripMenuItem9.Click += new System.EventHandler(this.toolStripMenuItem9_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem10.Text = "50  [ms]";
            this.toolStripMenuItem10.Click += new System.EventHandler(this.toolStripMenuItem10_Click);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem11.Text = "100  [ms]";
            this.toolStripMenuItem11.Click += new System.EventHandler(this.toolStripMenuItem11_Click);
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            this.toolStripMenuItem12.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem12.Text = "200  [ms]";
            this.toolStripMenuItem12.Click += new System.EventHandler(this.toolStripMenuItem12_Click);
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            this.toolStripMenuItem13.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem13.Text = "500  [ms]";
            this.toolStripMenuItem13.Click += new System.EventHandler(this.toolStripMenuItem13_Click);
            // 
            // toolStripMenuItem14
            // 
            this.toolStripMenuItem14.Name = "toolStripMenuItem14";
            this.toolStripMenuItem14.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem14.Text = "1000  [ms]";
            this.toolStripMenuItem14.Click += new System.EventHandler(this.toolStripMenuItem14_Click);
            // 
            // clearAllOverridesToolStripMenuItem
            // 
            this.clearAllOverridesToolStripMenuItem.Name = "clearAllOverridesToolStripMenuItem";
            this.clearAllOverridesToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.clearAllOverridesToolStripMenuItem.Text = "Clear All Overrides";
            this.clearAllOverridesToolStripMenuItem.Click += new System.EventHandler(this.clearAllOverridesToolStripMenuItem_Click);
            // 
            // disconnectAllSignalToolStripMenuItem
            // 
            this.disconnectAllSignalToolStripMenuItem.Name = "disconnectAllSignalToolStripMenuItem";
            this.disconnectAllSignalToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.disconnectAllSignalToolStripMenuItem.Text = "Disconnect All Signals";
            this.disconnectAllSignalToolStripMenuItem.Click += new System.EventHandler(this.disconnectAllSignalToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem15});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "View";
            this.viewToolStripMenuItem.Visible = false;
            // 
            // toolStripMenuItem15
            // 
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            this.toolStripMenuItem15.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItem15.Text = "Graphical View";
            this.toolStripMenuItem15.Click += new System.EventHandler(this.toolStripMenuItem15_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem16});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // toolStripMenuItem16
            // 
            this.toolStripMenuItem16.Name = "toolStripMenuItem16";
            this.toolStripMenuItem16.Size = new System.Drawing.Size(107, 22);
            this.toolStripMenuItem16.Text = "About";
            this.toolStripMenuItem16.Click += new System.EventHandler(this.toolStripMenuItem16_Click);
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.filterToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(468, 24);
            this.mainMenu.TabIndex = 0;
            this.mainMenu.Text = "menuStrip1";
            // 
            // filterToolStripMenuItem
            // 
            this.filterToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filterBasedOnSelectionToolStripMenuItem,
            this.filterBasedOnStringToolStripMenuItem});
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.Size = new System.Drawing.Size(45, 20);
            this.filterToolStripMenuItem.Text = "Filter";
            // 
            // filterBasedOnSelectionToolStripMenuItem
            // 
            this.filterBasedOnSelectionToolStripMenuItem.Name = "filterBasedOnSelectionToolStripMenuItem";
            this.filterBasedOnSelectionToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.filterBasedOnSelectionToolStripMenuItem.Text = "Based on Selection";
            this.filterBasedOnSelectionToolStripMenuItem.Click += new System.EventHandler(this.FilterBtnClick);
            // 
            // filterBasedOnStringToolStripMenuItem
            // 
            this.filterBasedOnStringToolStripMenuItem.Name = "filterBasedOnStringToolStripMenuItem";
            this.filterBasedOnStringToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.filterBasedOnStringToolStripMenuItem.Text = "Based on String";
            this.filterBasedOnStringToolStripMenuItem.Click += new System.EventHandler(this.filterStringBtn_Click);
            // 
            // saveSignals
            // 
            this.saveSignals.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem3});
            this.saveSignals.Name = "saveSignals";
            this.saveSignals.Size = new System.Drawing.Size(151, 26);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(150, 22);
            this.toolStripMenuItem3.Text = "Select save file";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // openFileDialog2
            // 
            this.openFileDialog2.FileName = "openFileDialog2";
            // 
            // scriptList
            // 
            this.scriptList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem17,
            this.toolStripMenuItem18});
            this.scriptList.Name = "scriptList";
            this.scriptList.Size = new System.Drawing.Size(142, 48);
            // 
            // toolStripMenuItem17
            // 
            this.toolStripMenuItem17.Name = "toolStripMenuItem17";
            this.toolStripMenuItem17.Size = new System.Drawing.Size(141, 22);
            this.toolStripMenuItem17.Text = "Load Script";
            this.toolStripMenuItem17.Click += new System.EventHandler(this.toolStripMenuItem17_Click);
            // 
            // toolStripMenuItem18
            // 
            this.toolStripMenuItem18.Name = "toolStripMenuItem18";
            this.toolStripMenuItem18.Size = new System.Drawing.Size(141, 22);
            this.toolStripMenuItem18.Text = "Create Script";
            this.toolStripMenuItem18.Click += new System.EventHandler(this.toolStripMenuItem18_Click);
            // 
            // updateTimer
            // 
            this.updateTimer.Tick += new System.EventHandler(this.updateTimer_Tick);
            // 
            // scriptBtn
            // 
            this.scriptBtn.Location = new System.Drawing.Point(6, 19);
            this.scriptBtn.Name = "scriptBtn";
            this.scriptBtn.Size = new System.Drawing.Size(107, 23);
            this.scriptBtn.TabIndex = 3;
            this.scriptBtn.Text = "Start Script";
            this.scriptBtn.UseVisualStyleBackColor = true;
            this.scriptBtn.Click += new System.EventHandler(this.ScriptBtnClick);
            // 
            // checkedListBox1
            // 
            this.checkedListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkedListBox1.CheckOnClick = true;
            this.checkedListBox1.FormattingEnabled = true;
            this.checkedListBox1.Items.AddRange(new object[] {
            "Binary Value",
            "Hex Value",
            "Max Value",
            "Min Value",
            "History"});
            this.checkedListBox1.Location = new System.Drawing.Point(119, 20);
            this.checkedListBox1.Name = "checkedListBox1";
            this.checkedListBox1.Size = new System.Drawing.Size(328, 49);
            this.checkedListBox1.TabIndex = 4;
            this.checkedListBox1.ThreeDCheckBoxes = true;
            this.checkedListBox1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.CheckedListBox1ItemCheck);
            // 
            // filterBtn
            // 
            this.filterBtn.ForeColor = System.Drawing.Color.Black;
            this.filterBtn.Location = new System.Drawing.Point(6, 19);
            this.filterBtn.Name = "filterBtn";
            this.filterBtn.Size = new System.Drawing.Size(107, 23);
            this.filterBtn.TabIndex = 2;
            this.filterBtn.Text = "Based on Selection";
            this.filterBtn.UseVisualStyleBackColor = true;
            this.filterBtn.Click += new System.EventHandler(this.FilterBtnClick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(6, 53);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(64, 30);
            this.pictureBox1.TabIndex = 20;
            this.pictureBox1.TabStop = false;
            // 
            // filterGroupBox
            // 
            this.filterGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.filterGroupBox.Controls.Add(this.filterStringTextBox);
            this.filterGroupBox.Controls.Add(this.filterStringBtn);
            this.filterGroupBox.Controls.Add(this.filterBtn);
            this.filterGroupBox.Location = new System.Drawing.Point(7, 375);
            this.filterGroupBox.Name = "filterGroupBox";
            this.filterGroupBox.Size = new System.Drawing.Size(454, 48);
            this.filterGroupBox.TabIndex = 21;
            this.filterGroupBox.TabStop = false;
            this.filterGroupBox.Text = "Filter";
            // 
            // filterStringTextBox
            // 
            this.filterStringTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.filterStringTextBox.Location = new System.Drawing.Point(232, 21);
            this.filterStringTextBox.Name = "filterStringTextBox";
            this.filterStringTextBox.Size = new System.Drawing.Size(215, 20);
            this.filterStringTextBox.TabIndex = 4;
            this.filterStringTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filterStringTextBox_KeyDown);
            // 
            // filterStringBtn
            // 
            this.filterStringBtn.Location = new System.Drawing.Point(119, 19);
            this.filterStringBtn.Name = "filterStringBtn";
            this.filterStringBtn.Size = new System.Drawing.Size(107, 23);
            this.filterStringBtn.TabIndex = 3;
            this.filterStringBtn.Text = "Based on String";
            this.filterStringBtn.UseVisualStyleBackColor = true;
            this.filterStringBtn.Click += new System.EventHandler(this.filterStringBtn_Click);
            // 
            // miscGroupBox
            // 
            this.miscGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.miscGroupBox.Controls.Add(this.scriptBtn);
            this.miscGroupBox.Controls.Add(this.pictureBox1);
            this.miscGroupBox.Controls.Add(this.checkedListBox1);
            this.miscGroupBox.Location = new System.Drawing.Point(7, 430);
            this.miscGroupBox.Name = "miscGroupBox";
            this.miscGroupBox.Size = new System.Drawing.Size(454, 91);
            this.miscGroupBox.TabIndex = 22;
            this.miscGroupBox.TabStop = false;
            // 
            // mainDataGridView
            // 
            this.mainDataGridView.AllowDrop = true;
            this.mainDataGridView.AllowUserToAddRows = false;
            this.mainDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.mainDataGridView.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.mainDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.mainDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.mainDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.Column3,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.mainDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.mainDataGridView.Location = new System.Drawing.Point(7, 33);
            this.mainDataGridView.Name = "mainDataGridView";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.mainDataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.mainDataGridView.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.mainDataGridView.Size = new System.Drawing.Size(454, 336);
            this.mainDataGridView.TabIndex = 14;
            this.mainDataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.mainDataGridView_CellEndEdit);
            this.mainDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.mainDataGridView_CellValueChanged);
            this.mainDataGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.AdvancedViewDataGridViewColumnHeaderMouseClick);
            this.mainDataGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.AdvancedViewDataGridViewCurrentCellDirtyStateChanged);
            this.mainDataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.mainDataGridView_DataError);
            this.mainDataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mainDataGridView_KeyDown);
            this.mainDataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mainDataGridView_MouseClick);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.FalseValue = "false";
            this.dataGridViewTextBoxColumn1.FillWeight = 10F;
            this.dataGridViewTextBoxColumn1.HeaderText = "";
            this.dataGridViewTextBoxColumn1.IndeterminateValue = "";
            this.dataGridViewTextBoxColumn1.MinimumWidth = 21;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.TrueValue = "true";
            // 
            // Column3
            // 
            this.Column3.FillWeight = 74.22101F;
            this.Column3.HeaderText = "Override Value";
            this.Column3.Name = "Column3";
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.FillWeight = 92.77626F;
            this.dataGridViewTextBoxColumn2.HeaderText = "Port Name";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.FillWeight = 74.22101F;
            this.dataGridViewTextBoxColumn3.HeaderText = "Value";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(468, 528);
            this.Controls.Add(this.filterGroupBox);
            this.Controls.Add(this.miscGroupBox);
            this.Controls.Add(this.mainDataGridView);
            this.Controls.Add(this.mainMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mainMenu;
            this.MinimumSize = new System.Drawing.Size(482, 467);
            this.Name = "MainForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "IoTool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.inputMode.ResumeLayout(false);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.saveSignals.ResumeLayout(false);
            this.scriptList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.filterGroupBox.ResumeLayout(false);
            this.filterGroupBox.PerformLayout();
            this.miscGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainDataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Form Initialisation

        /// 
        /// Constructs the main form.
        /// 
        public MainForm()
        {
            // Both tracking flags start true, so the first tick that shows a Min or Max column
            // treats the values it reads as a starting point.
            m_firstMin = true;
            m_firstMax = true;
            m_simIoPort = new SimIoPort();
            m_data = new ListData();
            m_filterViewList = new List<FilterView>();
            // The preference file sits under the machine-wide application data folder, so every
            // user on the machine reads the same file.
            m_initFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\briberix\\CaldaRex\\IoTool\\IoTool.xml";
            InitializeComponent();
            // Only administrators see the signal-limit menu, and only they write the preference
            // file in MainForm_FormClosing.
            WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);
            if (!isAdmin)
            {
                maxNumberOfIOEntriesToolStripMenuItem.Visible = false;
            }

            // DoubleBuffered is a protected property of DataGridView, so it is set through
            // reflection. This cuts flicker when the timer rewrites many cells.
            typeof(DataGridView).InvokeMember(
            "DoubleBuffered",
            System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance |
            System.Reflection.BindingFlags.SetProperty,
            null, mainDataGridView, new object[] { true });
        }

        /// <summary>
        /// The order matters here: the title shows the current timer interval, InitFromXml builds
        /// the grid and its optional columns, and only then does the timer start its refresh ticks.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            this.UpdateApplicationHeaderText();
            InitFromXml();
            scriptBtn.ContextMenuStrip = scriptList;
            updateTimer.Start();
        }

        /// 
        /// Checks if the form is on the screen and if not, reset to default.
        /// 
        private bool IsOnScreen(System.Drawing.Rectangle Rec)
        {
            //Changed default from 0.3 to 0.5 this is to still allow window to exist mostly off screen.
            double percent = 0.5;
            // Adds up, for every screen, the area the rectangle shares with that screen's working
            // area, and reports whether this covers at least half of the rectangle. Example: a
            // 400x300 window needs 60000 of its 120000 pixels visible; 200x300 showing on one
            // screen gives exactly 60000 and passes.
            double intersectArea = 0;

            foreach (Screen screen in Screen.AllScreens)
            {
                Rectangle interRec = Rectangle.Intersect(Rec, screen.WorkingArea);
                // Rectangle.Intersect returns an empty rectangle when there is no overlap; a zero
                // width or height adds nothing to the sum.
                if (interRec.Width > 0 & interRec.Height > 0)
                {
                    intersectArea = intersectArea + (interRec.Width * interRec.Height);
                }
            }
            double keepSize = Rec.Width * Rec.Height * percent;
            return (intersectArea >= keepSize);
        }

        /// <summary>
        /// Restores position, size, signal limit and optional columns from the single settings row.
        /// Only FileNotFoundException and DllNotFoundException are caught here; any other
        /// exception, such as an unparsable value or a missing column, leaves this method.
        /// </summary>
        private void InitFromXml()
        {
            //Check if a preference file, otherwise set the max entries default value.
            DataSet prefXml = new DataSet();

            try
            {
                // A missing settings folder is created first, so MainForm_FormClosing can later
                // write the file there.
                DirectoryInfo prefDir = new DirectoryInfo(Path.GetDirectoryName(m_initFilePath));
                FileInfo prefFile = new FileInfo(m_initFilePath);

                if (!prefDir.Exists)
                    prefDir.Create();

                // With no file, this default is set before the read below, which then throws
                // FileNotFoundException. The catch only builds the grid, so this value is what
                // stays in use.
                if (!prefFile.Exists)
                    m_maxEntries = m_tmpMaxEntries = m_maxNumberOfIoSignals;

                prefXml.ReadXml(m_initFilePath);

                // All settings live in the first row of the first table, in the layout that
                // CreateDefaultInitXml and MainForm_FormClosing write.
                DataRow initRow = prefXml.Tables[0].Rows[0];

                // Each stored value goes through ToString and int.Parse, so a non-numeric entry
                // throws and the rest of the restore is skipped.
                Point p = new Point(int.Parse(initRow["Left"].ToString()), int.Parse(initRow["Top"].ToString()));
                Size s = new Size(int.Parse(initRow["Width"].ToString()), int.Parse(initRow["Height"].ToString()));
                // Mono centres the form after Load, over the saved place, unless it is placed by hand.
                StartPosition = FormStartPosition.Manual;
                Location = p;
                Size = s;

                // The max entries are stored here and not set further down to avoid the Edit menu being initialized with the wrong max value
                m_maxEntries = int.Parse(initRow["MaxEntries"].ToString());
                m_tmpMaxEntries = m_maxEntries;
                // Set on the inner ComboBox: Mono's ToolStripComboBox first raises TextChanged with
                // the old, empty text, which would show the not-an-integer message at every start.
                maxEntriesComboBox1.ComboBox.Text = m_maxEntries.ToString();

                // If less than half of the restored window is visible, it is moved to (50, 50) and
                // keeps its restored size.
                if (!IsOnScreen(new Rectangle(Location, Size)))
                {
                    this.Top = 50;
                    this.Left = 50;
                }

                // The initial call to Basic passes true; the timer calls it with false afterwards.
                // It runs before the optional columns are added below.
                m_data.Basic(ref mainDataGridView, true);

                // Checked is stored as indices with a trailing comma. For example, "0,3," splits
                // into "0", "3" and "", so items 0 and 3 are ticked and the empty last part is
                // skipped.
                string[] checkedItems = initRow["Checked"].ToString().Split(',');

                for (int i = 0; i < checkedItems.Length; i++)
                {
                    if (checkedItems[i] != string.Empty)
                    {
                        // This raises ItemCheck. That handler reads SelectedItem and returns when
                        // nothing is selected, and the loop below adds the columns for the
                        // restored ticks.
                        checkedListBox1.SetItemChecked(Convert.ToInt32(checkedItems[i]), true);
                    }
                }

                // CheckedItems follows the list's own order, so the restored columns appear in
                // item order, not in the order they were ticked.
                for (int i = 0; i < checkedListBox1.CheckedItems.Count; i++)
                {
                    if (checkedListBox1.CheckedItems[i].ToString() == "History")
                    {
                        // Use AddComboBoxColumn instead of mainDataGridView.Columns.Add() to make sure the "History" column is always the same type
                        AddComboBoxColumn();
                    }
                    else
                    {
                        mainDataGridView.Columns.Add(checkedListBox1.CheckedItems[i].ToString(),
                            checkedListBox1.CheckedItems[i].ToString());
                    }
                }
            }
            catch (FileNotFoundException)
            {
                //No preference file, start with default.
                m_data.Basic(ref mainDataGridView, true);
            }
            catch (DllNotFoundException error)
            {
                //Informs the user if it cannot find the SimIoPort DLL.
                MessageBox.Show(string.Format("Can't find DLL\n\n{0}", error.Message));
            }
        }

        /// <summary>
        /// Named "History" so that the timer's switch and Columns.Remove("History") in
        /// CheckedListBox1ItemCheck can find it.
        /// </summary>
        private void AddComboBoxColumn()
        {
            //TTP 69243: Create a new instance of a data grid combo box column for each time the function is called, otherwise all rows will get the same column.
            DataGridViewComboBoxColumn c = CreateComboBoxColumn();
            c.HeaderText = "History";
            c.Name = "History";
            mainDataGridView.Columns.Add(c);
        }

        /// <summary>
        /// Builds a fresh combo box column for each call. Its drop-down shows at most
        /// m_maxNumberOfHistoryEntries (30) entries, and it is 120 wide, the same as its minimum
        /// width.
        /// </summary>
        private DataGridViewComboBoxColumn CreateComboBoxColumn()
        {
            DataGridViewComboBoxColumn column = new DataGridViewComboBoxColumn();
            column.DataPropertyName = "History";
            column.HeaderText = "History";
            // TTP UPDATE: After calling SimIo.Connect, the cell style will change.
            // Therefore view width was increased.
            column.DropDownWidth = 120;
            column.Width = 109;
            column.MinimumWidth = 120;
            column.MaxDropDownItems = m_maxNumberOfHistoryEntries;
            return column;
        }

        #endregion

        #region View Menu Items

        /// 
        /// Saves the IoList to an xml file.
        /// 
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            saveFileDialog1.ShowDialog();
        }

        /// 
        /// Checks what the user wants to view.
        /// 
        private void CheckedListBox1ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // The column name comes from the selected item, not from e.Index. Because CheckOnClick
            // is set, a click both selects and ticks the same item.
            if (checkedListBox1.SelectedItem == null) return;
            string columnName = checkedListBox1.SelectedItem.ToString();

            // ItemCheck is raised before the item's state changes, so the new state is read from
            // e.NewValue.
            if (e.NewValue == CheckState.Checked)
            {
                if (columnName == "History")
                {
                    // TTP 69243: Use AddComboBoxColumn instead of mainDataGridView.Columns.Add() to make sure the "History" column is always the same type
                    AddComboBoxColumn();
                }
                else
                {
                    mainDataGridView.Columns.Add(columnName, columnName);
                }
            }
            else
            {
                //Reset the non-maximum value search
                if (columnName == "Min Value") m_firstMin = true;
                if (columnName == "Max Value") m_firstMax = true;

                //Displaying the removed/unchecked item.
                Console.WriteLine("Remove start {0}", columnName);

                // Removal is by name. This works because each optional column is named after its
                // item text, and the History column gets that name in AddComboBoxColumn.
                mainDataGridView.Columns.Remove(columnName);

                //Displaying the removed/unchecked item.
                Console.WriteLine("Remove end {0}", columnName);
            }
        }

        #endregion

        #region Script Tasks

        /// 
        /// For starting and stopping scripts.
        /// 
        /// Script with overriding information.
        private void ScriptController(object data)
        {
            // Runs on its own thread for one ScriptHolder. It waits Offset×100 ms, marks the row
            // through the UI thread, overrides the signal for Time×100 ms, then unmarks the row.
            // Example: Offset 5 and Time 20 start after 0.5 s and hold the value for 2 s.
            try
            {
                ScriptHolder holder = (ScriptHolder)data;
                Thread.Sleep(holder.Offset * 100);

                // Start the script
                ScriptSignalStartEvent command = OnScriptSignalStartEvent;
                // Invoke blocks this thread until the UI thread has run the handler. The row is
                // therefore marked before the override is enabled on the port.
                this.Invoke(command, new Object[] { data, holder.Handle });

                IOHandle handle = new IOHandle(holder.Handle);
                // The port calls run in a fixed order: enable the master override, set the value,
                // wait, then disable it.
                m_simIoPort.IoToolMasterOverrideEnable(handle);
                // The int script value is passed as its four bytes. holder.Size, the signal size
                // found by IoGetInformation, is passed with it.
                byte[] value = BitConverter.GetBytes(holder.Value);
                m_simIoPort.IoToolMasterOverrideSetValue(handle, value, holder.Size);
                Thread.Sleep(holder.Time * 100);
                m_simIoPort.IoToolMasterOverrideDisable(handle);

                // Stop the script
                ScriptSignalStopEvent command2 = OnScriptSignalStopEvent;
                this.Invoke(command2, new Object[] { data, holder.Handle });
            }
            catch
            {
                // TTP 69244: Give good feedback to customer if an error happens.
                MessageBox.Show(Resources.ErrorActiveScript, Resources.ScriptError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Every thread counts its exit, including after an error. The thread whose count
            // reaches m_scriptThreadsNum triggers the cleanup on the UI thread.
            Interlocked.Increment(ref m_scriptThreadsExitNum);

            //When all scripts have exit, call the cleanup function.
            if (m_scriptThreadsExitNum == m_scriptThreadsNum)
            {
                ScriptDoneEvent command3 = OnScriptDoneEvent;
                // The integer argument is only there to fit the ScriptDoneEvent delegate.
                this.Invoke(command3, new Object[] { data, 0 });
            }
        }

        /// 
        /// Enables overriding and writes the script value into the IO row.
        /// 
        /// The script holder.
        /// Index of the current row:hold handle.
        private void OnScriptSignalStartEvent(object sender, int rowIndex)
        {
            // rowIndex carries the signal handle given by ScriptController, and m_data's indexer
            // turns it into the grid row.
            ScriptHolder sh = (ScriptHolder)sender;

            // Get the actual rowIndex to modify
            mainDataGridView.Rows[m_data[rowIndex]].Cells[(int)ColTypes.CheckBoxCol].Value = true;
            // The tick is set first because, while this form is active, that change runs
            // mainDataGridView_CellValueChanged, which copies the current value into the override
            // value cell.
            // This line then puts the script value in its place. m_scriptRunning keeps that
            // handler from opening the cell for editing.
            mainDataGridView.Rows[m_data[rowIndex]].Cells[(int)ColTypes.OverrideValCol].Value = sh.Value;
        }

        /// 
        /// Disables overriding and clears the override value so that the user knows it's not overriden.
        /// 
        /// The script holder.
        /// Index of the current row:hold handle.
        private void OnScriptSignalStopEvent(object sender, int rowIndex)
        {
            // Get the actual rowIndex to modify
            mainDataGridView.Rows[m_data[rowIndex]].Cells[(int)ColTypes.CheckBoxCol].Value = false;
            // An empty override cell, together with the cleared tick, shows that the row is no
            // longer overridden.
            mainDataGridView.Rows[m_data[rowIndex]].Cells[(int)ColTypes.OverrideValCol].Value = "";
        }

        /// 
        /// Prepares for the next script to execute and returns the start button to normal.
        /// 
        /// The script done event.
        /// Not used, compiler needs values.
        private void OnScriptDoneEvent(object sender, int e)
        {
            // Restores the button like SetStartScriptBtn and also clears m_scriptRunning. The
            // timer then stops animating the button, and ticking a box opens the override cell for
            // editing again.
            scriptBtn.TextAlign = ContentAlignment.MiddleCenter;
            scriptBtn.Text = Resources.StartScript;
            scriptBtn.ForeColor = Color.Empty;
            m_scriptRunning = false;
        }

        /// 
        /// Start or stops script.
        /// 
        /// Source of event.
        /// Contains event data.
        private void ScriptBtnClick(object sender, EventArgs e)
        {
            // Any exception thrown while the script is prepared, such as a non-integer in a value,
            // time or offset cell, ends in the catch below. It reports an invalid script and
            // restores the idle state.
            try
            {
                // TTP 69244: Give good feedback to customer if scenario editor is not opened when Start Script is pressed
                if (m_scriptView == null)
                {
                    MessageBox.Show(Resources.PleaseLoadScript);
                    return;
                }

                // Make sure the latest changes are registered before running the script
                m_scriptView.RemoveFocusFromGridView();

                // The button's text tells start from stop. While scripts run, the text carries
                // animated dots, so a click takes the else branch. That branch only restores the
                // button; the threads run to their end, and OnScriptDoneEvent clears
                // m_scriptRunning.
                if (scriptBtn.Text.Equals(Resources.StartScript))
                {
                    // Obtain script from scriptView using reference.
                    m_scriptList = m_scriptView.GetScriptList();

                    // TTP 69244: Give good feedback to customer if script is empty and user pressed Start script
                    if (m_scriptList.RowCount < 2)
                    {
                        MessageBox.Show(Resources.PleaseLoadScript);
                        return;
                    }

                    SetScriptRunningBtn();
                    m_scriptRunning = true;

                    // Create array where it can hold as many scripts you want to run.
                    m_scriptHold = new ScriptHolder[m_scriptList.RowCount - 1];

                    // For the else clause below
                    int noOfRows = m_scriptList.RowCount;

                    // For each script line, every signal index up to the main grid's row count is
                    // queried from the port and compared with the line's signal name.
                    for (int i = 0; i < m_scriptList.RowCount - 1; i++)
                    {
                        // bool for checking if active signal was found
                        bool foundSignal = false;
                        // variable for holding current signal name
                        string signalName = m_scriptList.Rows[i].Cells[0].Value.ToString();

                        for (int j = 0; j < mainDataGridView.RowCount; j++)
                        {
                            // The name buffer gets one extra character beyond the reported name
                            // length; IoGetInformation fills in the name, size and direction.
                            uint nameLength = m_simIoPort.IoGetNameLength(j);
                            StringBuilder name = new StringBuilder((int)nameLength + 1);
                            int size = 0;
                            bool isInput = false;
                            m_simIoPort.IoGetInformation(j, name, (uint)name.Capacity, ref size, ref isInput);
                            string currentName = name.ToString();

                            // The comparison is exact and case-sensitive. If several signals
                            // match, the last one's handle and size are kept.
                            if (currentName.Equals(signalName))
                            {
                                // Connecting with the size reported by IoGetInformation gives the
                                // handle that ScriptController and m_data's indexer use.
                                IOHandle handle = m_simIoPort.IoConnect(currentName, size);

                                // If Script not already running on signal.
                                if (m_scriptHold[i] == null)
                                {
                                    m_scriptHold[i] = new ScriptHolder();
                                }

                                m_scriptHold[i].Handle = handle.Value;
                                // Script cells are read by position: 0 is the name, 1 the value, 2
                                // the time and 3 the offset, the same order as the columns built
                                // in GetDefaultScript.
                                m_scriptHold[i].Offset = int.Parse(m_scriptList.Rows[i].Cells[3].Value.ToString());
                                m_scriptHold[i].Time = int.Parse(m_scriptList.Rows[i].Cells[2].Value.ToString());
                                m_scriptHold[i].Value = int.Parse(m_scriptList.Rows[i].Cells[1].Value.ToString());
                                m_scriptHold[i].Size = size;
                                foundSignal = true;
                            }
                        }

                        // TTP 69244: Show a warning if signalname is not available (even though it is listed in IOTool)
                        if (!foundSignal)
                        {
                            // TTP 89793: Give good feedback if a script doesn't have any signal to run on
                            MessageBox.Show(
                                string.Format(Resources.SignalNameNotAvailable, signalName, i + 1),
                                Resources.ScriptNotification,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                        }
                    }

                    // The counters are reset before any thread starts, so ScriptController
                    // compares the exit count with this run's thread count only.
                    m_scriptThreadsNum = 0;
                    m_scriptThreadsExitNum = 0;

                    // Create one thread for each script running.
                    for (int i = 0; i < noOfRows - 1; i++)
                    {
                        Thread controller = new Thread(ScriptController);

                        // Only lines with a matched signal get a running thread, and only those
                        // are counted in m_scriptThreadsNum.
                        if (m_scriptHold[i] != null)
                        {
                            m_scriptThreadsNum++;
                            controller.Start(m_scriptHold[i]);
                        }
                    }
                }
                else
                {
                    SetStartScriptBtn();
                }
            }
            catch
            {
                // The button and the flag are reset together, so the timer stops animating the
                // button after a failed start.
                MessageBox.Show(Resources.InvalidScriptValue);
                SetStartScriptBtn();
                m_scriptRunning = false;
            }
        }

        /// 
        /// Changes color and text to: Script running_.
        /// 
        private void SetScriptRunningBtn()
        {
            // The text set here is the base that UpdateButtonText adds dots to.
            scriptBtn.TextAlign = ContentAlignment.MiddleLeft;
            scriptBtn.Text = Resources.ScriptRunning;
            scriptBtn.ForeColor = Color.DarkGreen;
        }

        /// 
        /// Changes color and text to: Start script.
        /// 
        private void SetStartScriptBtn()
        {
            scriptBtn.TextAlign = ContentAlignment.MiddleCenter;
            scriptBtn.Text = Resources.StartScript;
            scriptBtn.ForeColor = Color.Empty;
        }

        #endregion

        #region File Menu

        /// 
        /// Closes the program.
        /// 
        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which saves the preferences for administrators.
            this.Close();
        }

        #endregion

        #region Help Menu Items

        /// 
        /// Shows aboutbox.
        /// 
        private void toolStripMenuItem16_Click(object sender, EventArgs e)
        {
            AboutBox aboutBox = new AboutBox();
            aboutBox.ShowDialog(this);
        }

        #endregion

        #region Closing

        /// 
        /// Closes the form and writes some preferences to an xml file.
        /// 
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Reads the existing file so that columns not set below, such as TabIndex, keep their
            // stored values. If the file is missing, CreateDefaultInitXml first creates a DataSet
            // with the same layout.
            if (isAdmin)
            {
                DataSet ds = new DataSet("Settings");

                try
                {
                    ds.ReadXml(m_initFilePath);
                }
                catch (FileNotFoundException)
                {
                    this.CreateDefaultInitXml(ds);
                }

                ds.Tables[0].Rows[0]["Left"] = this.Left;
                ds.Tables[0].Rows[0]["Top"] = this.Top;
                ds.Tables[0].Rows[0]["Width"] = this.Width;
                ds.Tables[0].Rows[0]["Height"] = this.Height;
                ds.Tables[0].Rows[0]["View"] = 0;
                ds.Tables[0].Rows[0]["MaxEntries"] = m_maxEntries;

                // Builds the list of ticked indices, each followed by a comma. Ticked items 0 and
                // 4 give "0,4,", which InitFromXml splits back into indices.
                string checkedItems = "";

                for (int index = 0; index < checkedListBox1.Items.Count; index++)
                {
                    if (checkedListBox1.GetItemChecked(index))
                    {
                        checkedItems += index.ToString();
                        checkedItems += ",";
                    }
                }

                ds.Tables[0].Rows[0]["Checked"] = checkedItems;
                ds.WriteXml(m_initFilePath);
            }
        }

        /// <summary>
        /// Builds the settings layout: a "Root" table with one row whose columns are added after
        /// the row exists. The row is filled from the current window and the default limit and
        /// written at once; MainForm_FormClosing then changes the values and writes again.
        /// </summary>
        private void CreateDefaultInitXml(DataSet ds)
        {
            ds.Tables.Add("Root");
            ds.Tables[0].Rows.Add();
            ds.Tables[0].Rows[0].Table.Columns.Add("Left");
            ds.Tables[0].Rows[0].Table.Columns.Add("Top");
            ds.Tables[0].Rows[0].Table.Columns.Add("Width");
            ds.Tables[0].Rows[0].Table.Columns.Add("Height");
            ds.Tables[0].Rows[0].Table.Columns.Add("View");
            ds.Tables[0].Rows[0].Table.Columns.Add("TabIndex");
            ds.Tables[0].Rows[0].Table.Columns.Add("Checked");
            ds.Tables[0].Rows[0].Table.Columns.Add("MaxEntries");
            ds.Tables[0].Rows[0]["Left"] = this.Left;
            ds.Tables[0].Rows[0]["Top"] = this.Top;
            ds.Tables[0].Rows[0]["Width"] = this.Width;
            ds.Tables[0].Rows[0]["Height"] = this.Height;
            ds.Tables[0].Rows[0]["View"] = 0;
            ds.Tables[0].Rows[0]["Checked"] = "";
            ds.Tables[0].Rows[0]["MaxEntries"] = m_maxNumberOfIoSignals;
            ds.WriteXml(m_initFilePath);
        }

        #endregion

        #region Filter Tasks

        /// 
        /// Creates an instance of the filter tool and populates it with the chosen signals.
        /// 
        private void FilterBtnClick(object sender, EventArgs e)
        {
            // Counts selected cells, not rows. Several cells of one row are merged below.
            int count = mainDataGridView.GetCellCount(DataGridViewElementStates.Selected);

            if (count == 0)
            {
                // TTP 69765: Give good feedback to customer if no signals are selected when filtering
                MessageBox.Show("Please select some rows for filtering", "Filter", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The view is built and filled with rows before it is shown. Commit decides whether it
            // is kept.
            FilterView fw = new FilterView(this);
            fw.ClearList();
            
            // TTP 69765: Explicitly get rid of double entries due to repeated calls to fw.AddRowIndex 
            Dictionary<int, int> captured = new Dictionary<int, int>();
            
            // TTP 69765: This is to get FilterView to have the same order as the signal list, making the structure of the filter clearer
            int number_of_rows_added = 0; 
            
            // Several selected cells can belong to one row, and the dictionary keeps each row only
            // once.
            for (int i = count - 1; i >= 0; i--)
            {
                // SelectedCells is walked from its last entry to its first, and each row is
                // offered to the view by its port name. A row counts only if it has not been
                // captured yet and AddRowIndex accepts it.
                int rowIndex = mainDataGridView.SelectedCells[i].RowIndex;
                if (!captured.ContainsKey(rowIndex) && fw.AddRowIndex(mainDataGridView.Rows[rowIndex].Cells[(int)ColTypes.PortNameCol].Value.ToString(), ref m_data))
                {
                    captured[rowIndex] = 0;
                    number_of_rows_added++;
                }

            }
            if (number_of_rows_added > 0)
            {
                // Only a committed view joins m_filterViewList, which the timer and Clear All
                // Overrides go through. A view that fails to commit is closed.
                if (fw.Commit(number_of_rows_added, ref m_data))
                {
                    m_filterViewList.Add(fw);
                    fw.Visible = true;
                    fw.UpdateGrid();
                    // Focus returns to the main form after the filter window opens.
                    this.Focus();
                }
                else
                {
                    fw.Close();
                }
            }
            else
            {
                // TTP 69765: Give the same feedback as in the filterStringBtn_Click
                MessageBox.Show("No signals could be filtered.", "Filter", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion

        #region Timer

        /// 
        /// Timer action.
        /// 
        private void updateTimer_Tick(object sender, EventArgs e)
        {
            // Advances the running-dots animation once per tick while scripts run.
            if (m_scriptRunning) UpdateButtonText();

            // When Basic reports failure, every filter view is closed and the column updates for
            // this tick are skipped.
            if (!m_data.Basic(ref mainDataGridView, false))
            {
                foreach (FilterView fv in m_filterViewList)
                {
                    fv.Close();
                }
                return;
            }

            // Filtering is available only while m_data holds at least one signal, and the menu
            // item follows the group box.
            filterGroupBox.Enabled = m_data.Count > 0;
            filterToolStripMenuItem.Enabled = filterGroupBox.Enabled;

            // Columns 0 to 3 are the fixed ones; every column from index 4 on is updated according
            // to its Name.
            if (mainDataGridView.Columns.Count > 3)
            {
                for (int i = 4; i < mainDataGridView.Columns.Count; i++)
                {
                    switch (mainDataGridView.Columns[i].Name)
                    {
                        case "Max Value":
                            m_data.Max(ref mainDataGridView, i, m_firstMax);
                            // After the first call, the flag stays false, so later ticks keep
                            // extending the tracked maximum until the column is removed.
                            m_firstMax = false;
                            break;
                        case "Min Value":
                            m_data.Min(ref mainDataGridView, i, m_firstMin);
                            m_firstMin = false;
                            break;
                        case "Hex Value":
                            m_data.Hex(ref mainDataGridView, i);
                            break;
                        case "Binary Value":
                            m_data.Binary(ref mainDataGridView, i);
                            break;
                        case "History":
                            m_data.History(ref mainDataGridView, i);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Cycles the button text through the running text with zero, one, two and three dots, one
        /// step per tick. At a 100 ms interval a full cycle takes 400 ms. Text that matches none of
        /// these, such as the start text, is left as it is.
        /// </summary>
        private void UpdateButtonText()
        {
            string runningText = Resources.ScriptRunning;
            string currentText = scriptBtn.Text;
            if (currentText == runningText)
            {
                scriptBtn.Text = runningText + ".";
            }
            else if (currentText == runningText + ".")
            {
                scriptBtn.Text = runningText + "..";
            }
            else if (currentText == runningText + "..")
            {
                scriptBtn.Text = runningText + "...";
            }
            else if (currentText == runningText + "...")
            {
                scriptBtn.Text = runningText;
            }
        }

        #endregion

        #region Timer Tasks

        /// <summary>
        /// The title's format string takes the timer interval in milliseconds as its only argument.
        /// </summary>
        private void UpdateApplicationHeaderText()
        {
            this.Text = string.Format(Properties.Resources.ApplicationHeaderText, updateTimer.Interval);
        }

        /// 
        /// Sets the update timer to 10 ms.
        /// 
        private void toolStripMenuItem6_Click(object sender, EventArgs e)
        {
            // Each Update menu item sets a fixed interval and refreshes the title; the change
            // takes effect from the next tick.
            updateTimer.Interval = 10;
            UpdateApplicationHeaderText();
        }

        /// 
        /// Sets the update timer to 20 ms.
        /// 
        private void toolStripMenuItem7_Click(object sender, EventArgs e)
        {
            updateTimer.Interval = 20;
            UpdateApplicationHeaderText();
        }

        /// 
        /// Sets the update timer to 30 ms.
        /// 
        private void toolStripMenuItem8_Click(object sender, EventArgs e)
        {
            updateTimer.Interval = 30;
            UpdateApplicationHeaderText();
        }

        /// 
        /// Sets the update timer to 40 ms.
        /// 
        private void toolStripMenuItem9_Click(object sender, EventArgs e)
        {
            updateTimer.Interval = 40;
            UpdateApplicationHeaderText();
        }

        /// 
        /// Sets the update timer to 50 ms.
        /// 
        private void toolStripMenuItem10_Click(object sender, EventArgs e)
        {
            updateTimer.Interval = 50;
            UpdateApplicationHeaderText();
        }

        /// 
        /// Sets the update timer to 100 ms.
        /// 
        private void toolStripMenuItem11_Click(object sender, EventArgs e)
        {
            updateTimer.Interval = 100;
            UpdateApplicationHeaderText();
        }

        /// 
        /// Sets the update timer to 200 ms.
        /// 
        private void toolStripMenuItem12_Click(object sender, EventArgs e)
        {
            updateTimer.Interval = 200;
            UpdateApplicationHeaderText();
        }

        /// 
        /// Sets the update timer to 500 ms.
        /// 
        private void toolStripMenuItem13_Click(object sender, EventArgs e)
        {
            updateTimer.Interval = 500;
            UpdateApplicationHeaderText();
        }

        /// 
        /// Sets the update timer to 1000 ms.
        /// 
        private void toolStripMenuItem14_Click(object sender, EventArgs e)
        {
            updateTimer.Interval = 1000;
            UpdateApplicationHeaderText();
        }

        #endregion

        #region DataGrid Stuff

        /// 
        /// Updates the index keeping track of the new indexes when the user head clicks.
        /// 
        private void AdvancedViewDataGridViewColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Handle editing column (Edit values)
            if (e.ColumnIndex == (int)ColTypes.OverrideValCol) return;

            // After the grid sorts on a header click, each row's port name is mapped again to its
            // new position through NewIndex. Clicks on the override column return early; that
            // column is not sortable.
            for (int i = 0; i < mainDataGridView.Rows.Count; i++)
            {
                if (mainDataGridView != null)
                {
                    // A row with no port name stops the remapping, and rows after it keep their
                    // old mapping.
                    if (null == mainDataGridView.Rows[i].Cells[(int)ColTypes.PortNameCol].Value)
                    {
                        // Workaround for TTP 76114.
                        return;
                    }
                    m_data.NewIndex(mainDataGridView.Rows[i].Cells[(int)ColTypes.PortNameCol].Value.ToString(), i);
                }
            }
        }

        #endregion

        #region Scenario Editor

        /// 
        /// Loads the new scenario editor.
        /// 
        private void toolStripMenuItem18_Click(object sender, EventArgs e)
        {
            // Opens a new editor if none exists or the last one was closed; otherwise the open
            // editor is cleared with an empty script table.
            if (m_scriptView == null || m_scriptView.IsDisposed)
            {
                m_scriptView = new ScriptView();
            }
            else
            {
                m_scriptView.Clear(GetDefaultScript());
            }

            m_scriptView.Show();
        }

        #endregion

        #region ContextMenuStrip

        private void toolStripMenuItem19_Click(object sender, EventArgs e)
        {

        }

        #endregion

        #region Loading Script

        /// 
        /// Loads and reads scripts.
        /// 
        private void toolStripMenuItem17_Click(object sender, EventArgs e)
        {
            // The default table supplies the column layout, and ReadXml fills it from the chosen
            // file.
            DataTable dt = GetDefaultScript();

            scriptOpenFileDialog.DefaultExt = Resources.XMLExt;
            scriptOpenFileDialog.Filter = Resources.XMLFilter;
            if (scriptOpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // DTDs are ignored and no resolver is set, so the reader fetches no outside
                // resources named in the file.
                readerSettings.DtdProcessing = DtdProcessing.Ignore;
                readerSettings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(scriptOpenFileDialog.FileName, readerSettings))
                {
                    dt.ReadXml(reader);
                }

                // TTP 69244: Give good feedback to customer if empty script
                if (dt.Rows.Count == 0)
                {
                    // After an empty script the editor reference is dropped, so Start Script
                    // reports that a script must be loaded first.
                    MessageBox.Show(Resources.ScriptEmpty);
                    m_scriptView = null;
                    return;
                }

                // Reuses the open editor when it still exists; otherwise a new one is built from
                // the loaded table.
                if (m_scriptView == null || m_scriptView.IsDisposed)
                {
                    m_scriptView = new ScriptView(dt);
                }
                else
                {
                    m_scriptView.SetScript(dt);
                }

                m_scriptView.SetFileName(scriptOpenFileDialog.FileName);
                m_scriptView.Text = string.Format(Resources.ScriptEditorHeaderText, scriptOpenFileDialog.SafeFileName);
                m_scriptView.Show();

                m_scriptView.FixScript();
            }
        }

        /// <summary>
        /// The column order matters: ScriptBtnClick reads cells 0 to 3 as signal name, override
        /// value, override time and start offset.
        /// </summary>
        private static DataTable GetDefaultScript()
        {
            DataTable dt = new DataTable("ToXml");
            dt.Columns.Add(Resources.InitXMLSignalName);
            dt.Columns.Add(Resources.InitXMLOverrideValue);
            dt.Columns.Add(Resources.InitXMLOverrideTime);
            dt.Columns.Add(Resources.InitXMLStartTimeOffset);
            return dt;
        }

        #endregion

        #region Enable and Disable Row overriding

        /// 
        /// Apply changes on click directly instead of requiring event handler to move focus to something else
        /// before applying.
        /// 
        private void AdvancedViewDataGridViewCurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Committing at once makes a tick in the check box raise CellValueChanged right away,
            // without moving the current cell.
            if (mainDataGridView.IsCurrentCellDirty)
            {
                mainDataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// 
        /// Changes the value in the override column according to the tick box's state.
        /// 
        private void UpdateOverrideValueCell(ref CustomDataGridView gridView, int rowIndex)
        {
            // A ticked box copies the current value in as the starting override value.
            // Convert.ToBoolean accepts the column's "true" and "false" strings, and a null value
            // counts as unticked.
            if (Convert.ToBoolean(gridView.Rows[rowIndex].Cells[(int)ColTypes.CheckBoxCol].Value))
            {
                // Write the current value as the override value.
                gridView.Rows[rowIndex].Cells[(int)ColTypes.OverrideValCol].Value = gridView.Rows[rowIndex].Cells[(int)ColTypes.RealValueCol].Value;
            }
            else
            {
                // An unticked box clears the override value and tells m_data to apply the cleared
                // state to that row.
                gridView.Rows[rowIndex].Cells[(int)ColTypes.OverrideValCol].Value = "";
                m_data.ApplyOverrides(this.mainDataGridView, rowIndex, false);
            }
        }
        #endregion

        /// 
        /// View stuff.
        /// 
        private void toolStripMenuItem15_Click(object sender, EventArgs e)
        {
        }

        #region Event handlers moved from designer


        /// 
        /// Switches the edit mode depending on whether a column header or a cell was clicked.
        /// 
        private void mainDataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            // A header click switches to keystroke or F2 editing and ends any open edit, so the
            // edit is committed before the grid sorts. A click anywhere else switches to editing
            // on enter.
            DataGridView.HitTestInfo hit = mainDataGridView.HitTest(e.X, e.Y);

            if (hit.Type == DataGridViewHitTestType.ColumnHeader)
            {
                mainDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;

                // force focus in grid view for commit new row edit changes before sorting data grid view.
                mainDataGridView.EndEdit();
                return;
            }

            mainDataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
        }

        /// 
        /// Applies the override when the override value has been edited.
        /// 
        private void mainDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Applies only edits of the override column on a real row, and only while this form is
            // the active one.
            if (e.ColumnIndex == (int)ColTypes.OverrideValCol && e.RowIndex >= 0
                && Form.ActiveForm == this)
            {
                m_data.ApplyOverrides(this.mainDataGridView, e.RowIndex, false);
            }
        }

        /// 
        /// Updates the grid whenever a chekbox for overriding a value is checked and ready to be input the value.
        /// 
        private void mainDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Handles a changed tick only while this form is active and no tick is being handled.
            // m_handlingTick stops the handler from running again inside itself when the steps
            // below commit the tick a second time.
            if (e.ColumnIndex == (int)ColTypes.CheckBoxCol && e.RowIndex >= 0 &&
                Form.ActiveForm == this && !m_handlingTick)
            {
                m_handlingTick = true;
                // Sets the override cell first, then lets m_data update the row from the grid.
                UpdateOverrideValueCell(ref mainDataGridView, e.RowIndex);

                m_data.UpdateRow(ref mainDataGridView, e.RowIndex);

                // Moves into the override cell and opens it for editing only for a user's tick,
                // not while a script is writing its own value.
                if (Convert.ToBoolean(mainDataGridView.Rows[e.RowIndex].Cells[(int)ColTypes.CheckBoxCol].Value) && !m_scriptRunning)
                {
                    mainDataGridView.CurrentCell = mainDataGridView[(int)ColTypes.OverrideValCol, e.RowIndex];
                    mainDataGridView.BeginEdit(false);
                }
                m_handlingTick = false;
            }
        }

        /// 
        /// Eat the formatting error exceptions.
        /// 
        private void mainDataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Only errors whose context is exactly Formatting together with PreferredSize are
            // suppressed. Any other context still throws.
            if (e.Context == (DataGridViewDataErrorContexts.Formatting | DataGridViewDataErrorContexts.PreferredSize))
            {
                e.ThrowException = false;
            }
        }

        /// 
        /// Disable Overriding at main form and any filter forms.
        /// 
        private void clearAllOverridesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clears overrides on the main grid and on the grid of every filter view in
            // m_filterViewList.
            m_data.ClearOverrides(mainDataGridView);

            foreach (FilterView fv in m_filterViewList)
            {
                m_data.ClearOverrides(fv.GetFilterListView());
            }
        }

        /// 
        /// Force disconnection on all IOs which will stop server data to be sent on subscription, and
        /// lock parameters values. Application will have to reconnect on the IOs to receive update data.
        /// TheSimServer will not receive updates from this applicaiton and the IOs get disconnected.
        /// 
        private void disconnectAllSignalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do you want to disconnect all Io signals?\nThis action will affect all applications using SimIO.", "IoTool", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Disconnects every I/O signal on the port, and only after the user confirms.
                m_simIoPort.IoDisconnectAll();
            }
        }

        private void mainDataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Marking Enter as handled keeps the grid from moving to the next row when a value is
            // committed.
            if (e.KeyData == Keys.Enter)
            {
                e.Handled = true;
            }
        }

        #endregion

        #region Filter based on string

        /// <summary>
        /// Builds a filter view from every row whose port name contains the text, ignoring case.
        /// For example, "temp" matches "EngineTemp1". Rows are visited from top to bottom, each
        /// once, so no duplicate check is needed.
        /// </summary>
        private void filterStringBtn_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(this.filterStringTextBox.Text))
            {
                MessageBox.Show("Please input a string to filter on.", "Filter", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            FilterView fw = new FilterView(this);
            fw.ClearList();

            int number_of_rows_added = 0;
            foreach (DataGridViewRow row in mainDataGridView.Rows)
            {

                string name = row.Cells[(int)ColTypes.PortNameCol].Value.ToString();
                if ((name.IndexOf(this.filterStringTextBox.Text, StringComparison.OrdinalIgnoreCase) >= 0) && fw.AddRowIndex(name, ref m_data))
                {
                    number_of_rows_added++;
                }

            }
            // Same commit-and-register steps as FilterBtnClick, with a message when nothing
            // matched.
            if (number_of_rows_added > 0)
            {
                if (fw.Commit(number_of_rows_added, ref m_data))
                {
                    m_filterViewList.Add(fw);
                    fw.Visible = true;
                    fw.UpdateGrid();
                    this.Focus();
                }
                else
                {
                    fw.Close();
                }
            }
            else
            {
                MessageBox.Show("No signal name matched the filter string.", "Filter", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        /// <summary>
        /// Enter in the filter box runs the string filter. SuppressKeyPress keeps the key from
        /// reaching the text box.
        /// </summary>
        private void filterStringTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.filterStringBtn.PerformClick();
                e.SuppressKeyPress = true;
            }
        }
        #endregion

        #region Max Entries Menu Items

        /// <summary>
        /// Stores only text that parses as an integer. Empty text is ignored, and any other text
        /// shows a message. The range check waits until the menu's drop-down closes.
        /// </summary>
        private void maxEntriesComboBox1_TextChanged(object sender, EventArgs e)
        {
            int maxEntries;

            if (int.TryParse(maxEntriesComboBox1.Text, out maxEntries))
            {
                m_tmpMaxEntries = maxEntries;
            }
            else if (maxEntriesComboBox1.Text != "")
            {
                MessageBox.Show(@"Change is not accepted! Input is not an Integer.", @"Invalid input");
            }
        }

        #endregion

        /// <summary>
        /// Adopts the pending limit if it lies between 1 and m_maxNumberOfIoSignals and differs
        /// from the current one. Example: 50000 is adopted with a notice, while 0 or 250000 resets
        /// the limit to 100000. The limit is only saved to the file when an administrator closes
        /// the form.
        /// </summary>
        private void maxNumberOfIOEntriesToolStripMenuItem_DropDownClosed(object sender, EventArgs e)
        {
            if (m_tmpMaxEntries > 0 && m_tmpMaxEntries <= m_maxNumberOfIoSignals)
            {
                if (m_tmpMaxEntries != m_maxEntries)
                {
                    m_maxEntries = m_tmpMaxEntries;
                    MessageBox.Show(
                        "The new value will not take effect until IoTool and all applications using SimIO " +
                        "have been closed. Until then all current and newly started applications will " +
                        "continue to use the old max value.", "Max number of I/O signals changed");
                }
            }
            else
            {
                m_maxEntries = m_maxNumberOfIoSignals;
                // Setting this text raises TextChanged, which also sets m_tmpMaxEntries back to
                // the reset value.
                maxEntriesComboBox1.Text = m_maxEntries.ToString();
                MessageBox.Show(
                    "Max I/O signals must be set to a value in the interval of 1 - " + m_maxNumberOfIoSignals + ", " +
                    m_maxEntries + " was set instead.", "Invalid input");
            }
        }
    }
}
