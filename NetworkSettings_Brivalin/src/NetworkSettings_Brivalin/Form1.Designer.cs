namespace NetworkSettings_Brivalin
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabZFP;
        private System.Windows.Forms.TabPage tabNetwork;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtBTPass;
        private System.Windows.Forms.Button btnReadBTSettings;
        private System.Windows.Forms.Button btnSaveBTSettings;
        private System.Windows.Forms.TabPage tabBT;
        private System.Windows.Forms.Button btnUnpairAll;
        private System.Windows.Forms.Button btnBTTest;
        private System.Windows.Forms.CheckBox cbAllowBT;
        private System.Windows.Forms.Label lblBt;
        private System.Windows.Forms.RadioButton rbLangEN;
        private System.Windows.Forms.RadioButton rbLangGR;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.ComboBox tsCmbPorts;
        private System.Windows.Forms.ComboBox tsCmbBaud;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Button btnFindDevice;
        private System.Windows.Forms.TabPage tabGPRS;
        private System.Windows.Forms.Button btnGPRS_Test;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtGPRS_Password;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button btnReadGPRS;
        private System.Windows.Forms.TextBox txtGPRS_Signal;
        private System.Windows.Forms.TextBox txtGPRS_Username;
        private System.Windows.Forms.TextBox txtGPRS_APN;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TabPage tabReg;
        private System.Windows.Forms.Button btnSaveRegFD;
        private System.Windows.Forms.Button btnReadRegFD;
        private System.Windows.Forms.TextBox txtAESKey;
        private System.Windows.Forms.TextBox txtVATNum;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnConfirmRegister;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblWIFI;
        private System.Windows.Forms.Label lblLan;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblAppVer;
        private System.Windows.Forms.GroupBox grpWIFI;
        private System.Windows.Forms.Button btnWIFITest;
        private System.Windows.Forms.Button btnScanWifi;
        private System.Windows.Forms.TextBox txtWIFIName;
        private System.Windows.Forms.TextBox txtWIFIPass;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button btnSaveNetSettingsAll;
        private System.Windows.Forms.Button btnReadNetSettingsAll;
        private System.Windows.Forms.GroupBox grpLAN;
        private System.Windows.Forms.Button btnLANTest;
        private System.Windows.Forms.CheckBox cbNoPassForComm;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtGate4;
        private System.Windows.Forms.TextBox txtGate3;
        private System.Windows.Forms.TextBox txtGate2;
        private System.Windows.Forms.TextBox txtGate1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtDNS4;
        private System.Windows.Forms.TextBox txtDNS3;
        private System.Windows.Forms.TextBox txtDNS2;
        private System.Windows.Forms.TextBox txtDNS1;
        private System.Windows.Forms.TextBox txtMask4;
        private System.Windows.Forms.TextBox txtMask3;
        private System.Windows.Forms.TextBox txtMask2;
        private System.Windows.Forms.TextBox txtMask1;
        private System.Windows.Forms.TextBox txtIP4;
        private System.Windows.Forms.TextBox txtIP3;
        private System.Windows.Forms.TextBox txtIP2;
        private System.Windows.Forms.TextBox txtIP1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox cbDHCP;
        private System.Windows.Forms.CheckBox cbAllowCommunication;
        private System.Windows.Forms.GroupBox grpCommunication;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown nudSocket;
        private System.Windows.Forms.TextBox textBox17;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtLanPass;
        private System.Windows.Forms.RadioButton rbLan;
        private System.Windows.Forms.RadioButton rbWiFi;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox grpServerAddress;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtQRServerAddress;
        private System.Windows.Forms.TextBox txtServerAddress;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.tabZFP = new System.Windows.Forms.TabControl();
            this.tabNetwork = new System.Windows.Forms.TabPage();
            this.grpServerAddress = new System.Windows.Forms.GroupBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.txtQRServerAddress = new System.Windows.Forms.TextBox();
            this.txtServerAddress = new System.Windows.Forms.TextBox();
            this.grpCommunication = new System.Windows.Forms.GroupBox();
            this.cbNoPassForComm = new System.Windows.Forms.CheckBox();
            this.rbWiFi = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.rbLan = new System.Windows.Forms.RadioButton();
            this.label15 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cbAllowCommunication = new System.Windows.Forms.CheckBox();
            this.nudSocket = new System.Windows.Forms.NumericUpDown();
            this.txtLanPass = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.textBox17 = new System.Windows.Forms.TextBox();
            this.grpLAN = new System.Windows.Forms.GroupBox();
            this.btnLANTest = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.txtGate4 = new System.Windows.Forms.TextBox();
            this.txtGate3 = new System.Windows.Forms.TextBox();
            this.txtGate2 = new System.Windows.Forms.TextBox();
            this.txtGate1 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtDNS4 = new System.Windows.Forms.TextBox();
            this.txtDNS3 = new System.Windows.Forms.TextBox();
            this.txtDNS2 = new System.Windows.Forms.TextBox();
            this.txtDNS1 = new System.Windows.Forms.TextBox();
            this.txtMask4 = new System.Windows.Forms.TextBox();
            this.txtMask3 = new System.Windows.Forms.TextBox();
            this.txtMask2 = new System.Windows.Forms.TextBox();
            this.txtMask1 = new System.Windows.Forms.TextBox();
            this.txtIP4 = new System.Windows.Forms.TextBox();
            this.txtIP3 = new System.Windows.Forms.TextBox();
            this.txtIP2 = new System.Windows.Forms.TextBox();
            this.txtIP1 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbDHCP = new System.Windows.Forms.CheckBox();
            this.grpWIFI = new System.Windows.Forms.GroupBox();
            this.btnWIFITest = new System.Windows.Forms.Button();
            this.btnScanWifi = new System.Windows.Forms.Button();
            this.txtWIFIName = new System.Windows.Forms.TextBox();
            this.txtWIFIPass = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.btnSaveNetSettingsAll = new System.Windows.Forms.Button();
            this.btnReadNetSettingsAll = new System.Windows.Forms.Button();
            this.tabBT = new System.Windows.Forms.TabPage();
            this.btnBTTest = new System.Windows.Forms.Button();
            this.cbAllowBT = new System.Windows.Forms.CheckBox();
            this.btnUnpairAll = new System.Windows.Forms.Button();
            this.btnSaveBTSettings = new System.Windows.Forms.Button();
            this.btnReadBTSettings = new System.Windows.Forms.Button();
            this.txtBTPass = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tabGPRS = new System.Windows.Forms.TabPage();
            this.btnGPRS_Test = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.txtGPRS_Password = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.btnReadGPRS = new System.Windows.Forms.Button();
            this.txtGPRS_Signal = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.txtGPRS_Username = new System.Windows.Forms.TextBox();
            this.txtGPRS_APN = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.tabReg = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtAESKey = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtVATNum = new System.Windows.Forms.TextBox();
            this.btnConfirmRegister = new System.Windows.Forms.Button();
            this.btnSaveRegFD = new System.Windows.Forms.Button();
            this.btnReadRegFD = new System.Windows.Forms.Button();
            this.lblBt = new System.Windows.Forms.Label();
            this.rbLangEN = new System.Windows.Forms.RadioButton();
            this.rbLangGR = new System.Windows.Forms.RadioButton();
            this.label17 = new System.Windows.Forms.Label();
            this.tsCmbPorts = new System.Windows.Forms.ComboBox();
            this.tsCmbBaud = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.btnFindDevice = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.lblWIFI = new System.Windows.Forms.Label();
            this.lblLan = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblAppVer = new System.Windows.Forms.Label();
            this.tabZFP.SuspendLayout();
            this.tabNetwork.SuspendLayout();
            this.grpServerAddress.SuspendLayout();
            this.grpCommunication.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSocket)).BeginInit();
            this.grpLAN.SuspendLayout();
            this.grpWIFI.SuspendLayout();
            this.tabBT.SuspendLayout();
            this.tabGPRS.SuspendLayout();
            this.tabReg.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabZFP
            // 
            this.tabZFP.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabZFP.Controls.Add(this.tabNetwork);
            this.tabZFP.Controls.Add(this.tabBT);
            this.tabZFP.Controls.Add(this.tabGPRS);
            this.tabZFP.Controls.Add(this.tabReg);
            this.tabZFP.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.tabZFP.Location = new System.Drawing.Point(5, 34);
            this.tabZFP.Name = "tabZFP";
            this.tabZFP.SelectedIndex = 0;
            this.tabZFP.Size = new System.Drawing.Size(530, 651);
            this.tabZFP.TabIndex = 1;
            // 
            // tabNetwork
            // 
            this.tabNetwork.BackColor = System.Drawing.Color.White;
            this.tabNetwork.Controls.Add(this.grpServerAddress);
            this.tabNetwork.Controls.Add(this.grpCommunication);
            this.tabNetwork.Controls.Add(this.grpLAN);
            this.tabNetwork.Controls.Add(this.grpWIFI);
            this.tabNetwork.Controls.Add(this.btnSaveNetSettingsAll);
            this.tabNetwork.Controls.Add(this.btnReadNetSettingsAll);
            this.tabNetwork.Location = new System.Drawing.Point(4, 24);
            this.tabNetwork.Name = "tabNetwork";
            this.tabNetwork.Padding = new System.Windows.Forms.Padding(3);
            this.tabNetwork.Size = new System.Drawing.Size(522, 623);
            this.tabNetwork.TabIndex = 1;
            this.tabNetwork.Text = "Network settings";
            // 
            // grpServerAddress
            // 
            this.grpServerAddress.Controls.Add(this.label22);
            this.grpServerAddress.Controls.Add(this.label19);
            this.grpServerAddress.Controls.Add(this.txtQRServerAddress);
            this.grpServerAddress.Controls.Add(this.txtServerAddress);
            this.grpServerAddress.Location = new System.Drawing.Point(3, 474);
            this.grpServerAddress.Name = "grpServerAddress";
            this.grpServerAddress.Size = new System.Drawing.Size(515, 101);
            this.grpServerAddress.TabIndex = 76;
            this.grpServerAddress.TabStop = false;
            this.grpServerAddress.Text = "Server addresses";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(13, 68);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(23, 15);
            this.label22.TabIndex = 3;
            this.label22.Text = "QR";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(13, 25);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(24, 15);
            this.label19.TabIndex = 2;
            this.label19.Text = "Tax";
            // 
            // txtQRServerAddress
            // 
            this.txtQRServerAddress.Location = new System.Drawing.Point(58, 65);
            this.txtQRServerAddress.MaxLength = 64;
            this.txtQRServerAddress.Name = "txtQRServerAddress";
            this.txtQRServerAddress.Size = new System.Drawing.Size(451, 23);
            this.txtQRServerAddress.TabIndex = 1;
            this.txtQRServerAddress.Text = "http://";
            // 
            // txtServerAddress
            // 
            this.txtServerAddress.Location = new System.Drawing.Point(58, 22);
            this.txtServerAddress.MaxLength = 100;
            this.txtServerAddress.Name = "txtServerAddress";
            this.txtServerAddress.Size = new System.Drawing.Size(451, 23);
            this.txtServerAddress.TabIndex = 0;
            this.txtServerAddress.Text = "http://";
            // 
            // grpCommunication
            // 
            this.grpCommunication.Controls.Add(this.cbNoPassForComm);
            this.grpCommunication.Controls.Add(this.rbWiFi);
            this.grpCommunication.Controls.Add(this.label3);
            this.grpCommunication.Controls.Add(this.rbLan);
            this.grpCommunication.Controls.Add(this.label15);
            this.grpCommunication.Controls.Add(this.label4);
            this.grpCommunication.Controls.Add(this.cbAllowCommunication);
            this.grpCommunication.Controls.Add(this.nudSocket);
            this.grpCommunication.Controls.Add(this.txtLanPass);
            this.grpCommunication.Controls.Add(this.label11);
            this.grpCommunication.Controls.Add(this.label2);
            this.grpCommunication.Controls.Add(this.label10);
            this.grpCommunication.Controls.Add(this.textBox17);
            this.grpCommunication.Location = new System.Drawing.Point(3, 288);
            this.grpCommunication.Name = "grpCommunication";
            this.grpCommunication.Size = new System.Drawing.Size(515, 180);
            this.grpCommunication.TabIndex = 82;
            this.grpCommunication.TabStop = false;
            this.grpCommunication.Text = "Communication";
            // 
            // cbNoPassForComm
            // 
            this.cbNoPassForComm.AutoSize = true;
            this.cbNoPassForComm.Location = new System.Drawing.Point(365, 112);
            this.cbNoPassForComm.Name = "cbNoPassForComm";
            this.cbNoPassForComm.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.cbNoPassForComm.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbNoPassForComm.Size = new System.Drawing.Size(95, 24);
            this.cbNoPassForComm.TabIndex = 57;
            this.cbNoPassForComm.Text = "No Password";
            this.cbNoPassForComm.UseVisualStyleBackColor = true;
            this.cbNoPassForComm.CheckedChanged += new System.EventHandler(this.cbNoPassForComm_CheckedChanged);
            // 
            // rbWiFi
            // 
            this.rbWiFi.AutoSize = true;
            this.rbWiFi.Location = new System.Drawing.Point(257, 22);
            this.rbWiFi.Name = "rbWiFi";
            this.rbWiFi.Size = new System.Drawing.Size(48, 19);
            this.rbWiFi.TabIndex = 1;
            this.rbWiFi.TabStop = true;
            this.rbWiFi.Text = "WiFi";
            this.rbWiFi.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(105, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 15);
            this.label3.TabIndex = 56;
            this.label3.Text = "Interface";
            // 
            // rbLan
            // 
            this.rbLan.AutoSize = true;
            this.rbLan.Location = new System.Drawing.Point(179, 22);
            this.rbLan.Name = "rbLan";
            this.rbLan.Size = new System.Drawing.Size(48, 19);
            this.rbLan.TabIndex = 0;
            this.rbLan.TabStop = true;
            this.rbLan.Text = "LAN";
            this.rbLan.UseVisualStyleBackColor = true;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(267, 151);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(58, 15);
            this.label15.TabIndex = 5;
            this.label15.Text = "(seconds)";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(59, 151);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 15);
            this.label4.TabIndex = 52;
            this.label4.Text = "Auto close socket";
            // 
            // cbAllowCommunication
            // 
            this.cbAllowCommunication.AutoSize = true;
            this.cbAllowCommunication.Location = new System.Drawing.Point(179, 47);
            this.cbAllowCommunication.Name = "cbAllowCommunication";
            this.cbAllowCommunication.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.cbAllowCommunication.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbAllowCommunication.Size = new System.Drawing.Size(134, 24);
            this.cbAllowCommunication.TabIndex = 2;
            this.cbAllowCommunication.Text = "LAN/Wi-Fi Autostart";
            this.cbAllowCommunication.UseVisualStyleBackColor = true;
            // 
            // nudSocket
            // 
            this.nudSocket.Location = new System.Drawing.Point(180, 149);
            this.nudSocket.Maximum = new decimal(new int[] {
            7200,
            0,
            0,
            0});
            this.nudSocket.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudSocket.Name = "nudSocket";
            this.nudSocket.Size = new System.Drawing.Size(81, 23);
            this.nudSocket.TabIndex = 4;
            this.nudSocket.Value = new decimal(new int[] {
            180,
            0,
            0,
            0});
            // 
            // txtLanPass
            // 
            this.txtLanPass.Location = new System.Drawing.Point(180, 113);
            this.txtLanPass.Margin = new System.Windows.Forms.Padding(20, 10, 10, 10);
            this.txtLanPass.Name = "txtLanPass";
            this.txtLanPass.Size = new System.Drawing.Size(177, 23);
            this.txtLanPass.TabIndex = 3;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Segoe UI", 7F);
            this.label11.Location = new System.Drawing.Point(229, 83);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(98, 12);
            this.label11.TabIndex = 55;
            this.label11.Text = "(cannot be changed)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(42, 116);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(117, 15);
            this.label2.TabIndex = 44;
            this.label2.Text = "LAN / WiFi password";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(107, 80);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(52, 15);
            this.label10.TabIndex = 52;
            this.label10.Text = "TCP port";
            // 
            // textBox17
            // 
            this.textBox17.Location = new System.Drawing.Point(179, 77);
            this.textBox17.Name = "textBox17";
            this.textBox17.ReadOnly = true;
            this.textBox17.Size = new System.Drawing.Size(40, 23);
            this.textBox17.TabIndex = 53;
            this.textBox17.Text = "8000";
            // 
            // grpLAN
            // 
            this.grpLAN.Controls.Add(this.btnLANTest);
            this.grpLAN.Controls.Add(this.label12);
            this.grpLAN.Controls.Add(this.txtGate4);
            this.grpLAN.Controls.Add(this.txtGate3);
            this.grpLAN.Controls.Add(this.txtGate2);
            this.grpLAN.Controls.Add(this.txtGate1);
            this.grpLAN.Controls.Add(this.label7);
            this.grpLAN.Controls.Add(this.label1);
            this.grpLAN.Controls.Add(this.txtDNS4);
            this.grpLAN.Controls.Add(this.txtDNS3);
            this.grpLAN.Controls.Add(this.txtDNS2);
            this.grpLAN.Controls.Add(this.txtDNS1);
            this.grpLAN.Controls.Add(this.txtMask4);
            this.grpLAN.Controls.Add(this.txtMask3);
            this.grpLAN.Controls.Add(this.txtMask2);
            this.grpLAN.Controls.Add(this.txtMask1);
            this.grpLAN.Controls.Add(this.txtIP4);
            this.grpLAN.Controls.Add(this.txtIP3);
            this.grpLAN.Controls.Add(this.txtIP2);
            this.grpLAN.Controls.Add(this.txtIP1);
            this.grpLAN.Controls.Add(this.label6);
            this.grpLAN.Controls.Add(this.cbDHCP);
            this.grpLAN.Location = new System.Drawing.Point(3, 6);
            this.grpLAN.Name = "grpLAN";
            this.grpLAN.Padding = new System.Windows.Forms.Padding(0);
            this.grpLAN.Size = new System.Drawing.Size(515, 164);
            this.grpLAN.TabIndex = 58;
            this.grpLAN.TabStop = false;
            this.grpLAN.Text = "LAN";
            // 
            // btnLANTest
            // 
            this.btnLANTest.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnLANTest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLANTest.Font = new System.Drawing.Font("Arial", 10F);
            this.btnLANTest.Location = new System.Drawing.Point(386, 123);
            this.btnLANTest.Margin = new System.Windows.Forms.Padding(0);
            this.btnLANTest.Name = "btnLANTest";
            this.btnLANTest.Size = new System.Drawing.Size(99, 26);
            this.btnLANTest.TabIndex = 17;
            this.btnLANTest.Text = "Test";
            this.btnLANTest.UseVisualStyleBackColor = true;
            this.btnLANTest.Click += new System.EventHandler(this.btnLANTest_Click_2);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(93, 100);
            this.label12.Margin = new System.Windows.Forms.Padding(75, 0, 3, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(52, 15);
            this.label12.TabIndex = 59;
            this.label12.Text = "Gateway";
            // 
            // txtGate4
            // 
            this.txtGate4.Location = new System.Drawing.Point(317, 97);
            this.txtGate4.MaxLength = 3;
            this.txtGate4.Name = "txtGate4";
            this.txtGate4.Size = new System.Drawing.Size(40, 23);
            this.txtGate4.TabIndex = 12;
            // 
            // txtGate3
            // 
            this.txtGate3.Location = new System.Drawing.Point(271, 97);
            this.txtGate3.MaxLength = 3;
            this.txtGate3.Name = "txtGate3";
            this.txtGate3.Size = new System.Drawing.Size(40, 23);
            this.txtGate3.TabIndex = 11;
            // 
            // txtGate2
            // 
            this.txtGate2.Location = new System.Drawing.Point(225, 97);
            this.txtGate2.MaxLength = 3;
            this.txtGate2.Name = "txtGate2";
            this.txtGate2.Size = new System.Drawing.Size(40, 23);
            this.txtGate2.TabIndex = 10;
            // 
            // txtGate1
            // 
            this.txtGate1.Location = new System.Drawing.Point(179, 97);
            this.txtGate1.MaxLength = 3;
            this.txtGate1.Name = "txtGate1";
            this.txtGate1.Size = new System.Drawing.Size(40, 23);
            this.txtGate1.TabIndex = 9;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(93, 129);
            this.label7.Margin = new System.Windows.Forms.Padding(75, 0, 3, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(30, 15);
            this.label7.TabIndex = 58;
            this.label7.Text = "DNS";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(93, 71);
            this.label1.Margin = new System.Windows.Forms.Padding(75, 0, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(75, 15);
            this.label1.TabIndex = 57;
            this.label1.Text = "Subnet mask";
            // 
            // txtDNS4
            // 
            this.txtDNS4.Location = new System.Drawing.Point(317, 126);
            this.txtDNS4.MaxLength = 3;
            this.txtDNS4.Name = "txtDNS4";
            this.txtDNS4.Size = new System.Drawing.Size(40, 23);
            this.txtDNS4.TabIndex = 16;
            // 
            // txtDNS3
            // 
            this.txtDNS3.Location = new System.Drawing.Point(271, 126);
            this.txtDNS3.MaxLength = 3;
            this.txtDNS3.Name = "txtDNS3";
            this.txtDNS3.Size = new System.Drawing.Size(40, 23);
            this.txtDNS3.TabIndex = 15;
            // 
            // txtDNS2
            // 
            this.txtDNS2.Location = new System.Drawing.Point(225, 126);
            this.txtDNS2.MaxLength = 3;
            this.txtDNS2.Name = "txtDNS2";
            this.txtDNS2.Size = new System.Drawing.Size(40, 23);
            this.txtDNS2.TabIndex = 14;
            // 
            // txtDNS1
            // 
            this.txtDNS1.Location = new System.Drawing.Point(179, 126);
            this.txtDNS1.MaxLength = 3;
            this.txtDNS1.Name = "txtDNS1";
            this.txtDNS1.Size = new System.Drawing.Size(40, 23);
            this.txtDNS1.TabIndex = 13;
            // 
            // txtMask4
            // 
            this.txtMask4.Location = new System.Drawing.Point(317, 68);
            this.txtMask4.MaxLength = 3;
            this.txtMask4.Name = "txtMask4";
            this.txtMask4.Size = new System.Drawing.Size(40, 23);
            this.txtMask4.TabIndex = 8;
            // 
            // txtMask3
            // 
            this.txtMask3.Location = new System.Drawing.Point(271, 68);
            this.txtMask3.MaxLength = 3;
            this.txtMask3.Name = "txtMask3";
            this.txtMask3.Size = new System.Drawing.Size(40, 23);
            this.txtMask3.TabIndex = 7;
            // 
            // txtMask2
            // 
            this.txtMask2.Location = new System.Drawing.Point(225, 68);
            this.txtMask2.MaxLength = 3;
            this.txtMask2.Name = "txtMask2";
            this.txtMask2.Size = new System.Drawing.Size(40, 23);
            this.txtMask2.TabIndex = 6;
            // 
            // txtMask1
            // 
            this.txtMask1.Location = new System.Drawing.Point(179, 68);
            this.txtMask1.MaxLength = 3;
            this.txtMask1.Name = "txtMask1";
            this.txtMask1.Size = new System.Drawing.Size(40, 23);
            this.txtMask1.TabIndex = 5;
            // 
            // txtIP4
            // 
            this.txtIP4.Location = new System.Drawing.Point(317, 40);
            this.txtIP4.MaxLength = 3;
            this.txtIP4.Name = "txtIP4";
            this.txtIP4.Size = new System.Drawing.Size(40, 23);
            this.txtIP4.TabIndex = 4;
            this.txtIP4.TextChanged += new System.EventHandler(this.txtIP4_TextChanged_2);
            // 
            // txtIP3
            // 
            this.txtIP3.Location = new System.Drawing.Point(271, 40);
            this.txtIP3.MaxLength = 3;
            this.txtIP3.Name = "txtIP3";
            this.txtIP3.Size = new System.Drawing.Size(40, 23);
            this.txtIP3.TabIndex = 3;
            this.txtIP3.TextChanged += new System.EventHandler(this.txtIP3_TextChanged_2);
            // 
            // txtIP2
            // 
            this.txtIP2.Location = new System.Drawing.Point(225, 40);
            this.txtIP2.MaxLength = 3;
            this.txtIP2.Name = "txtIP2";
            this.txtIP2.Size = new System.Drawing.Size(40, 23);
            this.txtIP2.TabIndex = 2;
            this.txtIP2.TextChanged += new System.EventHandler(this.txtIP2_TextChanged_1);
            // 
            // txtIP1
            // 
            this.txtIP1.Location = new System.Drawing.Point(179, 40);
            this.txtIP1.MaxLength = 3;
            this.txtIP1.Name = "txtIP1";
            this.txtIP1.Size = new System.Drawing.Size(40, 23);
            this.txtIP1.TabIndex = 1;
            this.txtIP1.TextChanged += new System.EventHandler(this.txtIP1_TextChanged_2);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(93, 43);
            this.label6.Margin = new System.Windows.Forms.Padding(75, 0, 3, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 15);
            this.label6.TabIndex = 33;
            this.label6.Text = "IP";
            // 
            // cbDHCP
            // 
            this.cbDHCP.AutoSize = true;
            this.cbDHCP.Location = new System.Drawing.Point(179, 15);
            this.cbDHCP.Margin = new System.Windows.Forms.Padding(3, 50, 3, 3);
            this.cbDHCP.Name = "cbDHCP";
            this.cbDHCP.Size = new System.Drawing.Size(58, 19);
            this.cbDHCP.TabIndex = 0;
            this.cbDHCP.Text = "DHCP";
            this.cbDHCP.UseVisualStyleBackColor = true;
            this.cbDHCP.CheckedChanged += new System.EventHandler(this.cbDHCP_CheckedChanged_1);
            // 
            // grpWIFI
            // 
            this.grpWIFI.Controls.Add(this.btnWIFITest);
            this.grpWIFI.Controls.Add(this.btnScanWifi);
            this.grpWIFI.Controls.Add(this.txtWIFIName);
            this.grpWIFI.Controls.Add(this.txtWIFIPass);
            this.grpWIFI.Controls.Add(this.label13);
            this.grpWIFI.Controls.Add(this.label14);
            this.grpWIFI.Location = new System.Drawing.Point(3, 176);
            this.grpWIFI.Name = "grpWIFI";
            this.grpWIFI.Size = new System.Drawing.Size(515, 106);
            this.grpWIFI.TabIndex = 80;
            this.grpWIFI.TabStop = false;
            this.grpWIFI.Text = "Wi-Fi";
            // 
            // btnWIFITest
            // 
            this.btnWIFITest.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnWIFITest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWIFITest.Font = new System.Drawing.Font("Arial", 10F);
            this.btnWIFITest.Location = new System.Drawing.Point(386, 64);
            this.btnWIFITest.Margin = new System.Windows.Forms.Padding(0);
            this.btnWIFITest.Name = "btnWIFITest";
            this.btnWIFITest.Size = new System.Drawing.Size(99, 26);
            this.btnWIFITest.TabIndex = 3;
            this.btnWIFITest.Text = "Test";
            this.btnWIFITest.UseVisualStyleBackColor = true;
            this.btnWIFITest.Click += new System.EventHandler(this.btnWIFITest_Click_1);
            // 
            // btnScanWifi
            // 
            this.btnScanWifi.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnScanWifi.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnScanWifi.Font = new System.Drawing.Font("Arial", 10F);
            this.btnScanWifi.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnScanWifi.Location = new System.Drawing.Point(386, 32);
            this.btnScanWifi.Margin = new System.Windows.Forms.Padding(0);
            this.btnScanWifi.Name = "btnScanWifi";
            this.btnScanWifi.Size = new System.Drawing.Size(99, 26);
            this.btnScanWifi.TabIndex = 2;
            this.btnScanWifi.Text = "Scan";
            this.btnScanWifi.UseVisualStyleBackColor = true;
            this.btnScanWifi.Click += new System.EventHandler(this.btnScanWifi_Click_1);
            // 
            // txtWIFIName
            // 
            this.txtWIFIName.Location = new System.Drawing.Point(180, 32);
            this.txtWIFIName.MaxLength = 999;
            this.txtWIFIName.Name = "txtWIFIName";
            this.txtWIFIName.Size = new System.Drawing.Size(185, 23);
            this.txtWIFIName.TabIndex = 0;
            // 
            // txtWIFIPass
            // 
            this.txtWIFIPass.Location = new System.Drawing.Point(180, 61);
            this.txtWIFIPass.MaxLength = 999;
            this.txtWIFIPass.Name = "txtWIFIPass";
            this.txtWIFIPass.Size = new System.Drawing.Size(185, 23);
            this.txtWIFIPass.TabIndex = 1;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(40, 64);
            this.label13.Margin = new System.Windows.Forms.Padding(75, 0, 3, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(57, 15);
            this.label13.TabIndex = 57;
            this.label13.Text = "Password";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(40, 35);
            this.label14.Margin = new System.Windows.Forms.Padding(75, 0, 3, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(119, 15);
            this.label14.TabIndex = 56;
            this.label14.Text = "Network name (SSID)";
            // 
            // btnSaveNetSettingsAll
            // 
            this.btnSaveNetSettingsAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSaveNetSettingsAll.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnSaveNetSettingsAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveNetSettingsAll.Font = new System.Drawing.Font("Arial", 10F);
            this.btnSaveNetSettingsAll.Location = new System.Drawing.Point(325, 584);
            this.btnSaveNetSettingsAll.Margin = new System.Windows.Forms.Padding(0);
            this.btnSaveNetSettingsAll.Name = "btnSaveNetSettingsAll";
            this.btnSaveNetSettingsAll.Size = new System.Drawing.Size(163, 31);
            this.btnSaveNetSettingsAll.TabIndex = 78;
            this.btnSaveNetSettingsAll.Text = "Save";
            this.btnSaveNetSettingsAll.UseVisualStyleBackColor = true;
            this.btnSaveNetSettingsAll.Click += new System.EventHandler(this.btnSaveNetSettingsAll_Click_1);
            // 
            // btnReadNetSettingsAll
            // 
            this.btnReadNetSettingsAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnReadNetSettingsAll.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnReadNetSettingsAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReadNetSettingsAll.Font = new System.Drawing.Font("Arial", 10F);
            this.btnReadNetSettingsAll.Location = new System.Drawing.Point(35, 584);
            this.btnReadNetSettingsAll.Margin = new System.Windows.Forms.Padding(50, 0, 0, 0);
            this.btnReadNetSettingsAll.Name = "btnReadNetSettingsAll";
            this.btnReadNetSettingsAll.Size = new System.Drawing.Size(163, 31);
            this.btnReadNetSettingsAll.TabIndex = 77;
            this.btnReadNetSettingsAll.Text = "Read";
            this.btnReadNetSettingsAll.UseVisualStyleBackColor = true;
            this.btnReadNetSettingsAll.Click += new System.EventHandler(this.btnReadNetSettingsAll_Click_1);
            // 
            // tabBT
            // 
            this.tabBT.BackColor = System.Drawing.Color.White;
            this.tabBT.Controls.Add(this.btnBTTest);
            this.tabBT.Controls.Add(this.cbAllowBT);
            this.tabBT.Controls.Add(this.btnUnpairAll);
            this.tabBT.Controls.Add(this.btnSaveBTSettings);
            this.tabBT.Controls.Add(this.btnReadBTSettings);
            this.tabBT.Controls.Add(this.txtBTPass);
            this.tabBT.Controls.Add(this.label9);
            this.tabBT.Location = new System.Drawing.Point(4, 24);
            this.tabBT.Name = "tabBT";
            this.tabBT.Padding = new System.Windows.Forms.Padding(3);
            this.tabBT.Size = new System.Drawing.Size(522, 623);
            this.tabBT.TabIndex = 3;
            this.tabBT.Text = "Bluetooth settings";
            // 
            // btnBTTest
            // 
            this.btnBTTest.Enabled = false;
            this.btnBTTest.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnBTTest.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBTTest.Font = new System.Drawing.Font("Arial", 10F);
            this.btnBTTest.Location = new System.Drawing.Point(396, 83);
            this.btnBTTest.Margin = new System.Windows.Forms.Padding(0);
            this.btnBTTest.Name = "btnBTTest";
            this.btnBTTest.Size = new System.Drawing.Size(82, 26);
            this.btnBTTest.TabIndex = 49;
            this.btnBTTest.Text = "Test";
            this.btnBTTest.UseVisualStyleBackColor = true;
            this.btnBTTest.Click += new System.EventHandler(this.btnBTTest_Click);
            // 
            // cbAllowBT
            // 
            this.cbAllowBT.AutoSize = true;
            this.cbAllowBT.Enabled = false;
            this.cbAllowBT.Location = new System.Drawing.Point(354, 52);
            this.cbAllowBT.Name = "cbAllowBT";
            this.cbAllowBT.Size = new System.Drawing.Size(144, 19);
            this.cbAllowBT.TabIndex = 1;
            this.cbAllowBT.Text = "Allow communication";
            this.cbAllowBT.UseVisualStyleBackColor = true;
            // 
            // btnUnpairAll
            // 
            this.btnUnpairAll.Enabled = false;
            this.btnUnpairAll.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnUnpairAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUnpairAll.Font = new System.Drawing.Font("Arial", 10F);
            this.btnUnpairAll.Location = new System.Drawing.Point(396, 119);
            this.btnUnpairAll.Margin = new System.Windows.Forms.Padding(0);
            this.btnUnpairAll.Name = "btnUnpairAll";
            this.btnUnpairAll.Size = new System.Drawing.Size(82, 26);
            this.btnUnpairAll.TabIndex = 2;
            this.btnUnpairAll.Text = "Unpair";
            this.btnUnpairAll.UseVisualStyleBackColor = true;
            // 
            // btnSaveBTSettings
            // 
            this.btnSaveBTSettings.Enabled = false;
            this.btnSaveBTSettings.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnSaveBTSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveBTSettings.Font = new System.Drawing.Font("Arial", 10F);
            this.btnSaveBTSettings.Location = new System.Drawing.Point(278, 83);
            this.btnSaveBTSettings.Margin = new System.Windows.Forms.Padding(0);
            this.btnSaveBTSettings.Name = "btnSaveBTSettings";
            this.btnSaveBTSettings.Size = new System.Drawing.Size(70, 26);
            this.btnSaveBTSettings.TabIndex = 4;
            this.btnSaveBTSettings.Text = "Save";
            this.btnSaveBTSettings.UseVisualStyleBackColor = true;
            // 
            // btnReadBTSettings
            // 
            this.btnReadBTSettings.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnReadBTSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReadBTSettings.Font = new System.Drawing.Font("Arial", 10F);
            this.btnReadBTSettings.Location = new System.Drawing.Point(163, 83);
            this.btnReadBTSettings.Margin = new System.Windows.Forms.Padding(0);
            this.btnReadBTSettings.Name = "btnReadBTSettings";
            this.btnReadBTSettings.Size = new System.Drawing.Size(70, 26);
            this.btnReadBTSettings.TabIndex = 3;
            this.btnReadBTSettings.Text = "Read";
            this.btnReadBTSettings.UseVisualStyleBackColor = true;
            this.btnReadBTSettings.Click += new System.EventHandler(this.button3_Click);
            // 
            // txtBTPass
            // 
            this.txtBTPass.Enabled = false;
            this.txtBTPass.Location = new System.Drawing.Point(163, 50);
            this.txtBTPass.MaxLength = 100;
            this.txtBTPass.Name = "txtBTPass";
            this.txtBTPass.Size = new System.Drawing.Size(185, 23);
            this.txtBTPass.TabIndex = 0;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(-34, 3);
            this.label9.Margin = new System.Windows.Forms.Padding(75, 0, 3, 0);
            this.label9.Name = "label9";
            this.label9.Padding = new System.Windows.Forms.Padding(75, 50, 0, 20);
            this.label9.Size = new System.Drawing.Size(187, 85);
            this.label9.TabIndex = 40;
            this.label9.Text = "Bluetooth Password";
            // 
            // tabGPRS
            // 
            this.tabGPRS.Controls.Add(this.btnGPRS_Test);
            this.tabGPRS.Controls.Add(this.label8);
            this.tabGPRS.Controls.Add(this.txtGPRS_Password);
            this.tabGPRS.Controls.Add(this.label16);
            this.tabGPRS.Controls.Add(this.button2);
            this.tabGPRS.Controls.Add(this.btnReadGPRS);
            this.tabGPRS.Controls.Add(this.txtGPRS_Signal);
            this.tabGPRS.Controls.Add(this.label20);
            this.tabGPRS.Controls.Add(this.txtGPRS_Username);
            this.tabGPRS.Controls.Add(this.txtGPRS_APN);
            this.tabGPRS.Controls.Add(this.label21);
            this.tabGPRS.Location = new System.Drawing.Point(4, 24);
            this.tabGPRS.Name = "tabGPRS";
            this.tabGPRS.Padding = new System.Windows.Forms.Padding(3);
            this.tabGPRS.Size = new System.Drawing.Size(522, 623);
            this.tabGPRS.TabIndex = 4;
            this.tabGPRS.Text = "GPRS settings";
            this.tabGPRS.UseVisualStyleBackColor = true;
            // 
            // btnGPRS_Test
            // 
            this.btnGPRS_Test.Enabled = false;
            this.btnGPRS_Test.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnGPRS_Test.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGPRS_Test.Font = new System.Drawing.Font("Arial", 10F);
            this.btnGPRS_Test.Location = new System.Drawing.Point(406, 99);
            this.btnGPRS_Test.Margin = new System.Windows.Forms.Padding(0);
            this.btnGPRS_Test.Name = "btnGPRS_Test";
            this.btnGPRS_Test.Size = new System.Drawing.Size(70, 26);
            this.btnGPRS_Test.TabIndex = 55;
            this.btnGPRS_Test.Text = "Test";
            this.btnGPRS_Test.UseVisualStyleBackColor = true;
            this.btnGPRS_Test.Click += new System.EventHandler(this.button1_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(18, 119);
            this.label8.Margin = new System.Windows.Forms.Padding(75, 0, 3, 0);
            this.label8.Name = "label8";
            this.label8.Padding = new System.Windows.Forms.Padding(75, 0, 0, 0);
            this.label8.Size = new System.Drawing.Size(132, 15);
            this.label8.TabIndex = 58;
            this.label8.Text = "Password";
            // 
            // txtGPRS_Password
            // 
            this.txtGPRS_Password.Enabled = false;
            this.txtGPRS_Password.Location = new System.Drawing.Point(189, 116);
            this.txtGPRS_Password.MaxLength = 3;
            this.txtGPRS_Password.Name = "txtGPRS_Password";
            this.txtGPRS_Password.Size = new System.Drawing.Size(178, 23);
            this.txtGPRS_Password.TabIndex = 42;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(18, 90);
            this.label16.Margin = new System.Windows.Forms.Padding(75, 0, 3, 0);
            this.label16.Name = "label16";
            this.label16.Padding = new System.Windows.Forms.Padding(75, 0, 0, 20);
            this.label16.Size = new System.Drawing.Size(135, 35);
            this.label16.TabIndex = 56;
            this.label16.Text = "Username";
            // 
            // button2
            // 
            this.button2.Enabled = false;
            this.button2.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Font = new System.Drawing.Font("Arial", 10F);
            this.button2.Location = new System.Drawing.Point(297, 159);
            this.button2.Margin = new System.Windows.Forms.Padding(0);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(70, 26);
            this.button2.TabIndex = 52;
            this.button2.Text = "Save";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnReadGPRS
            // 
            this.btnReadGPRS.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnReadGPRS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReadGPRS.Font = new System.Drawing.Font("Arial", 10F);
            this.btnReadGPRS.Location = new System.Drawing.Point(189, 159);
            this.btnReadGPRS.Margin = new System.Windows.Forms.Padding(0);
            this.btnReadGPRS.Name = "btnReadGPRS";
            this.btnReadGPRS.Size = new System.Drawing.Size(70, 26);
            this.btnReadGPRS.TabIndex = 51;
            this.btnReadGPRS.Text = "Read";
            this.btnReadGPRS.UseVisualStyleBackColor = true;
            this.btnReadGPRS.Click += new System.EventHandler(this.btnReadGPRS_Click);
            // 
            // txtGPRS_Signal
            // 
            this.txtGPRS_Signal.Enabled = false;
            this.txtGPRS_Signal.Location = new System.Drawing.Point(448, 59);
            this.txtGPRS_Signal.Name = "txtGPRS_Signal";
            this.txtGPRS_Signal.ReadOnly = true;
            this.txtGPRS_Signal.Size = new System.Drawing.Size(56, 23);
            this.txtGPRS_Signal.TabIndex = 53;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(403, 63);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(39, 15);
            this.label20.TabIndex = 50;
            this.label20.Text = "Signal";
            // 
            // txtGPRS_Username
            // 
            this.txtGPRS_Username.Enabled = false;
            this.txtGPRS_Username.Location = new System.Drawing.Point(189, 87);
            this.txtGPRS_Username.MaxLength = 3;
            this.txtGPRS_Username.Name = "txtGPRS_Username";
            this.txtGPRS_Username.Size = new System.Drawing.Size(178, 23);
            this.txtGPRS_Username.TabIndex = 38;
            // 
            // txtGPRS_APN
            // 
            this.txtGPRS_APN.Enabled = false;
            this.txtGPRS_APN.Location = new System.Drawing.Point(189, 59);
            this.txtGPRS_APN.MaxLength = 3;
            this.txtGPRS_APN.Name = "txtGPRS_APN";
            this.txtGPRS_APN.Size = new System.Drawing.Size(178, 23);
            this.txtGPRS_APN.TabIndex = 34;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(18, 62);
            this.label21.Margin = new System.Windows.Forms.Padding(75, 0, 3, 0);
            this.label21.Name = "label21";
            this.label21.Padding = new System.Windows.Forms.Padding(75, 0, 0, 20);
            this.label21.Size = new System.Drawing.Size(106, 35);
            this.label21.TabIndex = 33;
            this.label21.Text = "APN";
            // 
            // tabReg
            // 
            this.tabReg.Controls.Add(this.groupBox1);
            this.tabReg.Controls.Add(this.groupBox2);
            this.tabReg.Controls.Add(this.btnConfirmRegister);
            this.tabReg.Controls.Add(this.btnSaveRegFD);
            this.tabReg.Controls.Add(this.btnReadRegFD);
            this.tabReg.Location = new System.Drawing.Point(4, 24);
            this.tabReg.Name = "tabReg";
            this.tabReg.Padding = new System.Windows.Forms.Padding(3);
            this.tabReg.Size = new System.Drawing.Size(522, 623);
            this.tabReg.TabIndex = 5;
            this.tabReg.Text = "Register";
            this.tabReg.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtAESKey);
            this.groupBox1.Location = new System.Drawing.Point(29, 28);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(462, 59);
            this.groupBox1.TabIndex = 72;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "AES Key";
            // 
            // txtAESKey
            // 
            this.txtAESKey.Location = new System.Drawing.Point(6, 22);
            this.txtAESKey.MaxLength = 64;
            this.txtAESKey.Name = "txtAESKey";
            this.txtAESKey.Size = new System.Drawing.Size(449, 23);
            this.txtAESKey.TabIndex = 61;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtVATNum);
            this.groupBox2.Location = new System.Drawing.Point(29, 93);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(462, 60);
            this.groupBox2.TabIndex = 73;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "VAT";
            // 
            // txtVATNum
            // 
            this.txtVATNum.Location = new System.Drawing.Point(6, 22);
            this.txtVATNum.MaxLength = 9;
            this.txtVATNum.Name = "txtVATNum";
            this.txtVATNum.Size = new System.Drawing.Size(449, 23);
            this.txtVATNum.TabIndex = 60;
            // 
            // btnConfirmRegister
            // 
            this.btnConfirmRegister.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnConfirmRegister.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConfirmRegister.Font = new System.Drawing.Font("Arial", 10F);
            this.btnConfirmRegister.Location = new System.Drawing.Point(335, 162);
            this.btnConfirmRegister.Margin = new System.Windows.Forms.Padding(0);
            this.btnConfirmRegister.Name = "btnConfirmRegister";
            this.btnConfirmRegister.Size = new System.Drawing.Size(157, 26);
            this.btnConfirmRegister.TabIndex = 66;
            this.btnConfirmRegister.Text = "Register";
            this.btnConfirmRegister.UseVisualStyleBackColor = true;
            this.btnConfirmRegister.Visible = false;
            this.btnConfirmRegister.Click += new System.EventHandler(this.btnConfirmRegister_Click);
            // 
            // btnSaveRegFD
            // 
            this.btnSaveRegFD.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnSaveRegFD.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveRegFD.Font = new System.Drawing.Font("Arial", 10F);
            this.btnSaveRegFD.Location = new System.Drawing.Point(136, 162);
            this.btnSaveRegFD.Margin = new System.Windows.Forms.Padding(0);
            this.btnSaveRegFD.Name = "btnSaveRegFD";
            this.btnSaveRegFD.Size = new System.Drawing.Size(70, 26);
            this.btnSaveRegFD.TabIndex = 64;
            this.btnSaveRegFD.Text = "Save";
            this.btnSaveRegFD.UseVisualStyleBackColor = true;
            this.btnSaveRegFD.Click += new System.EventHandler(this.btnSaveRegFD_Click);
            // 
            // btnReadRegFD
            // 
            this.btnReadRegFD.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnReadRegFD.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReadRegFD.Font = new System.Drawing.Font("Arial", 10F);
            this.btnReadRegFD.Location = new System.Drawing.Point(29, 162);
            this.btnReadRegFD.Margin = new System.Windows.Forms.Padding(0);
            this.btnReadRegFD.Name = "btnReadRegFD";
            this.btnReadRegFD.Size = new System.Drawing.Size(70, 26);
            this.btnReadRegFD.TabIndex = 63;
            this.btnReadRegFD.Text = "Read";
            this.btnReadRegFD.UseVisualStyleBackColor = true;
            this.btnReadRegFD.Click += new System.EventHandler(this.btnReadRegFD_Click);
            // 
            // lblBt
            // 
            this.lblBt.AutoSize = true;
            this.lblBt.BackColor = System.Drawing.Color.Crimson;
            this.lblBt.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblBt.ForeColor = System.Drawing.Color.White;
            this.lblBt.Location = new System.Drawing.Point(614, 348);
            this.lblBt.Margin = new System.Windows.Forms.Padding(3, 0, 3, 10);
            this.lblBt.Name = "lblBt";
            this.lblBt.Size = new System.Drawing.Size(101, 19);
            this.lblBt.TabIndex = 2;
            this.lblBt.Text = "Bluetooth - No";
            this.lblBt.Visible = false;
            // 
            // rbLangEN
            // 
            this.rbLangEN.AutoSize = true;
            this.rbLangEN.BackColor = System.Drawing.Color.Transparent;
            this.rbLangEN.Checked = true;
            this.rbLangEN.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.rbLangEN.Location = new System.Drawing.Point(425, 9);
            this.rbLangEN.Name = "rbLangEN";
            this.rbLangEN.Size = new System.Drawing.Size(40, 19);
            this.rbLangEN.TabIndex = 6;
            this.rbLangEN.TabStop = true;
            this.rbLangEN.Text = "EN";
            this.rbLangEN.UseVisualStyleBackColor = false;
            this.rbLangEN.CheckedChanged += new System.EventHandler(this.rbLangEN_CheckedChanged);
            // 
            // rbLangGR
            // 
            this.rbLangGR.AutoSize = true;
            this.rbLangGR.BackColor = System.Drawing.Color.Transparent;
            this.rbLangGR.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.rbLangGR.Location = new System.Drawing.Point(471, 9);
            this.rbLangGR.Name = "rbLangGR";
            this.rbLangGR.Size = new System.Drawing.Size(40, 19);
            this.rbLangGR.TabIndex = 7;
            this.rbLangGR.Text = "GR";
            this.rbLangGR.UseVisualStyleBackColor = false;
            this.rbLangGR.CheckedChanged += new System.EventHandler(this.rbLangGR_CheckedChanged);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.label17.Location = new System.Drawing.Point(6, 9);
            this.label17.Margin = new System.Windows.Forms.Padding(10, 0, 3, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(34, 19);
            this.label17.TabIndex = 11;
            this.label17.Text = "Port";
            // 
            // tsCmbPorts
            // 
            this.tsCmbPorts.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.tsCmbPorts.FormattingEnabled = true;
            this.tsCmbPorts.Location = new System.Drawing.Point(53, 6);
            this.tsCmbPorts.Name = "tsCmbPorts";
            this.tsCmbPorts.Size = new System.Drawing.Size(78, 25);
            this.tsCmbPorts.TabIndex = 0;
            this.tsCmbPorts.DropDown += new System.EventHandler(this.tsCmbPorts_DropDown_1);
            // 
            // tsCmbBaud
            // 
            this.tsCmbBaud.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.tsCmbBaud.FormattingEnabled = true;
            this.tsCmbBaud.Location = new System.Drawing.Point(211, 6);
            this.tsCmbBaud.Name = "tsCmbBaud";
            this.tsCmbBaud.Size = new System.Drawing.Size(78, 25);
            this.tsCmbBaud.TabIndex = 1;
            this.tsCmbBaud.DropDown += new System.EventHandler(this.tsCmbBaud_DropDown);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.label18.Location = new System.Drawing.Point(144, 9);
            this.label18.Margin = new System.Windows.Forms.Padding(10, 0, 3, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(40, 19);
            this.label18.TabIndex = 13;
            this.label18.Text = "Baud";
            // 
            // btnFindDevice
            // 
            this.btnFindDevice.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnFindDevice.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnFindDevice.FlatAppearance.BorderSize = 0;
            this.btnFindDevice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFindDevice.Font = new System.Drawing.Font("Arial", 10F);
            this.btnFindDevice.Image = global::NetworkSettings_Brivalin.Properties.Resources._465_4654610_free_png_search_ic_1_;
            this.btnFindDevice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFindDevice.Location = new System.Drawing.Point(292, 6);
            this.btnFindDevice.Margin = new System.Windows.Forms.Padding(0);
            this.btnFindDevice.Name = "btnFindDevice";
            this.btnFindDevice.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnFindDevice.Size = new System.Drawing.Size(31, 25);
            this.btnFindDevice.TabIndex = 2;
            this.btnFindDevice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnFindDevice.UseVisualStyleBackColor = true;
            this.btnFindDevice.Visible = false;
            this.btnFindDevice.Click += new System.EventHandler(this.btnFindDevice_Click_1);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(358, 12);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(61, 13);
            this.label5.TabIndex = 14;
            this.label5.Text = "Language:";
            // 
            // lblWIFI
            // 
            this.lblWIFI.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblWIFI.AutoSize = true;
            this.lblWIFI.BackColor = System.Drawing.Color.Crimson;
            this.lblWIFI.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblWIFI.ForeColor = System.Drawing.Color.White;
            this.lblWIFI.Location = new System.Drawing.Point(270, 689);
            this.lblWIFI.Margin = new System.Windows.Forms.Padding(3, 0, 3, 10);
            this.lblWIFI.Name = "lblWIFI";
            this.lblWIFI.Size = new System.Drawing.Size(67, 19);
            this.lblWIFI.TabIndex = 20;
            this.lblWIFI.Text = "WiFi - No";
            // 
            // lblLan
            // 
            this.lblLan.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblLan.AutoSize = true;
            this.lblLan.BackColor = System.Drawing.Color.Crimson;
            this.lblLan.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblLan.ForeColor = System.Drawing.Color.White;
            this.lblLan.Location = new System.Drawing.Point(170, 689);
            this.lblLan.Margin = new System.Windows.Forms.Padding(3, 0, 3, 10);
            this.lblLan.Name = "lblLan";
            this.lblLan.Size = new System.Drawing.Size(67, 19);
            this.lblLan.TabIndex = 19;
            this.lblLan.Text = "LAN - No";
            // 
            // lblInfo
            // 
            this.lblInfo.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(6, 692);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new System.Windows.Forms.Padding(2);
            this.lblInfo.Size = new System.Drawing.Size(47, 17);
            this.lblInfo.TabIndex = 18;
            this.lblInfo.Text = "Device:";
            // 
            // lblAppVer
            // 
            this.lblAppVer.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblAppVer.AutoSize = true;
            this.lblAppVer.Location = new System.Drawing.Point(456, 692);
            this.lblAppVer.Name = "lblAppVer";
            this.lblAppVer.Size = new System.Drawing.Size(0, 13);
            this.lblAppVer.TabIndex = 17;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(537, 715);
            this.Controls.Add(this.lblWIFI);
            this.Controls.Add(this.lblLan);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lblAppVer);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.rbLangGR);
            this.Controls.Add(this.rbLangEN);
            this.Controls.Add(this.lblBt);
            this.Controls.Add(this.btnFindDevice);
            this.Controls.Add(this.tsCmbBaud);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.tsCmbPorts);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.tabZFP);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.InputLanguageChanging += new System.Windows.Forms.InputLanguageChangingEventHandler(this.Form1_InputLanguageChanging);
            this.tabZFP.ResumeLayout(false);
            this.tabNetwork.ResumeLayout(false);
            this.grpServerAddress.ResumeLayout(false);
            this.grpServerAddress.PerformLayout();
            this.grpCommunication.ResumeLayout(false);
            this.grpCommunication.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSocket)).EndInit();
            this.grpLAN.ResumeLayout(false);
            this.grpLAN.PerformLayout();
            this.grpWIFI.ResumeLayout(false);
            this.grpWIFI.PerformLayout();
            this.tabBT.ResumeLayout(false);
            this.tabBT.PerformLayout();
            this.tabGPRS.ResumeLayout(false);
            this.tabGPRS.PerformLayout();
            this.tabReg.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
