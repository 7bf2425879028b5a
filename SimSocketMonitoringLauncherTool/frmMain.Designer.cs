namespace CaldaRex.SimSocketMonitoringLauncherTool
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.gbIPNets = new System.Windows.Forms.GroupBox();
            this.lblStatus8 = new System.Windows.Forms.Label();
            this.btnStop8 = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.btnRun8 = new System.Windows.Forms.Button();
            this.lblStatus7 = new System.Windows.Forms.Label();
            this.btnStop7 = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.btnRun7 = new System.Windows.Forms.Button();
            this.lblStatus6 = new System.Windows.Forms.Label();
            this.btnStop6 = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.btnRun6 = new System.Windows.Forms.Button();
            this.lblStatus5 = new System.Windows.Forms.Label();
            this.btnStop5 = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.btnRun5 = new System.Windows.Forms.Button();
            this.lblStatus4 = new System.Windows.Forms.Label();
            this.btnStop4 = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.btnRun4 = new System.Windows.Forms.Button();
            this.lblStatus3 = new System.Windows.Forms.Label();
            this.btnStop3 = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.btnRun3 = new System.Windows.Forms.Button();
            this.lblStatus2 = new System.Windows.Forms.Label();
            this.btnStop2 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.btnRun2 = new System.Windows.Forms.Button();
            this.lblStatus1 = new System.Windows.Forms.Label();
            this.btnStop1 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.btnRun1 = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnKillAllMonitoringServersNow = new System.Windows.Forms.Button();
            this.cbKillAllMonitoringServersAtExit = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbChecksumWarning = new System.Windows.Forms.CheckBox();
            this.cbSequenceWarning = new System.Windows.Forms.CheckBox();
            this.cbStart = new System.Windows.Forms.CheckBox();
            this.txtWireshark = new System.Windows.Forms.TextBox();
            this.btnOpenWireshark = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnOpenSSM = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtSimSocketMonitoring = new System.Windows.Forms.TextBox();
            this.ofdFind = new System.Windows.Forms.OpenFileDialog();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.gbIPNets.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(10, 10);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(631, 353);
            this.tabControl1.TabIndex = 5;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.gbIPNets);
            this.tabPage1.Location = new System.Drawing.Point(4, 36);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(623, 313);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Monitoring Control Panel";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // gbIPNets
            // 
            this.gbIPNets.Controls.Add(this.lblStatus8);
            this.gbIPNets.Controls.Add(this.btnStop8);
            this.gbIPNets.Controls.Add(this.label15);
            this.gbIPNets.Controls.Add(this.btnRun8);
            this.gbIPNets.Controls.Add(this.lblStatus7);
            this.gbIPNets.Controls.Add(this.btnStop7);
            this.gbIPNets.Controls.Add(this.label13);
            this.gbIPNets.Controls.Add(this.btnRun7);
            this.gbIPNets.Controls.Add(this.lblStatus6);
            this.gbIPNets.Controls.Add(this.btnStop6);
            this.gbIPNets.Controls.Add(this.label11);
            this.gbIPNets.Controls.Add(this.btnRun6);
            this.gbIPNets.Controls.Add(this.lblStatus5);
            this.gbIPNets.Controls.Add(this.btnStop5);
            this.gbIPNets.Controls.Add(this.label9);
            this.gbIPNets.Controls.Add(this.btnRun5);
            this.gbIPNets.Controls.Add(this.lblStatus4);
            this.gbIPNets.Controls.Add(this.btnStop4);
            this.gbIPNets.Controls.Add(this.label6);
            this.gbIPNets.Controls.Add(this.btnRun4);
            this.gbIPNets.Controls.Add(this.lblStatus3);
            this.gbIPNets.Controls.Add(this.btnStop3);
            this.gbIPNets.Controls.Add(this.label7);
            this.gbIPNets.Controls.Add(this.btnRun3);
            this.gbIPNets.Controls.Add(this.lblStatus2);
            this.gbIPNets.Controls.Add(this.btnStop2);
            this.gbIPNets.Controls.Add(this.label5);
            this.gbIPNets.Controls.Add(this.btnRun2);
            this.gbIPNets.Controls.Add(this.lblStatus1);
            this.gbIPNets.Controls.Add(this.btnStop1);
            this.gbIPNets.Controls.Add(this.label3);
            this.gbIPNets.Controls.Add(this.btnRun1);
            this.gbIPNets.Location = new System.Drawing.Point(8, 23);
            this.gbIPNets.Name = "gbIPNets";
            this.gbIPNets.Size = new System.Drawing.Size(607, 282);
            this.gbIPNets.TabIndex = 10;
            this.gbIPNets.TabStop = false;
            this.gbIPNets.Text = "SimSocket Simulated Networks";
            // 
            // lblStatus8
            // 
            this.lblStatus8.AutoSize = true;
            this.lblStatus8.Location = new System.Drawing.Point(303, 232);
            this.lblStatus8.Name = "lblStatus8";
            this.lblStatus8.Size = new System.Drawing.Size(150, 13);
            this.lblStatus8.TabIndex = 41;
            this.lblStatus8.Tag = "8";
            this.lblStatus8.Text = "Status: Monitoring not started.";
            // 
            // btnStop8
            // 
            this.btnStop8.Enabled = false;
            this.btnStop8.Location = new System.Drawing.Point(196, 227);
            this.btnStop8.Name = "btnStop8";
            this.btnStop8.Size = new System.Drawing.Size(75, 23);
            this.btnStop8.TabIndex = 40;
            this.btnStop8.Tag = "8";
            this.btnStop8.Text = "Stop";
            this.btnStop8.UseVisualStyleBackColor = true;
            this.btnStop8.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(21, 232);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(64, 13);
            this.label15.TabIndex = 39;
            this.label15.Text = "SimSocket8";
            // 
            // btnRun8
            // 
            this.btnRun8.Location = new System.Drawing.Point(104, 227);
            this.btnRun8.Name = "btnRun8";
            this.btnRun8.Size = new System.Drawing.Size(75, 23);
            this.btnRun8.TabIndex = 38;
            this.btnRun8.Tag = "8";
            this.btnRun8.Text = "Start";
            this.btnRun8.UseVisualStyleBackColor = true;
            this.btnRun8.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // lblStatus7
            // 
            this.lblStatus7.AutoSize = true;
            this.lblStatus7.Location = new System.Drawing.Point(303, 203);
            this.lblStatus7.Name = "lblStatus7";
            this.lblStatus7.Size = new System.Drawing.Size(150, 13);
            this.lblStatus7.TabIndex = 37;
            this.lblStatus7.Tag = "7";
            this.lblStatus7.Text = "Status: Monitoring not started.";
            // 
            // btnStop7
            // 
            this.btnStop7.Enabled = false;
            this.btnStop7.Location = new System.Drawing.Point(196, 198);
            this.btnStop7.Name = "btnStop7";
            this.btnStop7.Size = new System.Drawing.Size(75, 23);
            this.btnStop7.TabIndex = 36;
            this.btnStop7.Tag = "7";
            this.btnStop7.Text = "Stop";
            this.btnStop7.UseVisualStyleBackColor = true;
            this.btnStop7.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(21, 203);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(64, 13);
            this.label13.TabIndex = 35;
            this.label13.Text = "SimSocket7";
            // 
            // btnRun7
            // 
            this.btnRun7.Location = new System.Drawing.Point(104, 198);
            this.btnRun7.Name = "btnRun7";
            this.btnRun7.Size = new System.Drawing.Size(75, 23);
            this.btnRun7.TabIndex = 34;
            this.btnRun7.Tag = "7";
            this.btnRun7.Text = "Start";
            this.btnRun7.UseVisualStyleBackColor = true;
            this.btnRun7.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // lblStatus6
            // 
            this.lblStatus6.AutoSize = true;
            this.lblStatus6.Location = new System.Drawing.Point(303, 174);
            this.lblStatus6.Name = "lblStatus6";
            this.lblStatus6.Size = new System.Drawing.Size(150, 13);
            this.lblStatus6.TabIndex = 33;
            this.lblStatus6.Tag = "6";
            this.lblStatus6.Text = "Status: Monitoring not started.";
            // 
            // btnStop6
            // 
            this.btnStop6.Enabled = false;
            this.btnStop6.Location = new System.Drawing.Point(196, 169);
            this.btnStop6.Name = "btnStop6";
            this.btnStop6.Size = new System.Drawing.Size(75, 23);
            this.btnStop6.TabIndex = 32;
            this.btnStop6.Tag = "6";
            this.btnStop6.Text = "Stop";
            this.btnStop6.UseVisualStyleBackColor = true;
            this.btnStop6.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(21, 174);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(64, 13);
            this.label11.TabIndex = 31;
            this.label11.Text = "SimSocket6";
            // 
            // btnRun6
            // 
            this.btnRun6.Location = new System.Drawing.Point(104, 169);
            this.btnRun6.Name = "btnRun6";
            this.btnRun6.Size = new System.Drawing.Size(75, 23);
            this.btnRun6.TabIndex = 30;
            this.btnRun6.Tag = "6";
            this.btnRun6.Text = "Start";
            this.btnRun6.UseVisualStyleBackColor = true;
            this.btnRun6.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // lblStatus5
            // 
            this.lblStatus5.AutoSize = true;
            this.lblStatus5.Location = new System.Drawing.Point(303, 145);
            this.lblStatus5.Name = "lblStatus5";
            this.lblStatus5.Size = new System.Drawing.Size(150, 13);
            this.lblStatus5.TabIndex = 29;
            this.lblStatus5.Tag = "5";
            this.lblStatus5.Text = "Status: Monitoring not started.";
            // 
            // btnStop5
            // 
            this.btnStop5.Enabled = false;
            this.btnStop5.Location = new System.Drawing.Point(196, 140);
            this.btnStop5.Name = "btnStop5";
            this.btnStop5.Size = new System.Drawing.Size(75, 23);
            this.btnStop5.TabIndex = 28;
            this.btnStop5.Tag = "5";
            this.btnStop5.Text = "Stop";
            this.btnStop5.UseVisualStyleBackColor = true;
            this.btnStop5.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(21, 145);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(64, 13);
            this.label9.TabIndex = 27;
            this.label9.Text = "SimSocket5";
            // 
            // btnRun5
            // 
            this.btnRun5.Location = new System.Drawing.Point(104, 140);
            this.btnRun5.Name = "btnRun5";
            this.btnRun5.Size = new System.Drawing.Size(75, 23);
            this.btnRun5.TabIndex = 26;
            this.btnRun5.Tag = "5";
            this.btnRun5.Text = "Start";
            this.btnRun5.UseVisualStyleBackColor = true;
            this.btnRun5.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // lblStatus4
            // 
            this.lblStatus4.AutoSize = true;
            this.lblStatus4.Location = new System.Drawing.Point(303, 116);
            this.lblStatus4.Name = "lblStatus4";
            this.lblStatus4.Size = new System.Drawing.Size(150, 13);
            this.lblStatus4.TabIndex = 25;
            this.lblStatus4.Tag = "4";
            this.lblStatus4.Text = "Status: Monitoring not started.";
            // 
            // btnStop4
            // 
            this.btnStop4.Enabled = false;
            this.btnStop4.Location = new System.Drawing.Point(196, 111);
            this.btnStop4.Name = "btnStop4";
            this.btnStop4.Size = new System.Drawing.Size(75, 23);
            this.btnStop4.TabIndex = 24;
            this.btnStop4.Tag = "4";
            this.btnStop4.Text = "Stop";
            this.btnStop4.UseVisualStyleBackColor = true;
            this.btnStop4.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(21, 116);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 13);
            this.label6.TabIndex = 23;
            this.label6.Text = "SimSocket4";
            // 
            // btnRun4
            // 
            this.btnRun4.Location = new System.Drawing.Point(104, 111);
            this.btnRun4.Name = "btnRun4";
            this.btnRun4.Size = new System.Drawing.Size(75, 23);
            this.btnRun4.TabIndex = 22;
            this.btnRun4.Tag = "4";
            this.btnRun4.Text = "Start";
            this.btnRun4.UseVisualStyleBackColor = true;
            this.btnRun4.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // lblStatus3
            // 
            this.lblStatus3.AutoSize = true;
            this.lblStatus3.Location = new System.Drawing.Point(303, 87);
            this.lblStatus3.Name = "lblStatus3";
            this.lblStatus3.Size = new System.Drawing.Size(150, 13);
            this.lblStatus3.TabIndex = 21;
            this.lblStatus3.Tag = "3";
            this.lblStatus3.Text = "Status: Monitoring not started.";
            // 
            // btnStop3
            // 
            this.btnStop3.Enabled = false;
            this.btnStop3.Location = new System.Drawing.Point(196, 82);
            this.btnStop3.Name = "btnStop3";
            this.btnStop3.Size = new System.Drawing.Size(75, 23);
            this.btnStop3.TabIndex = 20;
            this.btnStop3.Tag = "3";
            this.btnStop3.Text = "Stop";
            this.btnStop3.UseVisualStyleBackColor = true;
            this.btnStop3.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(21, 87);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(64, 13);
            this.label7.TabIndex = 19;
            this.label7.Text = "SimSocket3";
            // 
            // btnRun3
            // 
            this.btnRun3.Location = new System.Drawing.Point(104, 82);
            this.btnRun3.Name = "btnRun3";
            this.btnRun3.Size = new System.Drawing.Size(75, 23);
            this.btnRun3.TabIndex = 18;
            this.btnRun3.Tag = "3";
            this.btnRun3.Text = "Start";
            this.btnRun3.UseVisualStyleBackColor = true;
            this.btnRun3.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // lblStatus2
            // 
            this.lblStatus2.AutoSize = true;
            this.lblStatus2.Location = new System.Drawing.Point(303, 58);
            this.lblStatus2.Name = "lblStatus2";
            this.lblStatus2.Size = new System.Drawing.Size(150, 13);
            this.lblStatus2.TabIndex = 17;
            this.lblStatus2.Tag = "2";
            this.lblStatus2.Text = "Status: Monitoring not started.";
            // 
            // btnStop2
            // 
            this.btnStop2.Enabled = false;
            this.btnStop2.Location = new System.Drawing.Point(196, 53);
            this.btnStop2.Name = "btnStop2";
            this.btnStop2.Size = new System.Drawing.Size(75, 23);
            this.btnStop2.TabIndex = 16;
            this.btnStop2.Tag = "2";
            this.btnStop2.Text = "Stop";
            this.btnStop2.UseVisualStyleBackColor = true;
            this.btnStop2.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(21, 58);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 13);
            this.label5.TabIndex = 15;
            this.label5.Text = "SimSocket2";
            // 
            // btnRun2
            // 
            this.btnRun2.Location = new System.Drawing.Point(104, 53);
            this.btnRun2.Name = "btnRun2";
            this.btnRun2.Size = new System.Drawing.Size(75, 23);
            this.btnRun2.TabIndex = 14;
            this.btnRun2.Tag = "2";
            this.btnRun2.Text = "Start";
            this.btnRun2.UseVisualStyleBackColor = true;
            this.btnRun2.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // lblStatus1
            // 
            this.lblStatus1.AutoSize = true;
            this.lblStatus1.Location = new System.Drawing.Point(303, 29);
            this.lblStatus1.Name = "lblStatus1";
            this.lblStatus1.Size = new System.Drawing.Size(150, 13);
            this.lblStatus1.TabIndex = 13;
            this.lblStatus1.Tag = "1";
            this.lblStatus1.Text = "Status: Monitoring not started.";
            // 
            // btnStop1
            // 
            this.btnStop1.Enabled = false;
            this.btnStop1.Location = new System.Drawing.Point(196, 24);
            this.btnStop1.Name = "btnStop1";
            this.btnStop1.Size = new System.Drawing.Size(75, 23);
            this.btnStop1.TabIndex = 12;
            this.btnStop1.Tag = "1";
            this.btnStop1.Text = "Stop";
            this.btnStop1.UseVisualStyleBackColor = true;
            this.btnStop1.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(21, 29);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "SimSocket1";
            // 
            // btnRun1
            // 
            this.btnRun1.Location = new System.Drawing.Point(104, 24);
            this.btnRun1.Name = "btnRun1";
            this.btnRun1.Size = new System.Drawing.Size(75, 23);
            this.btnRun1.TabIndex = 10;
            this.btnRun1.Tag = "1";
            this.btnRun1.Text = "Start";
            this.btnRun1.UseVisualStyleBackColor = true;
            this.btnRun1.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox3);
            this.tabPage2.Controls.Add(this.groupBox2);
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Location = new System.Drawing.Point(4, 36);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(623, 313);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Configuration";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnKillAllMonitoringServersNow);
            this.groupBox3.Controls.Add(this.cbKillAllMonitoringServersAtExit);
            this.groupBox3.Location = new System.Drawing.Point(8, 236);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(595, 62);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Stray Process Control";
            // 
            // btnKillAllMonitoringServersNow
            // 
            this.btnKillAllMonitoringServersNow.Location = new System.Drawing.Point(198, 23);
            this.btnKillAllMonitoringServersNow.Name = "btnKillAllMonitoringServersNow";
            this.btnKillAllMonitoringServersNow.Size = new System.Drawing.Size(161, 23);
            this.btnKillAllMonitoringServersNow.TabIndex = 13;
            this.btnKillAllMonitoringServersNow.Text = "Kill all monitoring servers now";
            this.btnKillAllMonitoringServersNow.UseVisualStyleBackColor = true;
            this.btnKillAllMonitoringServersNow.Click += new System.EventHandler(this.btnKillAllMonitoringServersNow_Click);
            // 
            // cbKillAllMonitoringServersAtExit
            // 
            this.cbKillAllMonitoringServersAtExit.AutoSize = true;
            this.cbKillAllMonitoringServersAtExit.Checked = true;
            this.cbKillAllMonitoringServersAtExit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbKillAllMonitoringServersAtExit.Location = new System.Drawing.Point(6, 29);
            this.cbKillAllMonitoringServersAtExit.Name = "cbKillAllMonitoringServersAtExit";
            this.cbKillAllMonitoringServersAtExit.Size = new System.Drawing.Size(171, 17);
            this.cbKillAllMonitoringServersAtExit.TabIndex = 12;
            this.cbKillAllMonitoringServersAtExit.Text = "Kill all monitoring servers at exit";
            this.cbKillAllMonitoringServersAtExit.UseVisualStyleBackColor = true;
            this.cbKillAllMonitoringServersAtExit.CheckedChanged += new System.EventHandler(this.cbKillAllMonitoringServersAtExit_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbChecksumWarning);
            this.groupBox2.Controls.Add(this.cbSequenceWarning);
            this.groupBox2.Controls.Add(this.cbStart);
            this.groupBox2.Controls.Add(this.txtWireshark);
            this.groupBox2.Controls.Add(this.btnOpenWireshark);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new System.Drawing.Point(8, 104);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(595, 126);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Wireshark Configuration";
            // 
            // cbChecksumWarning
            // 
            this.cbChecksumWarning.AutoSize = true;
            this.cbChecksumWarning.Location = new System.Drawing.Point(293, 78);
            this.cbChecksumWarning.Name = "cbChecksumWarning";
            this.cbChecksumWarning.Size = new System.Drawing.Size(160, 17);
            this.cbChecksumWarning.TabIndex = 12;
            this.cbChecksumWarning.Text = "Turn off checksum warnings";
            this.cbChecksumWarning.UseVisualStyleBackColor = true;
            this.cbChecksumWarning.Visible = false;
            this.cbChecksumWarning.CheckedChanged += new System.EventHandler(this.cbChecksumWarning_CheckedChanged);
            // 
            // cbSequenceWarning
            // 
            this.cbSequenceWarning.AutoSize = true;
            this.cbSequenceWarning.Checked = true;
            this.cbSequenceWarning.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSequenceWarning.Location = new System.Drawing.Point(6, 101);
            this.cbSequenceWarning.Name = "cbSequenceWarning";
            this.cbSequenceWarning.Size = new System.Drawing.Size(232, 17);
            this.cbSequenceWarning.TabIndex = 11;
            this.cbSequenceWarning.Text = "Turn off packet sequence number warnings";
            this.cbSequenceWarning.UseVisualStyleBackColor = true;
            this.cbSequenceWarning.CheckedChanged += new System.EventHandler(this.cbSequenceWarning_CheckedChanged);
            // 
            // cbStart
            // 
            this.cbStart.AutoSize = true;
            this.cbStart.Checked = true;
            this.cbStart.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbStart.Location = new System.Drawing.Point(6, 78);
            this.cbStart.Name = "cbStart";
            this.cbStart.Size = new System.Drawing.Size(260, 17);
            this.cbStart.TabIndex = 10;
            this.cbStart.Text = "Automatically start packet monitoring in Wireshark";
            this.cbStart.UseVisualStyleBackColor = true;
            this.cbStart.CheckedChanged += new System.EventHandler(this.cbStart_CheckedChanged);
            // 
            // txtWireshark
            // 
            this.txtWireshark.Location = new System.Drawing.Point(6, 43);
            this.txtWireshark.Name = "txtWireshark";
            this.txtWireshark.Size = new System.Drawing.Size(485, 20);
            this.txtWireshark.TabIndex = 9;
            this.txtWireshark.Text = "C:\\Program Files\\Wireshark\\Wireshark.exe";
            // 
            // btnOpenWireshark
            // 
            this.btnOpenWireshark.Location = new System.Drawing.Point(497, 41);
            this.btnOpenWireshark.Name = "btnOpenWireshark";
            this.btnOpenWireshark.Size = new System.Drawing.Size(75, 23);
            this.btnOpenWireshark.TabIndex = 8;
            this.btnOpenWireshark.Text = "Browse...";
            this.btnOpenWireshark.UseVisualStyleBackColor = true;
            this.btnOpenWireshark.Click += new System.EventHandler(this.btnOpenWireshark_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(168, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Location of the Wireshark.exe file:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnOpenSSM);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtSimSocketMonitoring);
            this.groupBox1.Location = new System.Drawing.Point(8, 23);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(595, 75);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "SimSocket Monitoring Configuration";
            // 
            // btnOpenSSM
            // 
            this.btnOpenSSM.Location = new System.Drawing.Point(497, 41);
            this.btnOpenSSM.Name = "btnOpenSSM";
            this.btnOpenSSM.Size = new System.Drawing.Size(75, 23);
            this.btnOpenSSM.TabIndex = 8;
            this.btnOpenSSM.Text = "Browse...";
            this.btnOpenSSM.UseVisualStyleBackColor = true;
            this.btnOpenSSM.Click += new System.EventHandler(this.btnOpenSSM_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(251, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Location of the SimSocketMonitoringServer.exe file:";
            // 
            // txtSimSocketMonitoring
            // 
            this.txtSimSocketMonitoring.Location = new System.Drawing.Point(6, 43);
            this.txtSimSocketMonitoring.Name = "txtSimSocketMonitoring";
            this.txtSimSocketMonitoring.Size = new System.Drawing.Size(485, 20);
            this.txtSimSocketMonitoring.TabIndex = 6;
            this.txtSimSocketMonitoring.Text = "C:\\Program Files (x86)\\CaldaRex\\bin\\IPMonitoring\\SimSocketMonitoringServer.exe";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(631, 353);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.Text = "SimSocket Monitoring Launcher Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.gbIPNets.ResumeLayout(false);
            this.gbIPNets.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox cbChecksumWarning;
        private System.Windows.Forms.CheckBox cbSequenceWarning;
        private System.Windows.Forms.CheckBox cbStart;
        private System.Windows.Forms.TextBox txtWireshark;
        private System.Windows.Forms.Button btnOpenWireshark;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnOpenSSM;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtSimSocketMonitoring;
        private System.Windows.Forms.OpenFileDialog ofdFind;
        private System.Windows.Forms.GroupBox gbIPNets;
        private System.Windows.Forms.Label lblStatus1;
        private System.Windows.Forms.Button btnStop1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnRun1;
        private System.Windows.Forms.Label lblStatus3;
        private System.Windows.Forms.Button btnStop3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnRun3;
        private System.Windows.Forms.Label lblStatus2;
        private System.Windows.Forms.Button btnStop2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnRun2;
        private System.Windows.Forms.Label lblStatus8;
        private System.Windows.Forms.Button btnStop8;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button btnRun8;
        private System.Windows.Forms.Label lblStatus7;
        private System.Windows.Forms.Button btnStop7;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button btnRun7;
        private System.Windows.Forms.Label lblStatus6;
        private System.Windows.Forms.Button btnStop6;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button btnRun6;
        private System.Windows.Forms.Label lblStatus5;
        private System.Windows.Forms.Button btnStop5;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnRun5;
        private System.Windows.Forms.Label lblStatus4;
        private System.Windows.Forms.Button btnStop4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button btnRun4;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnKillAllMonitoringServersNow;
        private System.Windows.Forms.CheckBox cbKillAllMonitoringServersAtExit;
    }
}
