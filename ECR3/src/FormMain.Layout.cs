// FormMain.Layout: the main window's layout in designer style (InitializeComponent): tool bars, status bar, context menu, tabs, grids and columns, dialogs and event wiring.
using System.Drawing;
using System.Windows.Forms;

namespace ECR3
{
	partial class FormMain
	{
		/// <summary>
		/// Header texts, tab and tool strip texts are message keys; Program.TranslateForm puts the
		/// texts of the current language in their place.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolStrip1 = new ToolStrip();
			this.newToolStripButton = new ToolStripButton();
			this.openToolStripButton = new ToolStripSplitButton();
			this.importToolStripButton = new ToolStripButton();
			this.saveToolStripButton = new ToolStripButton();
			this.saveallToolStripButton = new ToolStripButton();
			this.printToolStripButton = new ToolStripButton();
			this.toolStripSeparator = new ToolStripSeparator();
			this.cutToolStripButton = new ToolStripButton();
			this.copyToolStripButton = new ToolStripButton();
			this.pasteToolStripButton = new ToolStripButton();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.portToolStripLabel = new ToolStripLabel();
			this.portToolStripComboBox = new ToolStripComboBox();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.speedToolStripLabel = new ToolStripLabel();
			this.speedToolStripComboBox = new ToolStripComboBox();
			this.searchToolStripButton = new ToolStripButton();
			this.downToolStripSeparator = new ToolStripSeparator();
			this.downloadToolStripButton = new ToolStripButton();
			this.upToolStripSeparator = new ToolStripSeparator();
			this.uploadToolStripButton = new ToolStripButton();
			this.netToolStripButton = new ToolStripButton();
			this.logoToolStripSeparator = new ToolStripSeparator();
			this.logoToolStripButton = new ToolStripButton();
			this.boldToolStripSeparator = new ToolStripSeparator();
			this.boldToolStripButton = new ToolStripButton();
			this.optionsToolStripButton = new ToolStripButton();
			this.findToolStripSeparator = new ToolStripSeparator();
			this.findToolStripButton = new ToolStripDropDownButton();
			this.barcodeToolStripSeparator = new ToolStripSeparator();
			this.barcodeToolStripDropDownButton = new ToolStripDropDownButton();
			this.toolStripDropDownButton1 = new ToolStripDropDownButton();
			this.findToolStripTextBox = new ToolStripTextBox();
			this.find_nextToolStripMenuItem = new ToolStripMenuItem();
			this.barcodetextToolStripMenuItem = new ToolStripMenuItem();
			this.barcodeverticalToolStripMenuItem = new ToolStripMenuItem();
			this.barcode_typeToolStripSeparator = new ToolStripSeparator();
			this.toolStripSeparator5 = new ToolStripSeparator();
			this.getinfoToolStripMenuItem = new ToolStripMenuItem();
			this.helpToolStripSeparator = new ToolStripSeparator();
			this.helpToolStripMenuItem = new ToolStripMenuItem();
			this.statusStrip1 = new StatusStrip();
			this.serialToolStripStatusLabel = new ToolStripStatusLabel();
			this.versionToolStripStatusLabel = new ToolStripStatusLabel();
			this.fillToolStripStatusLabel = new ToolStripStatusLabel();
			this.progverToolStripStatusLabel = new ToolStripStatusLabel();
			this.checksumToolStripDropDownButton = new ToolStripDropDownButton();
			this.copyContextMenuStrip = new ContextMenuStrip(this.components);
			this.menucutToolStripMenuItem = new ToolStripMenuItem();
			this.menucopyToolStripMenuItem = new ToolStripMenuItem();
			this.menupasteToolStripMenuItem = new ToolStripMenuItem();
			this.cloneToolStripSeparator = new ToolStripSeparator();
			this.cloneToolStripMenuItem = new ToolStripMenuItem();
			this.optionsToolStripMenuItem = new ToolStripMenuItem();
			this.menuresetToolStripMenuItem = new ToolStripMenuItem();
			this.tabMain = new TabControl();
			this.tabItems = new TabPage();
			this.tabSubgroups = new TabPage();
			this.tabClients = new TabPage();
			this.tabOperators = new TabPage();
			this.tabDiscounts = new TabPage();
			this.tabCategories = new TabPage();
			this.tabCompanyInfo = new TabPage();
			this.tabHeaders = new TabPage();
			this.tabHeadersPL = new TabPage();
			this.tabOwnerInfo = new TabPage();
			this.tabSettings = new TabPage();
			this.tabPayments = new TabPage();
			this.tabCurrencyRate = new TabPage();
			this.tabOtherCharges = new TabPage();
			this.tabPackages = new TabPage();
			this.tabItemText = new TabPage();
			this.tabUOM = new TabPage();
			this.tabBarcode = new TabPage();
			this.tabPrice = new TabPage();
			this.tabInStock = new TabPage();
			this.tabItemCategories = new TabPage();
			this.tabSetHS = new TabPage();
			this.tabHS = new TabPage();
			this.tabSales = new TabPage();
			this.tabLogo = new TabPage();
			this.tabReport1 = new TabPage();
			this.tabReport2 = new TabPage();
			this.tabReport3 = new TabPage();
			this.tabReport4 = new TabPage();
			this.tabReport5 = new TabPage();
			this.dataItems = new ECRDataGrid();
			this.item_name = new DataGridViewTextBoxColumn();
			this.item_text = new DataGridViewTextBoxColumn();
			this.item_barcode = new DataGridViewTextBoxColumn();
			this.item_native = new DataGridViewCheckBoxColumn();
			this.item_price = new DataGridViewTextBoxColumn();
			this.item_user_price = new DataGridViewComboBoxColumn();
			this.item_price_limit = new DataGridViewTextBoxColumn();
			this.item_unit_name = new DataGridViewTextBoxColumn();
			this.item_packing = new DataGridViewTextBoxColumn();
			this.item_taxgroup = new DataGridViewTextBoxColumn();
			this.item_hscode = new DataGridViewTextBoxColumn();
			this.item_hsname = new DataGridViewTextBoxColumn();
			this.item_single_tran = new DataGridViewComboBoxColumn();
			this.item_category = new DataGridViewTextBoxColumn();
			this.item_dept = new DataGridViewTextBoxColumn();
			this.item_connected = new DataGridViewTextBoxColumn();
			this.item_unit = new DataGridViewComboBoxColumn();
			this.item_ctn = new DataGridViewTextBoxColumn();
			this.item_in_stock = new DataGridViewTextBoxColumn();
			this.item_count_mode = new DataGridViewComboBoxColumn();
			this.item_intqty = new DataGridViewCheckBoxColumn();
			this.item_frqty = new DataGridViewComboBoxColumn();
			this.item_sold = new DataGridViewTextBoxColumn();
			this.item_value = new DataGridViewTextBoxColumn();
			this.item_charge = new DataGridViewComboBoxColumn();
			this.item_charge_value = new DataGridViewTextBoxColumn();
			this.item_charge_turnover = new DataGridViewTextBoxColumn();
			this.item_refund = new DataGridViewTextBoxColumn();
			this.item_refund_val = new DataGridViewTextBoxColumn();
			this.item_last_z = new DataGridViewTextBoxColumn();
			this.item_z_time = new DataGridViewTextBoxColumn();
			this.dataDepartments = new ECRDataGrid();
			this.dept_name = new DataGridViewTextBoxColumn();
			this.dept_price = new DataGridViewTextBoxColumn();
			this.dept_unit_name = new DataGridViewTextBoxColumn();
			this.dept_user_price = new DataGridViewComboBoxColumn();
			this.dept_native = new DataGridViewCheckBoxColumn();
			this.dept_disabled = new DataGridViewCheckBoxColumn();
			this.dept_price_limit = new DataGridViewTextBoxColumn();
			this.dept_payment = new DataGridViewTextBoxColumn();
			this.dept_tax_group = new DataGridViewTextBoxColumn();
			this.dept_category = new DataGridViewTextBoxColumn();
			this.dept_single = new DataGridViewCheckBoxColumn();
			this.dept_intqty = new DataGridViewCheckBoxColumn();
			this.dept_connected = new DataGridViewTextBoxColumn();
			this.dept_discount = new DataGridViewComboBoxColumn();
			this.dept_tare = new DataGridViewComboBoxColumn();
			this.dept_sales_qty = new DataGridViewTextBoxColumn();
			this.dept_sales = new DataGridViewTextBoxColumn();
			this.dept_sales_mk_qty = new DataGridViewTextBoxColumn();
			this.dept_sales_mk = new DataGridViewTextBoxColumn();
			this.dept_refund_qty = new DataGridViewTextBoxColumn();
			this.dept_refund = new DataGridViewTextBoxColumn();
			this.dept_refund_mk_qty = new DataGridViewTextBoxColumn();
			this.dept_refund_mk = new DataGridViewTextBoxColumn();
			this.dept_ctn = new DataGridViewTextBoxColumn();
			this.dept_last_z = new DataGridViewTextBoxColumn();
			this.dept_z_time = new DataGridViewTextBoxColumn();
			this.dept_rev_type = new DataGridViewTextBoxColumn();
			this.dept_exmpt = new DataGridViewTextBoxColumn();
			this.dept_write_359 = new DataGridViewCheckBoxColumn();
			this.dept_storno_qty = new DataGridViewTextBoxColumn();
			this.dept_storno = new DataGridViewTextBoxColumn();
			this.dataClients = new ECRDataGrid();
			this.cl_name = new DataGridViewTextBoxColumn();
			this.cl_hq = new DataGridViewTextBoxColumn();
			this.cl_address = new DataGridViewTextBoxColumn();
			this.cl_tax_office = new DataGridViewTextBoxColumn();
			this.cl_profession = new DataGridViewTextBoxColumn();
			this.cl_citizen_card = new DataGridViewTextBoxColumn();
			this.cl_city = new DataGridViewTextBoxColumn();
			this.cl_vatnumber = new DataGridViewTextBoxColumn();
			this.cl_uic_type = new DataGridViewComboBoxColumn();
			this.cl_bulstat = new DataGridViewTextBoxColumn();
			this.cl_person = new DataGridViewTextBoxColumn();
			this.cl_text = new DataGridViewTextBoxColumn();
			this.cl_text2 = new DataGridViewTextBoxColumn();
			this.cl_text3 = new DataGridViewTextBoxColumn();
			this.cl_text4 = new DataGridViewTextBoxColumn();
			this.cl_discount = new DataGridViewButtonColumn();
			this.cl_discount_mode = new DataGridViewComboBoxColumn();
			this.cl_turnover = new DataGridViewTextBoxColumn();
			this.cl_turnover_refund = new DataGridViewTextBoxColumn();
			this.dataOperators = new ECRDataGrid();
			this.op_name = new DataGridViewTextBoxColumn();
			this.op_password = new DataGridViewTextBoxColumn();
			this.op_priv_1 = new DataGridViewCheckBoxColumn();
			this.op_priv_2 = new DataGridViewCheckBoxColumn();
			this.op_priv_3 = new DataGridViewCheckBoxColumn();
			this.op_priv_4 = new DataGridViewCheckBoxColumn();
			this.op_priv_5 = new DataGridViewCheckBoxColumn();
			this.op_priv_6 = new DataGridViewCheckBoxColumn();
			this.op_priv_7 = new DataGridViewCheckBoxColumn();
			this.op_priv_8 = new DataGridViewCheckBoxColumn();
			this.dataDiscounts = new ECRDataGrid();
			this.dsc_value = new DataGridViewTextBoxColumn();
			this.dsc_perc = new DataGridViewCheckBoxColumn();
			this.dsc_add = new DataGridViewCheckBoxColumn();
			this.dataCategory = new ECRDataGrid();
			this.cat_name = new DataGridViewTextBoxColumn();
			this.cat_turnover = new DataGridViewTextBoxColumn();
			this.cat_sold = new DataGridViewTextBoxColumn();
			this.cat_refund_turnover = new DataGridViewTextBoxColumn();
			this.cat_refund_count = new DataGridViewTextBoxColumn();
			this.dataCompanyInfo = new ECRDataGrid();
			this.hdr_text = new DataGridViewTextBoxColumn();
			this.hdr_text_rs = new DataGridViewTextBoxColumn();
			this.hdr_text_en = new DataGridViewTextBoxColumn();
			this.hdr_width = new DataGridViewCheckBoxColumn();
			this.hdr_align = new DataGridViewComboBoxColumn();
			this.dataHeaders = new ECRDataGrid();
			this.hdr2_text = new DataGridViewTextBoxColumn();
			this.hdr2_align = new DataGridViewComboBoxColumn();
			this.dataHeader2 = new ECRDataGrid();
			this.hdr_type = new DataGridViewTextBoxColumn();
			this.hdr_data = new DataGridViewTextBoxColumn();
			this.dataOwner = new ECRDataGrid();
			this.owd_descr = new DataGridViewTextBoxColumn();
			this.owd_text = new DataGridViewTextBoxColumn();
			this.dataSettings = new ECRDataGrid();
			this.opt_ticket = new DataGridViewTextBoxColumn();
			this.opt_discount = new DataGridViewTextBoxColumn();
			this.opt_addition = new DataGridViewTextBoxColumn();
			this.opt_price_limit = new DataGridViewTextBoxColumn();
			this.dataPayments = new ECRDataGrid();
			this.pay_name = new DataGridViewTextBoxColumn();
			this.pay_type = new DataGridViewComboBoxColumn();
			this.dataCurrencyRate = new ECRDataGrid();
			this.crn_name = new DataGridViewTextBoxColumn();
			this.crn_rate = new DataGridViewTextBoxColumn();
			this.crn_enable = new DataGridViewCheckBoxColumn();
			this.dataOtherCharges = new ECRDataGrid();
			this.ot_name = new DataGridViewTextBoxColumn();
			this.dataPackages = new ECRDataGrid();
			this.pack_name = new DataGridViewTextBoxColumn();
			this.pack_price = new DataGridViewTextBoxColumn();
			this.pack_sales_qty = new DataGridViewTextBoxColumn();
			this.pack_sales = new DataGridViewTextBoxColumn();
			this.pack_refund_qty = new DataGridViewTextBoxColumn();
			this.pack_refund = new DataGridViewTextBoxColumn();
			this.pack_last_z = new DataGridViewTextBoxColumn();
			this.pack_z_time = new DataGridViewTextBoxColumn();
			this.dataItemText = new ECRDataGrid();
			this.itxt_name = new DataGridViewTextBoxColumn();
			this.dataUOM = new ECRDataGrid();
			this.unit_name = new DataGridViewTextBoxColumn();
			this.dataSetBarcode = new ECRDataGrid();
			this.bar_item = new DataGridViewTextBoxColumn();
			this.bar_code = new DataGridViewTextBoxColumn();
			this.dataSetPrice = new ECRDataGrid();
			this.sp_item = new DataGridViewTextBoxColumn();
			this.sp_price = new DataGridViewTextBoxColumn();
			this.sp_user_price = new DataGridViewComboBoxColumn();
			this.sp_dept_connected = new DataGridViewTextBoxColumn();
			this.sp_unit = new DataGridViewComboBoxColumn();
			this.dataSetQty = new ECRDataGrid();
			this.qty_item = new DataGridViewTextBoxColumn();
			this.qty_in_stock = new DataGridViewTextBoxColumn();
			this.qty_mode = new DataGridViewComboBoxColumn();
			this.dataSetCategory = new ECRDataGrid();
			this.sc_item = new DataGridViewTextBoxColumn();
			this.sc_category = new DataGridViewTextBoxColumn();
			this.dataSetHS = new ECRDataGrid();
			this.hs_item_name = new DataGridViewTextBoxColumn();
			this.hs_item_tax_gr = new DataGridViewTextBoxColumn();
			this.hs_item_uom = new DataGridViewTextBoxColumn();
			this.item_hs_code = new DataGridViewTextBoxColumn();
			this.item_hs_name = new DataGridViewTextBoxColumn();
			this.dataHSCode = new ECRDataGrid();
			this.hs_code = new DataGridViewTextBoxColumn();
			this.hs_text = new DataGridViewTextBoxColumn();
			this.hs_uom = new DataGridViewTextBoxColumn();
			this.hs_tax_status = new DataGridViewTextBoxColumn();
			this.hs_tax = new DataGridViewTextBoxColumn();
			this.dataSales = new ECRDataGrid();
			this.sale_code = new DataGridViewTextBoxColumn();
			this.sale_sel = new DataGridViewButtonColumn();
			this.sale_text = new DataGridViewTextBoxColumn();
			this.sale_qty = new DataGridViewTextBoxColumn();
			this.sale_price = new DataGridViewTextBoxColumn();
			this.sale_disc = new DataGridViewTextBoxColumn();
			this.sale_percent = new DataGridViewCheckBoxColumn();
			this.sale_tax_group = new DataGridViewTextBoxColumn();
			this.sale_subgroup = new DataGridViewComboBoxColumn();
			this.sale_barcode = new DataGridViewTextBoxColumn();
			this.dataReportInvoices = new ECRDataGrid();
			this.rpt1_invoice = new DataGridViewTextBoxColumn();
			this.rpt1_client = new DataGridViewTextBoxColumn();
			this.rpt1_bulstat = new DataGridViewTextBoxColumn();
			this.rpt1_time = new DataGridViewTextBoxColumn();
			this.rpt1_items = new DataGridViewTextBoxColumn();
			this.rpt1_total = new DataGridViewTextBoxColumn();
			this.rpt1_vat = new DataGridViewTextBoxColumn();
			this.rpt1_show = new DataGridViewImageColumn();
			this.dataGridViewImageColumn1 = new DataGridViewImageColumn();
			this.toolStripReport1 = new ToolStrip();
			this.toolStripLabel1 = new ToolStripLabel();
			this.report_doc_noToolStripTextBox = new ToolStripTextBox();
			this.toolStripLabel2 = new ToolStripLabel();
			this.report_clientToolStripComboBox = new ToolStripComboBox();
			this.closeToolStripSeparator = new ToolStripSeparator();
			this.closeToolStripButton = new ToolStripButton();
			this.webBrowserInvoice = new WebBrowser();
			this.textBoxReport = new TextBox();
			this.doc_typeListView = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.salesPropertyGrid = new PropertyGrid();
			this.sale_clientComboBox = new ComboBox();
			this.sale_clientLabel = new Label();
			this.toolStripDept = new ToolStrip();
			this.toolStripLabel3 = new ToolStripLabel();
			this.toolStripSeparator3 = new ToolStripSeparator();
			this.toolStripLabel4 = new ToolStripLabel();
			this.toolStripItem = new ToolStrip();
			this.toolStripLabel5 = new ToolStripLabel();
			this.toolStripSeparator4 = new ToolStripSeparator();
			this.toolStripLabel6 = new ToolStripLabel();
			this.toolStripInvoice = new ToolStrip();
			this.toolStripLabel7 = new ToolStripLabel();
			this.toolStripSeparator7 = new ToolStripSeparator();
			this.rpt5_znumToolStripLabel = new ToolStripLabel();
			this.rpt5_znumToolStripTextBox = new ToolStripTextBox();
			this.toolStrip2 = new ToolStrip();
			this.logoToolStripComboBox = new ToolStripComboBox();
			this.logo_browseToolStripButton = new ToolStripButton();
			this.toolStripSeparator6 = new ToolStripSeparator();
			this.textBoxReportDep = new TextBox();
			this.textBoxReportItem = new TextBox();
			this.textBoxReportInvoice = new TextBox();
			this.logoPictureBox = new PictureBox();
			this.openFileDialog1 = new OpenFileDialog();
			this.saveFileDialog1 = new SaveFileDialog();
			this.saveFileDialogAll = new SaveFileDialog();
			this.openFileDialogLogo = new OpenFileDialog();
			this.openFileDialog2 = new OpenFileDialog();
			this.folderBrowserDialog1 = new FolderBrowserDialog();
			this.toolStrip1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.copyContextMenuStrip.SuspendLayout();
			this.tabMain.SuspendLayout();
			this.tabItems.SuspendLayout();
			this.tabSubgroups.SuspendLayout();
			this.tabClients.SuspendLayout();
			this.tabOperators.SuspendLayout();
			this.tabDiscounts.SuspendLayout();
			this.tabCategories.SuspendLayout();
			this.tabCompanyInfo.SuspendLayout();
			this.tabHeaders.SuspendLayout();
			this.tabHeadersPL.SuspendLayout();
			this.tabOwnerInfo.SuspendLayout();
			this.tabSettings.SuspendLayout();
			this.tabPayments.SuspendLayout();
			this.tabCurrencyRate.SuspendLayout();
			this.tabOtherCharges.SuspendLayout();
			this.tabPackages.SuspendLayout();
			this.tabItemText.SuspendLayout();
			this.tabUOM.SuspendLayout();
			this.tabBarcode.SuspendLayout();
			this.tabPrice.SuspendLayout();
			this.tabInStock.SuspendLayout();
			this.tabItemCategories.SuspendLayout();
			this.tabSetHS.SuspendLayout();
			this.tabHS.SuspendLayout();
			this.tabSales.SuspendLayout();
			this.tabLogo.SuspendLayout();
			this.tabReport1.SuspendLayout();
			this.tabReport2.SuspendLayout();
			this.tabReport3.SuspendLayout();
			this.tabReport4.SuspendLayout();
			this.tabReport5.SuspendLayout();
			this.toolStripReport1.SuspendLayout();
			this.toolStripDept.SuspendLayout();
			this.toolStripItem.SuspendLayout();
			this.toolStripInvoice.SuspendLayout();
			this.toolStrip2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataItems)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataDepartments)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataClients)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataOperators)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataDiscounts)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataCategory)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataCompanyInfo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataHeaders)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataHeader2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataOwner)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSettings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataPayments)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataCurrencyRate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataOtherCharges)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataPackages)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataItemText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataUOM)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetBarcode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetPrice)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetQty)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetCategory)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetHS)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataHSCode)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSales)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataReportInvoices)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.newToolStripButton, this.openToolStripButton, this.importToolStripButton, this.saveToolStripButton, this.saveallToolStripButton, this.printToolStripButton, this.toolStripSeparator, this.cutToolStripButton, this.copyToolStripButton, this.pasteToolStripButton, this.toolStripSeparator1, this.portToolStripLabel, this.portToolStripComboBox, this.toolStripSeparator2, this.speedToolStripLabel, this.speedToolStripComboBox, this.searchToolStripButton, this.downToolStripSeparator, this.downloadToolStripButton, this.upToolStripSeparator, this.uploadToolStripButton, this.netToolStripButton, this.logoToolStripSeparator, this.logoToolStripButton, this.boldToolStripSeparator, this.boldToolStripButton, this.optionsToolStripButton, this.findToolStripSeparator, this.findToolStripButton, this.barcodeToolStripSeparator, this.barcodeToolStripDropDownButton, this.toolStripDropDownButton1 });
			this.toolStrip1.Name = "toolStrip1"; this.toolStrip1.LayoutStyle = ToolStripLayoutStyle.Flow; this.toolStrip1.Location = new Point(0, 0); this.toolStrip1.Size = new Size(1008, 50); this.toolStrip1.TabIndex = 0;
			this.newToolStripButton.Name = "newToolStripButton"; this.newToolStripButton.Text = "tb_new";
			this.newToolStripButton.Click += new System.EventHandler(this.newToolStripButton_Click);
			this.openToolStripButton.Name = "openToolStripButton"; this.openToolStripButton.Text = "tb_open";
			this.openToolStripButton.ButtonClick += new System.EventHandler(this.openToolStripButton_Click);
			this.openToolStripButton.DropDownOpening += new System.EventHandler(this.openToolStripButton_DropDownOpening);
			this.importToolStripButton.Name = "importToolStripButton"; this.importToolStripButton.Visible = false; this.importToolStripButton.Text = "tb_import";
			this.importToolStripButton.Click += new System.EventHandler(this.importToolStripButton_Click);
			this.saveToolStripButton.Name = "saveToolStripButton"; this.saveToolStripButton.Text = "tb_save";
			this.saveToolStripButton.Click += new System.EventHandler(this.saveToolStripButton_Click);
			this.saveallToolStripButton.Name = "saveallToolStripButton"; this.saveallToolStripButton.Text = "tb_saveall";
			this.saveallToolStripButton.Click += new System.EventHandler(this.saveallToolStripButton_Click);
			this.printToolStripButton.Name = "printToolStripButton"; this.printToolStripButton.Text = "tb_print";
			this.printToolStripButton.Click += new System.EventHandler(this.printToolStripButton_Click);
			this.toolStripSeparator.Name = "toolStripSeparator";
			this.cutToolStripButton.Name = "cutToolStripButton"; this.cutToolStripButton.Text = "tb_cut";
			this.cutToolStripButton.Click += new System.EventHandler(this.cutToolStripButton_Click);
			this.copyToolStripButton.Name = "copyToolStripButton"; this.copyToolStripButton.Text = "tb_copy";
			this.copyToolStripButton.Click += new System.EventHandler(this.copyToolStripButton_Click);
			this.pasteToolStripButton.Name = "pasteToolStripButton"; this.pasteToolStripButton.Text = "tb_paste";
			this.pasteToolStripButton.Click += new System.EventHandler(this.pasteToolStripButton_Click);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.portToolStripLabel.Name = "portToolStripLabel"; this.portToolStripLabel.Text = "tb_port";
			this.portToolStripComboBox.Name = "portToolStripComboBox"; this.portToolStripComboBox.Size = new Size(110, 25);
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.speedToolStripLabel.Name = "speedToolStripLabel"; this.speedToolStripLabel.Text = "tb_speed";
			this.speedToolStripComboBox.Name = "speedToolStripComboBox"; this.speedToolStripComboBox.DropDownStyle = ComboBoxStyle.DropDownList; this.speedToolStripComboBox.Size = new Size(80, 25);
			this.searchToolStripButton.Name = "searchToolStripButton"; this.searchToolStripButton.Text = "tb_search";
			this.searchToolStripButton.Click += new System.EventHandler(this.searchToolStripButton_Click);
			this.downToolStripSeparator.Name = "downToolStripSeparator";
			this.downloadToolStripButton.Name = "downloadToolStripButton"; this.downloadToolStripButton.Text = "tb_download";
			this.downloadToolStripButton.Click += new System.EventHandler(this.downloadToolStripButton_Click);
			this.upToolStripSeparator.Name = "upToolStripSeparator";
			this.uploadToolStripButton.Name = "uploadToolStripButton"; this.uploadToolStripButton.Text = "tb_upload";
			this.uploadToolStripButton.Click += new System.EventHandler(this.uploadToolStripButton_Click);
			this.netToolStripButton.Name = "netToolStripButton"; this.netToolStripButton.Text = "tb_net";
			this.netToolStripButton.Click += new System.EventHandler(this.netToolStripButton_Click);
			this.logoToolStripSeparator.Name = "logoToolStripSeparator";
			this.logoToolStripButton.Name = "logoToolStripButton"; this.logoToolStripButton.Text = "tb_logo";
			this.logoToolStripButton.Click += new System.EventHandler(this.logoToolStripButton_Click);
			this.boldToolStripSeparator.Name = "boldToolStripSeparator";
			this.boldToolStripButton.Name = "boldToolStripButton"; this.boldToolStripButton.Text = "tb_bold";
			this.boldToolStripButton.Click += new System.EventHandler(this.boldToolStripButton_Click);
			this.optionsToolStripButton.Name = "optionsToolStripButton"; this.optionsToolStripButton.Text = "tb_options";
			this.optionsToolStripButton.Click += new System.EventHandler(this.settingsToolStripButton_Click);
			this.findToolStripSeparator.Name = "findToolStripSeparator";
			this.findToolStripButton.DropDownItems.AddRange(new ToolStripItem[] { this.findToolStripTextBox, this.find_nextToolStripMenuItem });
			this.findToolStripButton.Name = "findToolStripButton"; this.findToolStripButton.Text = "tb_find";
			this.barcodeToolStripSeparator.Name = "barcodeToolStripSeparator";
			this.barcodeToolStripDropDownButton.DropDownItems.AddRange(new ToolStripItem[] { this.barcodetextToolStripMenuItem, this.barcodeverticalToolStripMenuItem, this.barcode_typeToolStripSeparator });
			this.barcodeToolStripDropDownButton.Name = "barcodeToolStripDropDownButton"; this.barcodeToolStripDropDownButton.Text = "tb_barcode";
			this.toolStripDropDownButton1.DropDownItems.AddRange(new ToolStripItem[] { this.toolStripSeparator5, this.getinfoToolStripMenuItem, this.helpToolStripSeparator, this.helpToolStripMenuItem });
			this.toolStripDropDownButton1.Name = "toolStripDropDownButton1"; this.toolStripDropDownButton1.Text = "tb_menu";
			this.findToolStripTextBox.Name = "findToolStripTextBox"; this.findToolStripTextBox.Size = new Size(160, 23); this.findToolStripTextBox.TextBox.MinimumSize = new Size(160, 0);
			this.findToolStripTextBox.KeyDown += new KeyEventHandler(this.findToolStripTextBox_KeyDown);
			this.findToolStripTextBox.KeyPress += new KeyPressEventHandler(this.findToolStripTextBox_KeyPress);
			this.find_nextToolStripMenuItem.Name = "find_nextToolStripMenuItem"; this.find_nextToolStripMenuItem.Text = "tb_find_next";
			this.find_nextToolStripMenuItem.Click += new System.EventHandler(this.find_nextToolStripMenuItem_Click);
			this.barcodetextToolStripMenuItem.Name = "barcodetextToolStripMenuItem"; this.barcodetextToolStripMenuItem.Text = "tb_barcode_text";
			this.barcodetextToolStripMenuItem.Click += new System.EventHandler(this.BarcodeMenu_Click);
			this.barcodeverticalToolStripMenuItem.Name = "barcodeverticalToolStripMenuItem"; this.barcodeverticalToolStripMenuItem.Text = "tb_barcode_vertical";
			this.barcodeverticalToolStripMenuItem.Click += new System.EventHandler(this.BarcodeMenu_Click);
			this.barcode_typeToolStripSeparator.Name = "barcode_typeToolStripSeparator";
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.getinfoToolStripMenuItem.Name = "getinfoToolStripMenuItem"; this.getinfoToolStripMenuItem.Text = "ecr_info";
			this.getinfoToolStripMenuItem.Click += new System.EventHandler(this.getinfoToolStripMenuItem_Click);
			this.helpToolStripSeparator.Name = "helpToolStripSeparator";
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem"; this.helpToolStripMenuItem.Text = "menu_help";
			this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new ToolStripItem[] { this.serialToolStripStatusLabel, this.versionToolStripStatusLabel, this.fillToolStripStatusLabel, this.progverToolStripStatusLabel, this.checksumToolStripDropDownButton });
			this.statusStrip1.Name = "statusStrip1"; this.statusStrip1.Location = new Point(0, 639); this.statusStrip1.Size = new Size(1008, 22); this.statusStrip1.TabIndex = 2;
			this.serialToolStripStatusLabel.Name = "serialToolStripStatusLabel";
			this.versionToolStripStatusLabel.Name = "versionToolStripStatusLabel";
			this.fillToolStripStatusLabel.Name = "fillToolStripStatusLabel"; this.fillToolStripStatusLabel.Spring = true;
			this.progverToolStripStatusLabel.Name = "progverToolStripStatusLabel";
			this.progverToolStripStatusLabel.Click += new System.EventHandler(this.progverToolStripStatusLabel_Click);
			this.progverToolStripStatusLabel.DoubleClick += new System.EventHandler(this.progverToolStripStatusLabel_DoubleClick);
			this.checksumToolStripDropDownButton.Name = "checksumToolStripDropDownButton"; this.checksumToolStripDropDownButton.ShowDropDownArrow = false;
			this.checksumToolStripDropDownButton.Click += new System.EventHandler(this.checksumToolStripDropDownButton_Click);
			// 
			// copyContextMenuStrip
			// 
			this.copyContextMenuStrip.Items.AddRange(new ToolStripItem[] { this.menucutToolStripMenuItem, this.menucopyToolStripMenuItem, this.menupasteToolStripMenuItem, this.cloneToolStripSeparator, this.cloneToolStripMenuItem, this.optionsToolStripMenuItem, this.menuresetToolStripMenuItem });
			this.copyContextMenuStrip.Name = "copyContextMenuStrip"; this.copyContextMenuStrip.Size = new Size(280, 142);
			this.copyContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.copyContextMenuStrip_Opening);
			this.menucutToolStripMenuItem.Name = "menucutToolStripMenuItem"; this.menucutToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+X"; this.menucutToolStripMenuItem.Text = "tb_cut";
			this.menucutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripButton_Click);
			this.menucopyToolStripMenuItem.Name = "menucopyToolStripMenuItem"; this.menucopyToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+C"; this.menucopyToolStripMenuItem.Text = "tb_copy";
			this.menucopyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripButton_Click);
			this.menupasteToolStripMenuItem.Name = "menupasteToolStripMenuItem"; this.menupasteToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+V"; this.menupasteToolStripMenuItem.Text = "tb_paste";
			this.menupasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripButton_Click);
			this.cloneToolStripSeparator.Name = "cloneToolStripSeparator";
			this.cloneToolStripMenuItem.Name = "cloneToolStripMenuItem"; this.cloneToolStripMenuItem.Text = "menu_clone";
			this.cloneToolStripMenuItem.Click += new System.EventHandler(this.cloneToolStripMenuItem_Click);
			this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem"; this.optionsToolStripMenuItem.Text = "tb_options";
			this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
			this.menuresetToolStripMenuItem.Name = "menuresetToolStripMenuItem"; this.menuresetToolStripMenuItem.Text = "menu_reset";
			this.menuresetToolStripMenuItem.Click += new System.EventHandler(this.menuresetToolStripMenuItem_Click);
			// 
			// tabMain
			// 
			this.tabMain.Controls.Add(this.tabItems);
			this.tabMain.Controls.Add(this.tabSubgroups);
			this.tabMain.Controls.Add(this.tabClients);
			this.tabMain.Controls.Add(this.tabOperators);
			this.tabMain.Controls.Add(this.tabDiscounts);
			this.tabMain.Controls.Add(this.tabCategories);
			this.tabMain.Controls.Add(this.tabCompanyInfo);
			this.tabMain.Controls.Add(this.tabHeaders);
			this.tabMain.Controls.Add(this.tabHeadersPL);
			this.tabMain.Controls.Add(this.tabOwnerInfo);
			this.tabMain.Controls.Add(this.tabSettings);
			this.tabMain.Controls.Add(this.tabPayments);
			this.tabMain.Controls.Add(this.tabCurrencyRate);
			this.tabMain.Controls.Add(this.tabOtherCharges);
			this.tabMain.Controls.Add(this.tabPackages);
			this.tabMain.Controls.Add(this.tabItemText);
			this.tabMain.Controls.Add(this.tabUOM);
			this.tabMain.Controls.Add(this.tabBarcode);
			this.tabMain.Controls.Add(this.tabPrice);
			this.tabMain.Controls.Add(this.tabInStock);
			this.tabMain.Controls.Add(this.tabItemCategories);
			this.tabMain.Controls.Add(this.tabSetHS);
			this.tabMain.Controls.Add(this.tabHS);
			this.tabMain.Controls.Add(this.tabSales);
			this.tabMain.Controls.Add(this.tabLogo);
			this.tabMain.Controls.Add(this.tabReport1);
			this.tabMain.Controls.Add(this.tabReport2);
			this.tabMain.Controls.Add(this.tabReport3);
			this.tabMain.Controls.Add(this.tabReport4);
			this.tabMain.Controls.Add(this.tabReport5);
			this.tabMain.Dock = DockStyle.Fill; this.tabMain.Location = new Point(0, 50); this.tabMain.Name = "tabMain"; this.tabMain.SelectedIndex = 0; this.tabMain.Size = new Size(1008, 589); this.tabMain.TabIndex = 1;
			this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
			// 
			// tabItems
			// 
			this.tabItems.Controls.Add(this.dataItems);
			this.tabItems.Location = new Point(4, 22); this.tabItems.Name = "tabItems"; this.tabItems.Padding = new Padding(3); this.tabItems.Size = new Size(1000, 563); this.tabItems.TabIndex = 0; this.tabItems.Text = "tab_items"; this.tabItems.UseVisualStyleBackColor = true;
			// 
			// dataItems
			// 
			this.dataItems.Columns.AddRange(new DataGridViewColumn[] { this.item_name, this.item_text, this.item_barcode, this.item_native, this.item_price, this.item_user_price, this.item_price_limit, this.item_unit_name, this.item_packing, this.item_taxgroup, this.item_hscode, this.item_hsname, this.item_single_tran, this.item_category, this.item_dept, this.item_connected, this.item_unit, this.item_ctn, this.item_in_stock, this.item_count_mode, this.item_intqty, this.item_frqty, this.item_sold, this.item_value, this.item_charge, this.item_charge_value, this.item_charge_turnover, this.item_refund, this.item_refund_val, this.item_last_z, this.item_z_time });
			this.dataItems.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataItems.ContextMenuStrip = this.copyContextMenuStrip; this.dataItems.Dock = DockStyle.Fill; this.dataItems.Name = "dataItems"; this.dataItems.TabIndex = 0;
			this.dataItems.UserAddedRow += added_row(new DataGridViewRowEventHandler(this.dataItems_UserAddedRow));
			this.dataItems.CellLeave += new DataGridViewCellEventHandler(this.dataItems_CellLeave);
			this.dataItems.UserDeletingRow += new DataGridViewRowCancelEventHandler(this.dataItems_UserDeletingRow);
			this.dataItems.CellValueChanged += new DataGridViewCellEventHandler(this.dataItems_CellValueChanged);
			this.dataItems.UserDeletedRow += new DataGridViewRowEventHandler(this.dataItems_UserDeletedRow);
			this.dataItems.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataItems_EditingControlShowing);
			this.dataItems.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dataItems_CellBeginEdit);
			this.item_name.HeaderText = "item_name"; this.item_name.Name = "item_name"; this.item_name.MaxInputLength = 24; this.item_name.Tag = "item_name"; this.item_name.Width = 170;
			this.item_text.HeaderText = "item_text"; this.item_text.Name = "item_text"; this.item_text.DefaultCellStyle.Format = "N0"; this.item_text.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.item_text.Tag = "item_text"; this.item_text.Width = 60;
			this.item_barcode.HeaderText = "item_barcode"; this.item_barcode.Name = "item_barcode"; this.item_barcode.MaxInputLength = 13; this.item_barcode.Tag = "item_barcode"; this.item_barcode.Width = 110;
			this.item_native.HeaderText = "item_native"; this.item_native.Name = "item_native"; this.item_native.Tag = "item_native"; this.item_native.Width = 55;
			this.item_price.HeaderText = "item_price"; this.item_price.Name = "item_price"; this.item_price.DefaultCellStyle.Format = "N2"; this.item_price.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.item_price.Tag = "item_price"; this.item_price.Width = 80;
			this.item_user_price.HeaderText = "item_user_price"; this.item_user_price.Name = "item_user_price"; this.item_user_price.DisplayMember = "Display"; this.item_user_price.ValueMember = "Value"; this.item_user_price.Tag = "item_user_price"; this.item_user_price.Width = 80;
			this.item_price_limit.HeaderText = "item_price_limit"; this.item_price_limit.Name = "item_price_limit"; this.item_price_limit.DefaultCellStyle.Format = "N2"; this.item_price_limit.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.item_price_limit.Tag = "item_price_limit"; this.item_price_limit.Width = 80;
			this.item_unit_name.HeaderText = "item_unit_name"; this.item_unit_name.Name = "item_unit_name"; this.item_unit_name.MaxInputLength = 6; this.item_unit_name.Tag = "item_unit_name"; this.item_unit_name.Width = 60;
			this.item_packing.HeaderText = "item_packing"; this.item_packing.Name = "item_packing"; this.item_packing.DefaultCellStyle.Format = "N3"; this.item_packing.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.item_packing.Tag = "item_packing"; this.item_packing.Width = 70;
			this.item_taxgroup.HeaderText = "item_taxgroup"; this.item_taxgroup.Name = "item_taxgroup"; this.item_taxgroup.MaxInputLength = 1; this.item_taxgroup.Tag = "item_taxgroup"; this.item_taxgroup.Width = 45;
			this.item_hscode.HeaderText = "item_hscode"; this.item_hscode.Name = "item_hscode"; this.item_hscode.MaxInputLength = 10; this.item_hscode.Tag = "item_hscode"; this.item_hscode.Width = 90;
			this.item_hsname.HeaderText = "item_hsname"; this.item_hsname.Name = "item_hsname"; this.item_hsname.MaxInputLength = 40; this.item_hsname.Tag = "item_hsname"; this.item_hsname.Width = 160;
			this.item_single_tran.HeaderText = "item_single_tran"; this.item_single_tran.Name = "item_single_tran"; this.item_single_tran.DisplayMember = "Display"; this.item_single_tran.ValueMember = "Value"; this.item_single_tran.Tag = "item_single_tran"; this.item_single_tran.Width = 80;
			this.item_category.HeaderText = "item_category"; this.item_category.Name = "item_category"; this.item_category.MaxInputLength = 2; this.item_category.Tag = "item_category"; this.item_category.Width = 70;
			this.item_dept.HeaderText = "item_dept"; this.item_dept.Name = "item_dept"; this.item_dept.MaxInputLength = 3; this.item_dept.Tag = "item_dept"; this.item_dept.Width = 70;
			this.item_connected.HeaderText = "item_connected"; this.item_connected.Name = "item_connected"; this.item_connected.MaxInputLength = 5; this.item_connected.Tag = "item_connected"; this.item_connected.Width = 70;
			this.item_unit.HeaderText = "item_unit"; this.item_unit.Name = "item_unit"; this.item_unit.DisplayMember = "Display"; this.item_unit.ValueMember = "Value"; this.item_unit.Tag = "item_unit"; this.item_unit.Width = 70;
			this.item_ctn.HeaderText = "item_ctn"; this.item_ctn.Name = "item_ctn"; this.item_ctn.MaxInputLength = 4; this.item_ctn.Tag = "item_ctn"; this.item_ctn.Width = 60;
			this.item_in_stock.HeaderText = "item_in_stock"; this.item_in_stock.Name = "item_in_stock"; this.item_in_stock.DefaultCellStyle.Format = "N3"; this.item_in_stock.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.item_in_stock.Tag = "item_in_stock"; this.item_in_stock.Width = 80;
			this.item_count_mode.HeaderText = "item_count_mode"; this.item_count_mode.Name = "item_count_mode"; this.item_count_mode.DisplayMember = "Display"; this.item_count_mode.ValueMember = "Value"; this.item_count_mode.Tag = "item_count_mode"; this.item_count_mode.Width = 150;
			this.item_intqty.HeaderText = "item_intqty"; this.item_intqty.Name = "item_intqty"; this.item_intqty.Tag = "item_intqty"; this.item_intqty.Width = 60;
			this.item_frqty.HeaderText = "item_frqty"; this.item_frqty.Name = "item_frqty"; this.item_frqty.DisplayMember = "Display"; this.item_frqty.ValueMember = "Value"; this.item_frqty.Tag = "item_frqty"; this.item_frqty.Width = 70;
			this.item_sold.HeaderText = "item_sold"; this.item_sold.Name = "item_sold"; this.item_sold.DefaultCellStyle.Format = "N3"; this.item_sold.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.item_sold.ReadOnly = true; this.item_sold.Tag = "item_sold"; this.item_sold.Width = 80;
			this.item_value.HeaderText = "item_value"; this.item_value.Name = "item_value"; this.item_value.DefaultCellStyle.Format = "N2"; this.item_value.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.item_value.ReadOnly = true; this.item_value.Tag = "item_value"; this.item_value.Width = 80;
			this.item_charge.HeaderText = "item_charge"; this.item_charge.Name = "item_charge"; this.item_charge.DisplayMember = "Display"; this.item_charge.ValueMember = "Value"; this.item_charge.Tag = "item_charge"; this.item_charge.Width = 90;
			this.item_charge_value.HeaderText = "item_charge_value"; this.item_charge_value.Name = "item_charge_value"; this.item_charge_value.DefaultCellStyle.Format = "N2"; this.item_charge_value.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.item_charge_value.Tag = "item_charge_value"; this.item_charge_value.Width = 80;
			this.item_charge_turnover.HeaderText = "item_charge_turnover"; this.item_charge_turnover.Name = "item_charge_turnover"; this.item_charge_turnover.DefaultCellStyle.Format = "N2"; this.item_charge_turnover.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.item_charge_turnover.ReadOnly = true; this.item_charge_turnover.Tag = "item_charge_turnover"; this.item_charge_turnover.Width = 80;
			this.item_refund.HeaderText = "item_refund"; this.item_refund.Name = "item_refund"; this.item_refund.DefaultCellStyle.Format = "N3"; this.item_refund.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.item_refund.ReadOnly = true; this.item_refund.Tag = "item_refund"; this.item_refund.Width = 80;
			this.item_refund_val.HeaderText = "item_refund_val"; this.item_refund_val.Name = "item_refund_val"; this.item_refund_val.DefaultCellStyle.Format = "N2"; this.item_refund_val.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.item_refund_val.ReadOnly = true; this.item_refund_val.Tag = "item_refund_val"; this.item_refund_val.Width = 80;
			this.item_last_z.HeaderText = "item_last_z"; this.item_last_z.Name = "item_last_z"; this.item_last_z.ReadOnly = true; this.item_last_z.Tag = "item_last_z"; this.item_last_z.Width = 70;
			this.item_z_time.HeaderText = "item_z_time"; this.item_z_time.Name = "item_z_time"; this.item_z_time.ReadOnly = true; this.item_z_time.Tag = "item_z_time"; this.item_z_time.Width = 110;
			// 
			// tabSubgroups
			// 
			this.tabSubgroups.Controls.Add(this.dataDepartments);
			this.tabSubgroups.Location = new Point(4, 22); this.tabSubgroups.Name = "tabSubgroups"; this.tabSubgroups.Padding = new Padding(3); this.tabSubgroups.Size = new Size(1000, 563); this.tabSubgroups.TabIndex = 1; this.tabSubgroups.Text = "tab_subgroups"; this.tabSubgroups.UseVisualStyleBackColor = true;
			// 
			// dataDepartments
			// 
			this.dataDepartments.Columns.AddRange(new DataGridViewColumn[] { this.dept_name, this.dept_price, this.dept_unit_name, this.dept_user_price, this.dept_native, this.dept_disabled, this.dept_price_limit, this.dept_payment, this.dept_tax_group, this.dept_category, this.dept_single, this.dept_intqty, this.dept_connected, this.dept_discount, this.dept_tare, this.dept_sales_qty, this.dept_sales, this.dept_sales_mk_qty, this.dept_sales_mk, this.dept_refund_qty, this.dept_refund, this.dept_refund_mk_qty, this.dept_refund_mk, this.dept_ctn, this.dept_last_z, this.dept_z_time, this.dept_rev_type, this.dept_exmpt, this.dept_write_359, this.dept_storno_qty, this.dept_storno });
			this.dataDepartments.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataDepartments.ContextMenuStrip = this.copyContextMenuStrip; this.dataDepartments.Dock = DockStyle.Fill; this.dataDepartments.Name = "dataDepartments"; this.dataDepartments.TabIndex = 0;
			this.dataDepartments.CellValueChanged += new DataGridViewCellEventHandler(this.dataDepartments_CellValueChanged);
			this.dataDepartments.UserAddedRow += added_row(new DataGridViewRowEventHandler(this.dataDepartments_UserAddedRow));
			this.dept_name.HeaderText = "dept_name"; this.dept_name.Name = "dept_name"; this.dept_name.MaxInputLength = 23; this.dept_name.Width = 170;
			this.dept_price.HeaderText = "dept_price"; this.dept_price.Name = "dept_price"; this.dept_price.DefaultCellStyle.Format = "N2"; this.dept_price.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.dept_price.Width = 80;
			this.dept_unit_name.HeaderText = "dept_unit_name"; this.dept_unit_name.Name = "dept_unit_name"; this.dept_unit_name.MaxInputLength = 6; this.dept_unit_name.Width = 60;
			this.dept_user_price.HeaderText = "dept_user_price"; this.dept_user_price.Name = "dept_user_price"; this.dept_user_price.DisplayMember = "Display"; this.dept_user_price.ValueMember = "Value"; this.dept_user_price.Width = 80;
			this.dept_native.HeaderText = "dept_native"; this.dept_native.Name = "dept_native"; this.dept_native.Width = 55;
			this.dept_disabled.HeaderText = "dept_disabled"; this.dept_disabled.Name = "dept_disabled"; this.dept_disabled.Width = 60;
			this.dept_price_limit.HeaderText = "dept_price_limit"; this.dept_price_limit.Name = "dept_price_limit"; this.dept_price_limit.DefaultCellStyle.Format = "N2"; this.dept_price_limit.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.dept_price_limit.Width = 80;
			this.dept_payment.HeaderText = "dept_payment"; this.dept_payment.Name = "dept_payment"; this.dept_payment.MaxInputLength = 1; this.dept_payment.Width = 60;
			this.dept_tax_group.HeaderText = "dept_tax_group"; this.dept_tax_group.Name = "dept_tax_group"; this.dept_tax_group.MaxInputLength = 1; this.dept_tax_group.Width = 45;
			this.dept_category.HeaderText = "dept_category"; this.dept_category.Name = "dept_category"; this.dept_category.MaxInputLength = 2; this.dept_category.Width = 70;
			this.dept_single.HeaderText = "dept_single"; this.dept_single.Name = "dept_single"; this.dept_single.Width = 60;
			this.dept_intqty.HeaderText = "dept_intqty"; this.dept_intqty.Name = "dept_intqty"; this.dept_intqty.Width = 60;
			this.dept_connected.HeaderText = "dept_connected"; this.dept_connected.Name = "dept_connected"; this.dept_connected.MaxInputLength = 3; this.dept_connected.Width = 70;
			this.dept_discount.HeaderText = "dept_discount"; this.dept_discount.Name = "dept_discount"; this.dept_discount.DisplayMember = "Display"; this.dept_discount.ValueMember = "Value"; this.dept_discount.Width = 90;
			this.dept_tare.HeaderText = "dept_tare"; this.dept_tare.Name = "dept_tare"; this.dept_tare.DisplayMember = "Display"; this.dept_tare.ValueMember = "Value"; this.dept_tare.Width = 70;
			this.dept_sales_qty.HeaderText = "dept_sales_qty"; this.dept_sales_qty.Name = "dept_sales_qty"; this.dept_sales_qty.DefaultCellStyle.Format = "N3"; this.dept_sales_qty.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.dept_sales_qty.ReadOnly = true; this.dept_sales_qty.Width = 80;
			this.dept_sales.HeaderText = "dept_sales"; this.dept_sales.Name = "dept_sales"; this.dept_sales.DefaultCellStyle.Format = "N2"; this.dept_sales.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.dept_sales.ReadOnly = true; this.dept_sales.Width = 80;
			this.dept_sales_mk_qty.HeaderText = "dept_sales_mk_qty"; this.dept_sales_mk_qty.Name = "dept_sales_mk_qty"; this.dept_sales_mk_qty.DefaultCellStyle.Format = "N3"; this.dept_sales_mk_qty.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.dept_sales_mk_qty.ReadOnly = true; this.dept_sales_mk_qty.Width = 80;
			this.dept_sales_mk.HeaderText = "dept_sales_mk"; this.dept_sales_mk.Name = "dept_sales_mk"; this.dept_sales_mk.DefaultCellStyle.Format = "N2"; this.dept_sales_mk.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.dept_sales_mk.ReadOnly = true; this.dept_sales_mk.Width = 80;
			this.dept_refund_qty.HeaderText = "dept_refund_qty"; this.dept_refund_qty.Name = "dept_refund_qty"; this.dept_refund_qty.DefaultCellStyle.Format = "N3"; this.dept_refund_qty.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.dept_refund_qty.ReadOnly = true; this.dept_refund_qty.Width = 80;
			this.dept_refund.HeaderText = "dept_refund"; this.dept_refund.Name = "dept_refund"; this.dept_refund.DefaultCellStyle.Format = "N2"; this.dept_refund.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.dept_refund.ReadOnly = true; this.dept_refund.Width = 80;
			this.dept_refund_mk_qty.HeaderText = "dept_refund_mk_qty"; this.dept_refund_mk_qty.Name = "dept_refund_mk_qty"; this.dept_refund_mk_qty.DefaultCellStyle.Format = "N3"; this.dept_refund_mk_qty.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.dept_refund_mk_qty.ReadOnly = true; this.dept_refund_mk_qty.Width = 80;
			this.dept_refund_mk.HeaderText = "dept_refund_mk"; this.dept_refund_mk.Name = "dept_refund_mk"; this.dept_refund_mk.DefaultCellStyle.Format = "N2"; this.dept_refund_mk.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.dept_refund_mk.ReadOnly = true; this.dept_refund_mk.Width = 80;
			this.dept_ctn.HeaderText = "dept_ctn"; this.dept_ctn.Name = "dept_ctn"; this.dept_ctn.ReadOnly = true; this.dept_ctn.Width = 60;
			this.dept_last_z.HeaderText = "dept_last_z"; this.dept_last_z.Name = "dept_last_z"; this.dept_last_z.ReadOnly = true; this.dept_last_z.Width = 70;
			this.dept_z_time.HeaderText = "dept_z_time"; this.dept_z_time.Name = "dept_z_time"; this.dept_z_time.ReadOnly = true; this.dept_z_time.Width = 110;
			this.dept_rev_type.HeaderText = "dept_rev_type"; this.dept_rev_type.Name = "dept_rev_type"; this.dept_rev_type.MaxInputLength = 2; this.dept_rev_type.Width = 70;
			this.dept_exmpt.HeaderText = "dept_exmpt"; this.dept_exmpt.Name = "dept_exmpt"; this.dept_exmpt.MaxInputLength = 3; this.dept_exmpt.Width = 70;
			this.dept_write_359.HeaderText = "dept_write_359"; this.dept_write_359.Name = "dept_write_359"; this.dept_write_359.Width = 70;
			this.dept_storno_qty.HeaderText = "dept_storno_qty"; this.dept_storno_qty.Name = "dept_storno_qty"; this.dept_storno_qty.DefaultCellStyle.Format = "N3"; this.dept_storno_qty.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.dept_storno_qty.ReadOnly = true; this.dept_storno_qty.Width = 80;
			this.dept_storno.HeaderText = "dept_storno"; this.dept_storno.Name = "dept_storno"; this.dept_storno.DefaultCellStyle.Format = "N2"; this.dept_storno.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.dept_storno.ReadOnly = true; this.dept_storno.Width = 80;
			// 
			// tabClients
			// 
			this.tabClients.Controls.Add(this.dataClients);
			this.tabClients.Location = new Point(4, 22); this.tabClients.Name = "tabClients"; this.tabClients.Padding = new Padding(3); this.tabClients.Size = new Size(1000, 563); this.tabClients.TabIndex = 2; this.tabClients.Text = "tab_clients"; this.tabClients.UseVisualStyleBackColor = true;
			// 
			// dataClients
			// 
			this.dataClients.Columns.AddRange(new DataGridViewColumn[] { this.cl_name, this.cl_hq, this.cl_address, this.cl_tax_office, this.cl_profession, this.cl_citizen_card, this.cl_city, this.cl_vatnumber, this.cl_uic_type, this.cl_bulstat, this.cl_person, this.cl_text, this.cl_text2, this.cl_text3, this.cl_text4, this.cl_discount, this.cl_discount_mode, this.cl_turnover, this.cl_turnover_refund });
			this.dataClients.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataClients.ContextMenuStrip = this.copyContextMenuStrip; this.dataClients.Dock = DockStyle.Fill; this.dataClients.Name = "dataClients"; this.dataClients.TabIndex = 0;
			this.dataClients.CellContentClick += new DataGridViewCellEventHandler(this.dataClients_CellContentClick);
			this.dataClients.UserAddedRow += added_row(new DataGridViewRowEventHandler(this.dataClients_UserAddedRow));
			this.dataClients.RowsAdded += new DataGridViewRowsAddedEventHandler(this.dataClients_RowsAdded);
			this.cl_name.HeaderText = "cl_name"; this.cl_name.Name = "cl_name"; this.cl_name.MaxInputLength = 30; this.cl_name.Width = 170;
			this.cl_hq.HeaderText = "cl_hq"; this.cl_hq.Name = "cl_hq"; this.cl_hq.MaxInputLength = 30; this.cl_hq.Width = 120;
			this.cl_address.HeaderText = "cl_address"; this.cl_address.Name = "cl_address"; this.cl_address.MaxInputLength = 30; this.cl_address.Width = 170;
			this.cl_tax_office.HeaderText = "cl_tax_office"; this.cl_tax_office.Name = "cl_tax_office"; this.cl_tax_office.MaxInputLength = 20; this.cl_tax_office.Width = 110;
			this.cl_profession.HeaderText = "cl_profession"; this.cl_profession.Name = "cl_profession"; this.cl_profession.MaxInputLength = 30; this.cl_profession.Width = 140;
			this.cl_citizen_card.HeaderText = "cl_citizen_card"; this.cl_citizen_card.Name = "cl_citizen_card"; this.cl_citizen_card.MaxInputLength = 19; this.cl_citizen_card.Width = 110;
			this.cl_city.HeaderText = "cl_city"; this.cl_city.Name = "cl_city"; this.cl_city.MaxInputLength = 30; this.cl_city.Width = 100;
			this.cl_vatnumber.HeaderText = "cl_vatnumber"; this.cl_vatnumber.Name = "cl_vatnumber"; this.cl_vatnumber.MaxInputLength = 12; this.cl_vatnumber.Width = 100;
			this.cl_uic_type.HeaderText = "cl_uic_type"; this.cl_uic_type.Name = "cl_uic_type"; this.cl_uic_type.DisplayMember = "Display"; this.cl_uic_type.ValueMember = "Value"; this.cl_uic_type.Width = 110;
			this.cl_bulstat.HeaderText = "cl_bulstat"; this.cl_bulstat.Name = "cl_bulstat"; this.cl_bulstat.MaxInputLength = 13; this.cl_bulstat.Width = 100;
			this.cl_person.HeaderText = "cl_person"; this.cl_person.Name = "cl_person"; this.cl_person.MaxInputLength = 30; this.cl_person.Width = 140;
			this.cl_text.HeaderText = "cl_text"; this.cl_text.Name = "cl_text"; this.cl_text.MaxInputLength = 30; this.cl_text.Width = 100;
			this.cl_text2.HeaderText = "cl_text2"; this.cl_text2.Name = "cl_text2"; this.cl_text2.MaxInputLength = 30; this.cl_text2.Width = 100;
			this.cl_text3.HeaderText = "cl_text3"; this.cl_text3.Name = "cl_text3"; this.cl_text3.MaxInputLength = 30; this.cl_text3.Width = 100;
			this.cl_text4.HeaderText = "cl_text4"; this.cl_text4.Name = "cl_text4"; this.cl_text4.MaxInputLength = 30; this.cl_text4.Width = 100;
			this.cl_discount.HeaderText = "cl_discount"; this.cl_discount.Name = "cl_discount"; this.cl_discount.Width = 70;
			this.cl_discount_mode.HeaderText = "cl_discount_mode"; this.cl_discount_mode.Name = "cl_discount_mode"; this.cl_discount_mode.DisplayMember = "Display"; this.cl_discount_mode.ValueMember = "Value"; this.cl_discount_mode.Width = 100;
			this.cl_turnover.HeaderText = "cl_turnover"; this.cl_turnover.Name = "cl_turnover"; this.cl_turnover.DefaultCellStyle.Format = "N2"; this.cl_turnover.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.cl_turnover.ReadOnly = true; this.cl_turnover.Width = 90;
			this.cl_turnover_refund.HeaderText = "cl_turnover_refund"; this.cl_turnover_refund.Name = "cl_turnover_refund"; this.cl_turnover_refund.DefaultCellStyle.Format = "N2"; this.cl_turnover_refund.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.cl_turnover_refund.ReadOnly = true; this.cl_turnover_refund.Width = 90;
			// 
			// tabOperators
			// 
			this.tabOperators.Controls.Add(this.dataOperators);
			this.tabOperators.Location = new Point(4, 22); this.tabOperators.Name = "tabOperators"; this.tabOperators.Padding = new Padding(3); this.tabOperators.Size = new Size(1000, 563); this.tabOperators.TabIndex = 3; this.tabOperators.Text = "tab_operators"; this.tabOperators.UseVisualStyleBackColor = true;
			// 
			// dataOperators
			// 
			this.dataOperators.Columns.AddRange(new DataGridViewColumn[] { this.op_name, this.op_password, this.op_priv_1, this.op_priv_2, this.op_priv_3, this.op_priv_4, this.op_priv_5, this.op_priv_6, this.op_priv_7, this.op_priv_8 });
			this.dataOperators.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataOperators.ContextMenuStrip = this.copyContextMenuStrip; this.dataOperators.Dock = DockStyle.Fill; this.dataOperators.Name = "dataOperators"; this.dataOperators.TabIndex = 0;
			this.op_name.HeaderText = "op_name"; this.op_name.Name = "op_name"; this.op_name.MaxInputLength = 20; this.op_name.Width = 170;
			this.op_password.HeaderText = "op_password"; this.op_password.Name = "op_password"; this.op_password.MaxInputLength = 6; this.op_password.Width = 90;
			this.op_priv_1.HeaderText = "op_priv_1"; this.op_priv_1.Name = "op_priv_1"; this.op_priv_1.Width = 60;
			this.op_priv_2.HeaderText = "op_priv_2"; this.op_priv_2.Name = "op_priv_2"; this.op_priv_2.Width = 60;
			this.op_priv_3.HeaderText = "op_priv_3"; this.op_priv_3.Name = "op_priv_3"; this.op_priv_3.Width = 60;
			this.op_priv_4.HeaderText = "op_priv_4"; this.op_priv_4.Name = "op_priv_4"; this.op_priv_4.Width = 60;
			this.op_priv_5.HeaderText = "op_priv_5"; this.op_priv_5.Name = "op_priv_5"; this.op_priv_5.Width = 60;
			this.op_priv_6.HeaderText = "op_priv_6"; this.op_priv_6.Name = "op_priv_6"; this.op_priv_6.Width = 60;
			this.op_priv_7.HeaderText = "op_priv_7"; this.op_priv_7.Name = "op_priv_7"; this.op_priv_7.Width = 60;
			this.op_priv_8.HeaderText = "op_priv_8"; this.op_priv_8.Name = "op_priv_8"; this.op_priv_8.Width = 60;
			// 
			// tabDiscounts
			// 
			this.tabDiscounts.Controls.Add(this.dataDiscounts);
			this.tabDiscounts.Location = new Point(4, 22); this.tabDiscounts.Name = "tabDiscounts"; this.tabDiscounts.Padding = new Padding(3); this.tabDiscounts.Size = new Size(1000, 563); this.tabDiscounts.TabIndex = 4; this.tabDiscounts.Text = "tab_discounts"; this.tabDiscounts.UseVisualStyleBackColor = true;
			// 
			// dataDiscounts
			// 
			this.dataDiscounts.Columns.AddRange(new DataGridViewColumn[] { this.dsc_value, this.dsc_perc, this.dsc_add });
			this.dataDiscounts.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataDiscounts.ContextMenuStrip = this.copyContextMenuStrip; this.dataDiscounts.Dock = DockStyle.Fill; this.dataDiscounts.Name = "dataDiscounts"; this.dataDiscounts.TabIndex = 0;
			this.dsc_value.HeaderText = "dsc_value"; this.dsc_value.Name = "dsc_value"; this.dsc_value.DefaultCellStyle.Format = "N2"; this.dsc_value.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.dsc_value.Width = 90;
			this.dsc_perc.HeaderText = "dsc_perc"; this.dsc_perc.Name = "dsc_perc"; this.dsc_perc.Width = 70;
			this.dsc_add.HeaderText = "dsc_add"; this.dsc_add.Name = "dsc_add"; this.dsc_add.Width = 80;
			// 
			// tabCategories
			// 
			this.tabCategories.Controls.Add(this.dataCategory);
			this.tabCategories.Location = new Point(4, 22); this.tabCategories.Name = "tabCategories"; this.tabCategories.Padding = new Padding(3); this.tabCategories.Size = new Size(1000, 563); this.tabCategories.TabIndex = 5; this.tabCategories.Text = "tab_categories"; this.tabCategories.UseVisualStyleBackColor = true;
			// 
			// dataCategory
			// 
			this.dataCategory.Columns.AddRange(new DataGridViewColumn[] { this.cat_name, this.cat_turnover, this.cat_sold, this.cat_refund_turnover, this.cat_refund_count });
			this.dataCategory.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataCategory.AllowUserToDeleteRows = false; this.dataCategory.ContextMenuStrip = this.copyContextMenuStrip; this.dataCategory.Dock = DockStyle.Fill; this.dataCategory.Name = "dataCategory"; this.dataCategory.TabIndex = 0;
			this.cat_name.HeaderText = "cat_name"; this.cat_name.Name = "cat_name"; this.cat_name.MaxInputLength = 23; this.cat_name.Width = 180;
			this.cat_turnover.HeaderText = "cat_turnover"; this.cat_turnover.Name = "cat_turnover"; this.cat_turnover.DefaultCellStyle.Format = "N2"; this.cat_turnover.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.cat_turnover.ReadOnly = true; this.cat_turnover.Width = 100;
			this.cat_sold.HeaderText = "cat_sold"; this.cat_sold.Name = "cat_sold"; this.cat_sold.DefaultCellStyle.Format = "N3"; this.cat_sold.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.cat_sold.ReadOnly = true; this.cat_sold.Width = 90;
			this.cat_refund_turnover.HeaderText = "cat_refund_turnover"; this.cat_refund_turnover.Name = "cat_refund_turnover"; this.cat_refund_turnover.DefaultCellStyle.Format = "N2"; this.cat_refund_turnover.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.cat_refund_turnover.ReadOnly = true; this.cat_refund_turnover.Width = 110;
			this.cat_refund_count.HeaderText = "cat_refund_count"; this.cat_refund_count.Name = "cat_refund_count"; this.cat_refund_count.DefaultCellStyle.Format = "N0"; this.cat_refund_count.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.cat_refund_count.ReadOnly = true; this.cat_refund_count.Width = 90;
			// 
			// tabCompanyInfo
			// 
			this.tabCompanyInfo.Controls.Add(this.dataCompanyInfo);
			this.tabCompanyInfo.Location = new Point(4, 22); this.tabCompanyInfo.Name = "tabCompanyInfo"; this.tabCompanyInfo.Padding = new Padding(3); this.tabCompanyInfo.Size = new Size(1000, 563); this.tabCompanyInfo.TabIndex = 6; this.tabCompanyInfo.Text = "tab_company_info"; this.tabCompanyInfo.UseVisualStyleBackColor = true;
			// 
			// dataCompanyInfo
			// 
			this.dataCompanyInfo.Columns.AddRange(new DataGridViewColumn[] { this.hdr_text, this.hdr_text_rs, this.hdr_text_en, this.hdr_width, this.hdr_align });
			this.dataCompanyInfo.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataCompanyInfo.AllowUserToDeleteRows = false; this.dataCompanyInfo.ContextMenuStrip = this.copyContextMenuStrip; this.dataCompanyInfo.Dock = DockStyle.Fill; this.dataCompanyInfo.Name = "dataCompanyInfo"; this.dataCompanyInfo.TabIndex = 0;
			this.dataCompanyInfo.CellValueChanged += new DataGridViewCellEventHandler(this.dataCompanyInfo_CellValueChanged);
			this.dataCompanyInfo.RowsAdded += new DataGridViewRowsAddedEventHandler(this.dataCompanyInfo_RowsAdded);
			this.dataCompanyInfo.CellEndEdit += new DataGridViewCellEventHandler(this.dataCompanyInfo_CellEndEdit);
			this.dataCompanyInfo.Validated += new System.EventHandler(this.dataCompanyInfo_Validated);
			this.dataCompanyInfo.CellContentClick += new DataGridViewCellEventHandler(this.dataCompanyInfo_CellContentClick);
			this.dataCompanyInfo.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataCompanyInfo_CurrentCellDirtyStateChanged);
			this.hdr_text.HeaderText = "hdr_text"; this.hdr_text.Name = "hdr_text"; this.hdr_text.MaxInputLength = 35; this.hdr_text.DefaultCellStyle.Font = new Font("Courier New", 9F); this.hdr_text.Width = 320;
			this.hdr_text_rs.HeaderText = "hdr_text_rs"; this.hdr_text_rs.Name = "hdr_text_rs"; this.hdr_text_rs.MaxInputLength = 35; this.hdr_text_rs.Width = 260;
			this.hdr_text_en.HeaderText = "hdr_text_en"; this.hdr_text_en.Name = "hdr_text_en"; this.hdr_text_en.MaxInputLength = 35; this.hdr_text_en.Width = 260;
			this.hdr_width.HeaderText = "hdr_width"; this.hdr_width.Name = "hdr_width"; this.hdr_width.Width = 90;
			this.hdr_align.HeaderText = "hdr_align"; this.hdr_align.Name = "hdr_align"; this.hdr_align.DisplayMember = "Display"; this.hdr_align.ValueMember = "Value"; this.hdr_align.Width = 100;
			// 
			// tabHeaders
			// 
			this.tabHeaders.Controls.Add(this.dataHeaders);
			this.tabHeaders.Location = new Point(4, 22); this.tabHeaders.Name = "tabHeaders"; this.tabHeaders.Padding = new Padding(3); this.tabHeaders.Size = new Size(1000, 563); this.tabHeaders.TabIndex = 7; this.tabHeaders.Text = "tab_headers"; this.tabHeaders.UseVisualStyleBackColor = true;
			// 
			// dataHeaders
			// 
			this.dataHeaders.Columns.AddRange(new DataGridViewColumn[] { this.hdr2_text, this.hdr2_align });
			this.dataHeaders.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataHeaders.AllowUserToDeleteRows = false; this.dataHeaders.ContextMenuStrip = this.copyContextMenuStrip; this.dataHeaders.Dock = DockStyle.Fill; this.dataHeaders.Name = "dataHeaders"; this.dataHeaders.TabIndex = 0;
			this.dataHeaders.CellValueChanged += new DataGridViewCellEventHandler(this.dataHeaders_CellValueChanged);
			this.dataHeaders.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataHeaders_EditingControlShowing);
			this.dataHeaders.RowsAdded += new DataGridViewRowsAddedEventHandler(this.dataHeaders_RowsAdded);
			this.dataHeaders.CellEnter += new DataGridViewCellEventHandler(this.dataHeaders_CellEnter);
			this.dataHeaders.CellEndEdit += new DataGridViewCellEventHandler(this.dataHeaders_CellEndEdit);
			this.hdr2_text.HeaderText = "hdr2_text"; this.hdr2_text.Name = "hdr2_text"; this.hdr2_text.MaxInputLength = 32; this.hdr2_text.DefaultCellStyle.Font = new Font("Courier New", 9F); this.hdr2_text.Width = 320;
			this.hdr2_align.HeaderText = "hdr2_align"; this.hdr2_align.Name = "hdr2_align"; this.hdr2_align.DisplayMember = "Display"; this.hdr2_align.ValueMember = "Value"; this.hdr2_align.Width = 100;
			// 
			// tabHeadersPL
			// 
			this.tabHeadersPL.Controls.Add(this.dataHeader2);
			this.tabHeadersPL.Location = new Point(4, 22); this.tabHeadersPL.Name = "tabHeadersPL"; this.tabHeadersPL.Padding = new Padding(3); this.tabHeadersPL.Size = new Size(1000, 563); this.tabHeadersPL.TabIndex = 8; this.tabHeadersPL.Text = "tab_headers_pl"; this.tabHeadersPL.UseVisualStyleBackColor = true;
			// 
			// dataHeader2
			// 
			this.dataHeader2.Columns.AddRange(new DataGridViewColumn[] { this.hdr_type, this.hdr_data });
			this.dataHeader2.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataHeader2.AllowUserToDeleteRows = false; this.dataHeader2.ContextMenuStrip = this.copyContextMenuStrip; this.dataHeader2.Dock = DockStyle.Fill; this.dataHeader2.Name = "dataHeader2"; this.dataHeader2.TabIndex = 0;
			this.hdr_type.HeaderText = "hdr_type"; this.hdr_type.Name = "hdr_type"; this.hdr_type.ReadOnly = true; this.hdr_type.Width = 180;
			this.hdr_data.HeaderText = "hdr_data"; this.hdr_data.Name = "hdr_data"; this.hdr_data.MaxInputLength = 70; this.hdr_data.Width = 450;
			// 
			// tabOwnerInfo
			// 
			this.tabOwnerInfo.Controls.Add(this.dataOwner);
			this.tabOwnerInfo.Location = new Point(4, 22); this.tabOwnerInfo.Name = "tabOwnerInfo"; this.tabOwnerInfo.Padding = new Padding(3); this.tabOwnerInfo.Size = new Size(1000, 563); this.tabOwnerInfo.TabIndex = 9; this.tabOwnerInfo.Text = "tab_owner_info"; this.tabOwnerInfo.UseVisualStyleBackColor = true;
			// 
			// dataOwner
			// 
			this.dataOwner.Columns.AddRange(new DataGridViewColumn[] { this.owd_descr, this.owd_text });
			this.dataOwner.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataOwner.AllowUserToDeleteRows = false; this.dataOwner.ContextMenuStrip = this.copyContextMenuStrip; this.dataOwner.Dock = DockStyle.Fill; this.dataOwner.Name = "dataOwner"; this.dataOwner.TabIndex = 0;
			this.dataOwner.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataOwner_EditingControlShowing);
			this.dataOwner.SelectionChanged += new System.EventHandler(this.dataOwner_SelectionChanged);
			this.owd_descr.HeaderText = "owd_descr"; this.owd_descr.Name = "owd_descr"; this.owd_descr.ReadOnly = true; this.owd_descr.Width = 180;
			this.owd_text.HeaderText = "owd_text"; this.owd_text.Name = "owd_text"; this.owd_text.MaxInputLength = 96; this.owd_text.Width = 500;
			// 
			// tabSettings
			// 
			this.tabSettings.Controls.Add(this.dataSettings);
			this.tabSettings.Location = new Point(4, 22); this.tabSettings.Name = "tabSettings"; this.tabSettings.Padding = new Padding(3); this.tabSettings.Size = new Size(1000, 563); this.tabSettings.TabIndex = 10; this.tabSettings.Text = "tab_settings"; this.tabSettings.UseVisualStyleBackColor = true;
			// 
			// dataSettings
			// 
			this.dataSettings.Columns.AddRange(new DataGridViewColumn[] { this.opt_ticket, this.opt_discount, this.opt_addition, this.opt_price_limit });
			this.dataSettings.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataSettings.AllowUserToDeleteRows = false; this.dataSettings.ContextMenuStrip = this.copyContextMenuStrip; this.dataSettings.Dock = DockStyle.Fill; this.dataSettings.Name = "dataSettings"; this.dataSettings.TabIndex = 0;
			this.dataSettings.Validating += new System.ComponentModel.CancelEventHandler(this.dataSettings_Validating);
			this.dataSettings.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataSettings_CellValidating);
			this.opt_ticket.HeaderText = "opt_ticket"; this.opt_ticket.Name = "opt_ticket"; this.opt_ticket.DefaultCellStyle.Format = "N2"; this.opt_ticket.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.opt_ticket.Width = 120;
			this.opt_discount.HeaderText = "opt_discount"; this.opt_discount.Name = "opt_discount"; this.opt_discount.DefaultCellStyle.Format = "N2"; this.opt_discount.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.opt_discount.Width = 120;
			this.opt_addition.HeaderText = "opt_addition"; this.opt_addition.Name = "opt_addition"; this.opt_addition.DefaultCellStyle.Format = "N2"; this.opt_addition.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.opt_addition.Width = 120;
			this.opt_price_limit.HeaderText = "opt_price_limit"; this.opt_price_limit.Name = "opt_price_limit"; this.opt_price_limit.DefaultCellStyle.Format = "N2"; this.opt_price_limit.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.opt_price_limit.Width = 120;
			// 
			// tabPayments
			// 
			this.tabPayments.Controls.Add(this.dataPayments);
			this.tabPayments.Location = new Point(4, 22); this.tabPayments.Name = "tabPayments"; this.tabPayments.Padding = new Padding(3); this.tabPayments.Size = new Size(1000, 563); this.tabPayments.TabIndex = 11; this.tabPayments.Text = "tab_payments"; this.tabPayments.UseVisualStyleBackColor = true;
			// 
			// dataPayments
			// 
			this.dataPayments.Columns.AddRange(new DataGridViewColumn[] { this.pay_name, this.pay_type });
			this.dataPayments.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataPayments.AllowUserToDeleteRows = false; this.dataPayments.ContextMenuStrip = this.copyContextMenuStrip; this.dataPayments.Dock = DockStyle.Fill; this.dataPayments.Name = "dataPayments"; this.dataPayments.TabIndex = 0;
			this.pay_name.HeaderText = "pay_name"; this.pay_name.Name = "pay_name"; this.pay_name.MaxInputLength = 10; this.pay_name.Width = 150;
			this.pay_type.HeaderText = "pay_type"; this.pay_type.Name = "pay_type"; this.pay_type.DisplayMember = "Display"; this.pay_type.ValueMember = "Value"; this.pay_type.Width = 120;
			// 
			// tabCurrencyRate
			// 
			this.tabCurrencyRate.Controls.Add(this.dataCurrencyRate);
			this.tabCurrencyRate.Location = new Point(4, 22); this.tabCurrencyRate.Name = "tabCurrencyRate"; this.tabCurrencyRate.Padding = new Padding(3); this.tabCurrencyRate.Size = new Size(1000, 563); this.tabCurrencyRate.TabIndex = 12; this.tabCurrencyRate.Text = "tab_currency_rate"; this.tabCurrencyRate.UseVisualStyleBackColor = true;
			// 
			// dataCurrencyRate
			// 
			this.dataCurrencyRate.Columns.AddRange(new DataGridViewColumn[] { this.crn_name, this.crn_rate, this.crn_enable });
			this.dataCurrencyRate.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataCurrencyRate.AllowUserToDeleteRows = false; this.dataCurrencyRate.ContextMenuStrip = this.copyContextMenuStrip; this.dataCurrencyRate.Dock = DockStyle.Fill; this.dataCurrencyRate.Name = "dataCurrencyRate"; this.dataCurrencyRate.TabIndex = 0;
			this.crn_name.HeaderText = "crn_name"; this.crn_name.Name = "crn_name"; this.crn_name.MaxInputLength = 3; this.crn_name.Width = 100;
			this.crn_rate.HeaderText = "crn_rate"; this.crn_rate.Name = "crn_rate"; this.crn_rate.DefaultCellStyle.Format = "N4"; this.crn_rate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.crn_rate.Width = 100;
			this.crn_enable.HeaderText = "crn_enable"; this.crn_enable.Name = "crn_enable"; this.crn_enable.Width = 70;
			// 
			// tabOtherCharges
			// 
			this.tabOtherCharges.Controls.Add(this.dataOtherCharges);
			this.tabOtherCharges.Location = new Point(4, 22); this.tabOtherCharges.Name = "tabOtherCharges"; this.tabOtherCharges.Padding = new Padding(3); this.tabOtherCharges.Size = new Size(1000, 563); this.tabOtherCharges.TabIndex = 13; this.tabOtherCharges.Text = "tab_other_charges"; this.tabOtherCharges.UseVisualStyleBackColor = true;
			// 
			// dataOtherCharges
			// 
			this.dataOtherCharges.Columns.AddRange(new DataGridViewColumn[] { this.ot_name });
			this.dataOtherCharges.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataOtherCharges.ContextMenuStrip = this.copyContextMenuStrip; this.dataOtherCharges.Dock = DockStyle.Fill; this.dataOtherCharges.Name = "dataOtherCharges"; this.dataOtherCharges.TabIndex = 0;
			this.ot_name.HeaderText = "ot_name"; this.ot_name.Name = "ot_name"; this.ot_name.MaxInputLength = 12; this.ot_name.Width = 150;
			// 
			// tabPackages
			// 
			this.tabPackages.Controls.Add(this.dataPackages);
			this.tabPackages.Location = new Point(4, 22); this.tabPackages.Name = "tabPackages"; this.tabPackages.Padding = new Padding(3); this.tabPackages.Size = new Size(1000, 563); this.tabPackages.TabIndex = 14; this.tabPackages.Text = "tab_packages"; this.tabPackages.UseVisualStyleBackColor = true;
			// 
			// dataPackages
			// 
			this.dataPackages.Columns.AddRange(new DataGridViewColumn[] { this.pack_name, this.pack_price, this.pack_sales_qty, this.pack_sales, this.pack_refund_qty, this.pack_refund, this.pack_last_z, this.pack_z_time });
			this.dataPackages.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataPackages.ContextMenuStrip = this.copyContextMenuStrip; this.dataPackages.Dock = DockStyle.Fill; this.dataPackages.Name = "dataPackages"; this.dataPackages.TabIndex = 0;
			this.pack_name.HeaderText = "pack_name"; this.pack_name.Name = "pack_name"; this.pack_name.MaxInputLength = 20; this.pack_name.Width = 170;
			this.pack_price.HeaderText = "pack_price"; this.pack_price.Name = "pack_price"; this.pack_price.DefaultCellStyle.Format = "N2"; this.pack_price.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.pack_price.Width = 80;
			this.pack_sales_qty.HeaderText = "pack_sales_qty"; this.pack_sales_qty.Name = "pack_sales_qty"; this.pack_sales_qty.DefaultCellStyle.Format = "N3"; this.pack_sales_qty.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.pack_sales_qty.ReadOnly = true; this.pack_sales_qty.Width = 80;
			this.pack_sales.HeaderText = "pack_sales"; this.pack_sales.Name = "pack_sales"; this.pack_sales.DefaultCellStyle.Format = "N2"; this.pack_sales.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.pack_sales.ReadOnly = true; this.pack_sales.Width = 80;
			this.pack_refund_qty.HeaderText = "pack_refund_qty"; this.pack_refund_qty.Name = "pack_refund_qty"; this.pack_refund_qty.DefaultCellStyle.Format = "N3"; this.pack_refund_qty.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.pack_refund_qty.ReadOnly = true; this.pack_refund_qty.Width = 80;
			this.pack_refund.HeaderText = "pack_refund"; this.pack_refund.Name = "pack_refund"; this.pack_refund.DefaultCellStyle.Format = "N2"; this.pack_refund.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.pack_refund.ReadOnly = true; this.pack_refund.Width = 80;
			this.pack_last_z.HeaderText = "pack_last_z"; this.pack_last_z.Name = "pack_last_z"; this.pack_last_z.ReadOnly = true; this.pack_last_z.Width = 70;
			this.pack_z_time.HeaderText = "pack_z_time"; this.pack_z_time.Name = "pack_z_time"; this.pack_z_time.ReadOnly = true; this.pack_z_time.Width = 110;
			// 
			// tabItemText
			// 
			this.tabItemText.Controls.Add(this.dataItemText);
			this.tabItemText.Location = new Point(4, 22); this.tabItemText.Name = "tabItemText"; this.tabItemText.Padding = new Padding(3); this.tabItemText.Size = new Size(1000, 563); this.tabItemText.TabIndex = 15; this.tabItemText.Text = "tab_item_text"; this.tabItemText.UseVisualStyleBackColor = true;
			// 
			// dataItemText
			// 
			this.dataItemText.Columns.AddRange(new DataGridViewColumn[] { this.itxt_name });
			this.dataItemText.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataItemText.ContextMenuStrip = this.copyContextMenuStrip; this.dataItemText.Dock = DockStyle.Fill; this.dataItemText.Name = "dataItemText"; this.dataItemText.TabIndex = 0;
			this.itxt_name.HeaderText = "itxt_name"; this.itxt_name.Name = "itxt_name"; this.itxt_name.MaxInputLength = 40; this.itxt_name.Width = 320;
			// 
			// tabUOM
			// 
			this.tabUOM.Controls.Add(this.dataUOM);
			this.tabUOM.Location = new Point(4, 22); this.tabUOM.Name = "tabUOM"; this.tabUOM.Padding = new Padding(3); this.tabUOM.Size = new Size(1000, 563); this.tabUOM.TabIndex = 16; this.tabUOM.Text = "tab_uom"; this.tabUOM.UseVisualStyleBackColor = true;
			// 
			// dataUOM
			// 
			this.dataUOM.Columns.AddRange(new DataGridViewColumn[] { this.unit_name });
			this.dataUOM.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataUOM.AllowUserToDeleteRows = false; this.dataUOM.ContextMenuStrip = this.copyContextMenuStrip; this.dataUOM.Dock = DockStyle.Fill; this.dataUOM.Name = "dataUOM"; this.dataUOM.TabIndex = 0;
			this.dataUOM.CellValueChanged += new DataGridViewCellEventHandler(this.dataUOM_CellValueChanged);
			this.unit_name.HeaderText = "unit_name"; this.unit_name.Name = "unit_name"; this.unit_name.MaxInputLength = 6; this.unit_name.Width = 150;
			// 
			// tabBarcode
			// 
			this.tabBarcode.Controls.Add(this.dataSetBarcode);
			this.tabBarcode.Location = new Point(4, 22); this.tabBarcode.Name = "tabBarcode"; this.tabBarcode.Padding = new Padding(3); this.tabBarcode.Size = new Size(1000, 563); this.tabBarcode.TabIndex = 17; this.tabBarcode.Text = "tab_barcode"; this.tabBarcode.UseVisualStyleBackColor = true;
			// 
			// dataSetBarcode
			// 
			this.dataSetBarcode.Columns.AddRange(new DataGridViewColumn[] { this.bar_item, this.bar_code });
			this.dataSetBarcode.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataSetBarcode.ContextMenuStrip = this.copyContextMenuStrip; this.dataSetBarcode.Dock = DockStyle.Fill; this.dataSetBarcode.Name = "dataSetBarcode"; this.dataSetBarcode.TabIndex = 0;
			this.bar_item.HeaderText = "bar_item"; this.bar_item.Name = "bar_item"; this.bar_item.ReadOnly = true; this.bar_item.Width = 170;
			this.bar_code.HeaderText = "bar_code"; this.bar_code.Name = "bar_code"; this.bar_code.MaxInputLength = 20; this.bar_code.Width = 130;
			// 
			// tabPrice
			// 
			this.tabPrice.Controls.Add(this.dataSetPrice);
			this.tabPrice.Location = new Point(4, 22); this.tabPrice.Name = "tabPrice"; this.tabPrice.Padding = new Padding(3); this.tabPrice.Size = new Size(1000, 563); this.tabPrice.TabIndex = 18; this.tabPrice.Text = "tab_price"; this.tabPrice.UseVisualStyleBackColor = true;
			// 
			// dataSetPrice
			// 
			this.dataSetPrice.Columns.AddRange(new DataGridViewColumn[] { this.sp_item, this.sp_price, this.sp_user_price, this.sp_dept_connected, this.sp_unit });
			this.dataSetPrice.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataSetPrice.ContextMenuStrip = this.copyContextMenuStrip; this.dataSetPrice.Dock = DockStyle.Fill; this.dataSetPrice.Name = "dataSetPrice"; this.dataSetPrice.TabIndex = 0;
			this.sp_item.HeaderText = "sp_item"; this.sp_item.Name = "sp_item"; this.sp_item.ReadOnly = true; this.sp_item.Width = 170;
			this.sp_price.HeaderText = "sp_price"; this.sp_price.Name = "sp_price"; this.sp_price.DefaultCellStyle.Format = "N2"; this.sp_price.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.sp_price.Width = 80;
			this.sp_user_price.HeaderText = "sp_user_price"; this.sp_user_price.Name = "sp_user_price"; this.sp_user_price.DisplayMember = "Display"; this.sp_user_price.ValueMember = "Value"; this.sp_user_price.Width = 80;
			this.sp_dept_connected.HeaderText = "sp_dept_connected"; this.sp_dept_connected.Name = "sp_dept_connected"; this.sp_dept_connected.MaxInputLength = 3; this.sp_dept_connected.Width = 80;
			this.sp_unit.HeaderText = "sp_unit"; this.sp_unit.Name = "sp_unit"; this.sp_unit.DisplayMember = "Display"; this.sp_unit.ValueMember = "Value"; this.sp_unit.Width = 70;
			// 
			// tabInStock
			// 
			this.tabInStock.Controls.Add(this.dataSetQty);
			this.tabInStock.Location = new Point(4, 22); this.tabInStock.Name = "tabInStock"; this.tabInStock.Padding = new Padding(3); this.tabInStock.Size = new Size(1000, 563); this.tabInStock.TabIndex = 19; this.tabInStock.Text = "tab_in_stock"; this.tabInStock.UseVisualStyleBackColor = true;
			// 
			// dataSetQty
			// 
			this.dataSetQty.Columns.AddRange(new DataGridViewColumn[] { this.qty_item, this.qty_in_stock, this.qty_mode });
			this.dataSetQty.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataSetQty.ContextMenuStrip = this.copyContextMenuStrip; this.dataSetQty.Dock = DockStyle.Fill; this.dataSetQty.Name = "dataSetQty"; this.dataSetQty.TabIndex = 0;
			this.qty_item.HeaderText = "qty_item"; this.qty_item.Name = "qty_item"; this.qty_item.ReadOnly = true; this.qty_item.Width = 170;
			this.qty_in_stock.HeaderText = "qty_in_stock"; this.qty_in_stock.Name = "qty_in_stock"; this.qty_in_stock.DefaultCellStyle.Format = "N3"; this.qty_in_stock.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.qty_in_stock.Width = 80;
			this.qty_mode.HeaderText = "qty_mode"; this.qty_mode.Name = "qty_mode"; this.qty_mode.DisplayMember = "Display"; this.qty_mode.ValueMember = "Value"; this.qty_mode.Width = 150;
			// 
			// tabItemCategories
			// 
			this.tabItemCategories.Controls.Add(this.dataSetCategory);
			this.tabItemCategories.Location = new Point(4, 22); this.tabItemCategories.Name = "tabItemCategories"; this.tabItemCategories.Padding = new Padding(3); this.tabItemCategories.Size = new Size(1000, 563); this.tabItemCategories.TabIndex = 20; this.tabItemCategories.Text = "tab_item_categories"; this.tabItemCategories.UseVisualStyleBackColor = true;
			// 
			// dataSetCategory
			// 
			this.dataSetCategory.Columns.AddRange(new DataGridViewColumn[] { this.sc_item, this.sc_category });
			this.dataSetCategory.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataSetCategory.ContextMenuStrip = this.copyContextMenuStrip; this.dataSetCategory.Dock = DockStyle.Fill; this.dataSetCategory.Name = "dataSetCategory"; this.dataSetCategory.TabIndex = 0;
			this.sc_item.HeaderText = "sc_item"; this.sc_item.Name = "sc_item"; this.sc_item.ReadOnly = true; this.sc_item.Width = 170;
			this.sc_category.HeaderText = "sc_category"; this.sc_category.Name = "sc_category"; this.sc_category.MaxInputLength = 2; this.sc_category.Width = 80;
			// 
			// tabSetHS
			// 
			this.tabSetHS.Controls.Add(this.dataSetHS);
			this.tabSetHS.Location = new Point(4, 22); this.tabSetHS.Name = "tabSetHS"; this.tabSetHS.Padding = new Padding(3); this.tabSetHS.Size = new Size(1000, 563); this.tabSetHS.TabIndex = 21; this.tabSetHS.Text = "tab_set_hs"; this.tabSetHS.UseVisualStyleBackColor = true;
			// 
			// dataSetHS
			// 
			this.dataSetHS.Columns.AddRange(new DataGridViewColumn[] { this.hs_item_name, this.hs_item_tax_gr, this.hs_item_uom, this.item_hs_code, this.item_hs_name });
			this.dataSetHS.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataSetHS.ContextMenuStrip = this.copyContextMenuStrip; this.dataSetHS.Dock = DockStyle.Fill; this.dataSetHS.Name = "dataSetHS"; this.dataSetHS.TabIndex = 0;
			this.dataSetHS.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dataSetHS_EditingControlShowing);
			this.dataSetHS.CellValueChanged += new DataGridViewCellEventHandler(this.dataSetHS_CellValueChanged);
			this.hs_item_name.HeaderText = "hs_item_name"; this.hs_item_name.Name = "hs_item_name"; this.hs_item_name.ReadOnly = true; this.hs_item_name.Width = 170;
			this.hs_item_tax_gr.HeaderText = "hs_item_tax_gr"; this.hs_item_tax_gr.Name = "hs_item_tax_gr"; this.hs_item_tax_gr.MaxInputLength = 1; this.hs_item_tax_gr.Width = 50;
			this.hs_item_uom.HeaderText = "hs_item_uom"; this.hs_item_uom.Name = "hs_item_uom"; this.hs_item_uom.MaxInputLength = 6; this.hs_item_uom.Width = 60;
			this.item_hs_code.HeaderText = "item_hs_code"; this.item_hs_code.Name = "item_hs_code"; this.item_hs_code.MaxInputLength = 10; this.item_hs_code.Width = 90;
			this.item_hs_name.HeaderText = "item_hs_name"; this.item_hs_name.Name = "item_hs_name"; this.item_hs_name.MaxInputLength = 40; this.item_hs_name.Width = 200;
			// 
			// tabHS
			// 
			this.tabHS.Controls.Add(this.dataHSCode);
			this.tabHS.Location = new Point(4, 22); this.tabHS.Name = "tabHS"; this.tabHS.Padding = new Padding(3); this.tabHS.Size = new Size(1000, 563); this.tabHS.TabIndex = 22; this.tabHS.Text = "tab_hs"; this.tabHS.UseVisualStyleBackColor = true;
			// 
			// dataHSCode
			// 
			this.dataHSCode.Columns.AddRange(new DataGridViewColumn[] { this.hs_code, this.hs_text, this.hs_uom, this.hs_tax_status, this.hs_tax });
			this.dataHSCode.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataHSCode.AllowUserToAddRows = false; this.dataHSCode.AllowUserToDeleteRows = false; this.dataHSCode.ReadOnly = true; this.dataHSCode.ContextMenuStrip = this.copyContextMenuStrip; this.dataHSCode.Dock = DockStyle.Fill; this.dataHSCode.Name = "dataHSCode"; this.dataHSCode.TabIndex = 0;
			this.dataHSCode.CellDoubleClick += new DataGridViewCellEventHandler(this.dataHSCode_CellDoubleClick);
			this.hs_code.HeaderText = "hs_code"; this.hs_code.Name = "hs_code"; this.hs_code.Width = 90;
			this.hs_text.HeaderText = "hs_text"; this.hs_text.Name = "hs_text"; this.hs_text.Width = 350;
			this.hs_uom.HeaderText = "hs_uom"; this.hs_uom.Name = "hs_uom"; this.hs_uom.Width = 60;
			this.hs_tax_status.HeaderText = "hs_tax_status"; this.hs_tax_status.Name = "hs_tax_status"; this.hs_tax_status.Width = 100;
			this.hs_tax.HeaderText = "hs_tax"; this.hs_tax.Name = "hs_tax"; this.hs_tax.Width = 60;
			// 
			// tabSales
			// 
			this.tabSales.Controls.Add(this.dataSales);
			this.tabSales.Controls.Add(this.salesPropertyGrid);
			this.tabSales.Controls.Add(this.doc_typeListView);
			this.tabSales.Controls.Add(this.sale_clientComboBox);
			this.tabSales.Controls.Add(this.sale_clientLabel);
			this.tabSales.Location = new Point(4, 22); this.tabSales.Name = "tabSales"; this.tabSales.Padding = new Padding(3); this.tabSales.Size = new Size(1000, 563); this.tabSales.TabIndex = 23; this.tabSales.Text = "tab_sales"; this.tabSales.UseVisualStyleBackColor = true;
			// 
			// dataSales
			// 
			this.dataSales.Columns.AddRange(new DataGridViewColumn[] { this.sale_code, this.sale_sel, this.sale_text, this.sale_qty, this.sale_price, this.sale_disc, this.sale_percent, this.sale_tax_group, this.sale_subgroup, this.sale_barcode });
			this.dataSales.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataSales.ContextMenuStrip = this.copyContextMenuStrip; this.dataSales.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right; this.dataSales.Location = new Point(3, 3); this.dataSales.Size = new Size(740, 557); this.dataSales.Name = "dataSales"; this.dataSales.TabIndex = 0;
			this.dataSales.CellEndEdit += new DataGridViewCellEventHandler(this.dataSales_CellEndEdit);
			this.dataSales.UserAddedRow += added_row(new DataGridViewRowEventHandler(this.dataSales_UserAddedRow));
			this.dataSales.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataSales_CellValidating);
			this.dataSales.CellDoubleClick += new DataGridViewCellEventHandler(this.dataSales_CellDoubleClick);
			this.dataSales.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dataSales_CellBeginEdit);
			this.dataSales.CellEnter += new DataGridViewCellEventHandler(this.dataSales_CellEnter);
			this.sale_code.HeaderText = "sale_code"; this.sale_code.Name = "sale_code"; this.sale_code.MaxInputLength = 13; this.sale_code.Width = 80;
			this.sale_sel.HeaderText = ""; this.sale_sel.Name = "sale_sel"; this.sale_sel.Width = 25;
			this.sale_text.HeaderText = "sale_text"; this.sale_text.Name = "sale_text"; this.sale_text.MaxInputLength = 24; this.sale_text.Width = 200;
			this.sale_qty.HeaderText = "sale_qty"; this.sale_qty.Name = "sale_qty"; this.sale_qty.DefaultCellStyle.Format = "N3"; this.sale_qty.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.sale_qty.Width = 80;
			this.sale_price.HeaderText = "sale_price"; this.sale_price.Name = "sale_price"; this.sale_price.DefaultCellStyle.Format = "N2"; this.sale_price.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.sale_price.Width = 80;
			this.sale_disc.HeaderText = "sale_disc"; this.sale_disc.Name = "sale_disc"; this.sale_disc.DefaultCellStyle.Format = "N2"; this.sale_disc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.sale_disc.Width = 70;
			this.sale_percent.HeaderText = "sale_percent"; this.sale_percent.Name = "sale_percent"; this.sale_percent.Width = 40;
			this.sale_tax_group.HeaderText = "sale_tax_group"; this.sale_tax_group.Name = "sale_tax_group"; this.sale_tax_group.MaxInputLength = 1; this.sale_tax_group.Width = 50;
			this.sale_subgroup.HeaderText = "sale_subgroup"; this.sale_subgroup.Name = "sale_subgroup"; this.sale_subgroup.DisplayMember = "Display"; this.sale_subgroup.ValueMember = "Value"; this.sale_subgroup.Width = 120;
			this.sale_barcode.HeaderText = "sale_barcode"; this.sale_barcode.Name = "sale_barcode"; this.sale_barcode.MaxInputLength = 20; this.sale_barcode.Width = 110;
			// 
			// tabLogo
			// 
			this.tabLogo.Controls.Add(this.logoPictureBox);
			this.tabLogo.Controls.Add(this.toolStrip2);
			this.tabLogo.Location = new Point(4, 22); this.tabLogo.Name = "tabLogo"; this.tabLogo.Padding = new Padding(3); this.tabLogo.Size = new Size(1000, 563); this.tabLogo.TabIndex = 24; this.tabLogo.Text = "tab_logo"; this.tabLogo.UseVisualStyleBackColor = true;
			// 
			// tabReport1
			// 
			this.tabReport1.Controls.Add(this.dataReportInvoices);
			this.tabReport1.Controls.Add(this.webBrowserInvoice);
			this.tabReport1.Controls.Add(this.toolStripReport1);
			this.tabReport1.Location = new Point(4, 22); this.tabReport1.Name = "tabReport1"; this.tabReport1.Padding = new Padding(3); this.tabReport1.Size = new Size(1000, 563); this.tabReport1.TabIndex = 25; this.tabReport1.Text = "tab_report1"; this.tabReport1.UseVisualStyleBackColor = true;
			// 
			// dataReportInvoices
			// 
			this.dataReportInvoices.Columns.AddRange(new DataGridViewColumn[] { this.rpt1_invoice, this.rpt1_client, this.rpt1_bulstat, this.rpt1_time, this.rpt1_items, this.rpt1_total, this.rpt1_vat, this.rpt1_show });
			this.dataReportInvoices.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize; this.dataReportInvoices.AllowUserToAddRows = false; this.dataReportInvoices.AllowUserToDeleteRows = false; this.dataReportInvoices.ReadOnly = true; this.dataReportInvoices.Dock = DockStyle.Fill; this.dataReportInvoices.Name = "dataReportInvoices"; this.dataReportInvoices.TabIndex = 0;
			this.dataReportInvoices.CellDoubleClick += new DataGridViewCellEventHandler(this.dataReportInvoices_CellDoubleClick);
			this.dataReportInvoices.CellClick += new DataGridViewCellEventHandler(this.dataReportInvoices_CellClick);
			this.dataReportInvoices.KeyDown += new KeyEventHandler(this.dataReportInvoices_KeyDown);
			this.rpt1_invoice.HeaderText = "rpt1_invoice"; this.rpt1_invoice.Name = "rpt1_invoice"; this.rpt1_invoice.Width = 90;
			this.rpt1_client.HeaderText = "rpt1_client"; this.rpt1_client.Name = "rpt1_client"; this.rpt1_client.Width = 70;
			this.rpt1_bulstat.HeaderText = "rpt1_bulstat"; this.rpt1_bulstat.Name = "rpt1_bulstat"; this.rpt1_bulstat.Width = 110;
			this.rpt1_time.HeaderText = "rpt1_time"; this.rpt1_time.Name = "rpt1_time"; this.rpt1_time.DefaultCellStyle.Format = "dd.MM.yyyy HH:mm"; this.rpt1_time.Width = 120;
			this.rpt1_items.HeaderText = "rpt1_items"; this.rpt1_items.Name = "rpt1_items"; this.rpt1_items.DefaultCellStyle.Format = "N0"; this.rpt1_items.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.rpt1_items.Width = 70;
			this.rpt1_total.HeaderText = "rpt1_total"; this.rpt1_total.Name = "rpt1_total"; this.rpt1_total.DefaultCellStyle.Format = "N2"; this.rpt1_total.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.rpt1_total.Width = 90;
			this.rpt1_vat.HeaderText = "rpt1_vat"; this.rpt1_vat.Name = "rpt1_vat"; this.rpt1_vat.DefaultCellStyle.Format = "N2"; this.rpt1_vat.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; this.rpt1_vat.Width = 90;
			this.rpt1_show.HeaderText = "rpt1_show"; this.rpt1_show.Name = "rpt1_show"; this.rpt1_show.DefaultCellStyle.NullValue = null; this.rpt1_show.ReadOnly = true; this.rpt1_show.Width = 60;
			// 
			// tabReport2
			// 
			this.tabReport2.Controls.Add(this.textBoxReport);
			this.tabReport2.Location = new Point(4, 22); this.tabReport2.Name = "tabReport2"; this.tabReport2.Padding = new Padding(3); this.tabReport2.Size = new Size(1000, 563); this.tabReport2.TabIndex = 26; this.tabReport2.Text = "tab_report2"; this.tabReport2.UseVisualStyleBackColor = true;
			// 
			// tabReport3
			// 
			this.tabReport3.Controls.Add(this.textBoxReportDep);
			this.tabReport3.Controls.Add(this.toolStripDept);
			this.tabReport3.Location = new Point(4, 22); this.tabReport3.Name = "tabReport3"; this.tabReport3.Padding = new Padding(3); this.tabReport3.Size = new Size(1000, 563); this.tabReport3.TabIndex = 27; this.tabReport3.Text = "tab_report3"; this.tabReport3.UseVisualStyleBackColor = true;
			// 
			// tabReport4
			// 
			this.tabReport4.Controls.Add(this.textBoxReportItem);
			this.tabReport4.Controls.Add(this.toolStripItem);
			this.tabReport4.Location = new Point(4, 22); this.tabReport4.Name = "tabReport4"; this.tabReport4.Padding = new Padding(3); this.tabReport4.Size = new Size(1000, 563); this.tabReport4.TabIndex = 28; this.tabReport4.Text = "tab_report4"; this.tabReport4.UseVisualStyleBackColor = true;
			// 
			// tabReport5
			// 
			this.tabReport5.Controls.Add(this.textBoxReportInvoice);
			this.tabReport5.Controls.Add(this.toolStripInvoice);
			this.tabReport5.Location = new Point(4, 22); this.tabReport5.Name = "tabReport5"; this.tabReport5.Padding = new Padding(3); this.tabReport5.Size = new Size(1000, 563); this.tabReport5.TabIndex = 29; this.tabReport5.Text = "tab_report5"; this.tabReport5.UseVisualStyleBackColor = true;
			this.dataGridViewImageColumn1.HeaderText = ""; this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1"; this.dataGridViewImageColumn1.DefaultCellStyle.NullValue = null;
			this.rpt1_show.Image = SystemIcons.Information.ToBitmap();
			// 
			// toolStripReport1
			// 
			this.toolStripReport1.Items.AddRange(new ToolStripItem[] { this.toolStripLabel1, this.report_doc_noToolStripTextBox, this.toolStripLabel2, this.report_clientToolStripComboBox, this.closeToolStripSeparator, this.closeToolStripButton });
			this.toolStripReport1.Name = "toolStripReport1"; this.toolStripReport1.TabIndex = 1;
			this.toolStripLabel1.Name = "toolStripLabel1"; this.toolStripLabel1.Text = "rpt1_doc_no";
			this.report_doc_noToolStripTextBox.Name = "report_doc_noToolStripTextBox"; this.report_doc_noToolStripTextBox.Size = new Size(80, 25); this.report_doc_noToolStripTextBox.TextBox.MinimumSize = new Size(80, 0);
			this.toolStripLabel2.Name = "toolStripLabel2"; this.toolStripLabel2.Text = "rpt1_client_lbl";
			this.report_clientToolStripComboBox.Name = "report_clientToolStripComboBox"; this.report_clientToolStripComboBox.Size = new Size(220, 25);
			this.closeToolStripSeparator.Name = "closeToolStripSeparator"; this.closeToolStripSeparator.Visible = false;
			this.closeToolStripButton.Name = "closeToolStripButton"; this.closeToolStripButton.Visible = false; this.closeToolStripButton.Text = "rpt1_close";
			this.closeToolStripButton.Click += new System.EventHandler(this.closeToolStripButton_Click);
			// 
			// webBrowserInvoice
			// 
			this.webBrowserInvoice.Location = new Point(3, 28); this.webBrowserInvoice.MinimumSize = new Size(20, 20); this.webBrowserInvoice.Name = "webBrowserInvoice"; this.webBrowserInvoice.Size = new Size(994, 532); this.webBrowserInvoice.TabIndex = 2; this.webBrowserInvoice.Visible = false;
			this.webBrowserInvoice.PreviewKeyDown += new PreviewKeyDownEventHandler(this.webBrowserInvoice_PreviewKeyDown);
			this.webBrowserInvoice.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(this.webBrowserInvoice_DocumentCompleted);
			// 
			// textBoxReport
			// 
			this.textBoxReport.BackColor = SystemColors.Window; this.textBoxReport.Dock = DockStyle.Fill; this.textBoxReport.Font = new Font("Courier New", 9F); this.textBoxReport.Multiline = true; this.textBoxReport.Name = "textBoxReport"; this.textBoxReport.ReadOnly = true; this.textBoxReport.ScrollBars = ScrollBars.Both; this.textBoxReport.TabIndex = 0; this.textBoxReport.WordWrap = false;
			// 
			// textBoxReportDep
			// 
			this.textBoxReportDep.BackColor = SystemColors.Window; this.textBoxReportDep.Dock = DockStyle.Fill; this.textBoxReportDep.Font = new Font("Courier New", 9F); this.textBoxReportDep.Multiline = true; this.textBoxReportDep.Name = "textBoxReportDep"; this.textBoxReportDep.ReadOnly = true; this.textBoxReportDep.ScrollBars = ScrollBars.Both; this.textBoxReportDep.TabIndex = 0; this.textBoxReportDep.WordWrap = false;
			// 
			// textBoxReportItem
			// 
			this.textBoxReportItem.BackColor = SystemColors.Window; this.textBoxReportItem.Dock = DockStyle.Fill; this.textBoxReportItem.Font = new Font("Courier New", 9F); this.textBoxReportItem.Multiline = true; this.textBoxReportItem.Name = "textBoxReportItem"; this.textBoxReportItem.ReadOnly = true; this.textBoxReportItem.ScrollBars = ScrollBars.Both; this.textBoxReportItem.TabIndex = 0; this.textBoxReportItem.WordWrap = false;
			// 
			// textBoxReportInvoice
			// 
			this.textBoxReportInvoice.BackColor = SystemColors.Window; this.textBoxReportInvoice.Dock = DockStyle.Fill; this.textBoxReportInvoice.Font = new Font("Courier New", 9F); this.textBoxReportInvoice.Multiline = true; this.textBoxReportInvoice.Name = "textBoxReportInvoice"; this.textBoxReportInvoice.ReadOnly = true; this.textBoxReportInvoice.ScrollBars = ScrollBars.Both; this.textBoxReportInvoice.TabIndex = 0; this.textBoxReportInvoice.WordWrap = false;
			// 
			// toolStripDept
			// 
			this.toolStripDept.Items.AddRange(new ToolStripItem[] { this.toolStripLabel3, this.toolStripSeparator3, this.toolStripLabel4 });
			this.toolStripDept.Name = "toolStripDept"; this.toolStripDept.TabIndex = 1;
			this.toolStripLabel3.Name = "toolStripLabel3"; this.toolStripLabel3.Text = "rpt_from";
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripLabel4.Name = "toolStripLabel4"; this.toolStripLabel4.Text = "rpt_to";
			// 
			// toolStripItem
			// 
			this.toolStripItem.Items.AddRange(new ToolStripItem[] { this.toolStripLabel5, this.toolStripSeparator4, this.toolStripLabel6 });
			this.toolStripItem.Name = "toolStripItem"; this.toolStripItem.TabIndex = 1;
			this.toolStripLabel5.Name = "toolStripLabel5"; this.toolStripLabel5.Text = "rpt_from";
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripLabel6.Name = "toolStripLabel6"; this.toolStripLabel6.Text = "rpt_to";
			// 
			// toolStripInvoice
			// 
			this.toolStripInvoice.Items.AddRange(new ToolStripItem[] { this.toolStripLabel7, this.toolStripSeparator7, this.rpt5_znumToolStripLabel, this.rpt5_znumToolStripTextBox });
			this.toolStripInvoice.Name = "toolStripInvoice"; this.toolStripInvoice.TabIndex = 1;
			this.toolStripLabel7.Name = "toolStripLabel7"; this.toolStripLabel7.Text = "rpt_date";
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.rpt5_znumToolStripLabel.Name = "rpt5_znumToolStripLabel"; this.rpt5_znumToolStripLabel.Text = "rpt5_znum";
			this.rpt5_znumToolStripTextBox.Name = "rpt5_znumToolStripTextBox"; this.rpt5_znumToolStripTextBox.Size = new Size(60, 25); this.rpt5_znumToolStripTextBox.TextBox.MinimumSize = new Size(60, 0);
			// 
			// toolStrip2
			// 
			this.toolStrip2.Items.AddRange(new ToolStripItem[] { this.logoToolStripComboBox, this.logo_browseToolStripButton, this.toolStripSeparator6 });
			this.toolStrip2.Name = "toolStrip2"; this.toolStrip2.TabIndex = 1;
			this.logoToolStripComboBox.Name = "logoToolStripComboBox"; this.logoToolStripComboBox.Size = new Size(500, 25);
			this.logoToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.logoToolStripComboBox_SelectedIndexChanged);
			this.logoToolStripComboBox.KeyPress += new KeyPressEventHandler(this.logoToolStripComboBox_KeyPress);
			this.logoToolStripComboBox.TextChanged += new System.EventHandler(this.logoToolStripComboBox_TextChanged);
			this.logo_browseToolStripButton.Name = "logo_browseToolStripButton"; this.logo_browseToolStripButton.Text = "logo_browse";
			this.logo_browseToolStripButton.Click += new System.EventHandler(this.logo_browseToolStripButton_Click);
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			// 
			// logoPictureBox
			// 
			this.logoPictureBox.Dock = DockStyle.Fill; this.logoPictureBox.Name = "logoPictureBox"; this.logoPictureBox.SizeMode = PictureBoxSizeMode.CenterImage; this.logoPictureBox.TabIndex = 0; this.logoPictureBox.TabStop = false;
			// 
			// sale_clientLabel
			// 
			this.sale_clientLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right; this.sale_clientLabel.Location = new Point(749, 6); this.sale_clientLabel.Name = "sale_clientLabel"; this.sale_clientLabel.Size = new Size(248, 15); this.sale_clientLabel.TabIndex = 4; this.sale_clientLabel.Text = "sale_client";
			// 
			// sale_clientComboBox
			// 
			this.sale_clientComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Right; this.sale_clientComboBox.Location = new Point(749, 24); this.sale_clientComboBox.Name = "sale_clientComboBox"; this.sale_clientComboBox.Size = new Size(248, 21); this.sale_clientComboBox.TabIndex = 3;
			this.sale_clientComboBox.Validated += new System.EventHandler(this.sale_clientComboBox_Validated);
			this.sale_clientComboBox.KeyPress += new KeyPressEventHandler(this.sale_clientComboBox_KeyPress);
			// 
			// doc_typeListView
			// 
			this.doc_typeListView.Columns.AddRange(new ColumnHeader[] { this.columnHeader1 });
			this.doc_typeListView.Anchor = AnchorStyles.Top | AnchorStyles.Right; this.doc_typeListView.CheckBoxes = true; this.doc_typeListView.FullRowSelect = true; this.doc_typeListView.HeaderStyle = ColumnHeaderStyle.None; this.doc_typeListView.HideSelection = false; this.doc_typeListView.Location = new Point(749, 52); this.doc_typeListView.MultiSelect = false; this.doc_typeListView.Name = "doc_typeListView"; this.doc_typeListView.Size = new Size(248, 150); this.doc_typeListView.TabIndex = 2; this.doc_typeListView.UseCompatibleStateImageBehavior = false; this.doc_typeListView.View = View.Details;
			this.columnHeader1.Width = 225;
			this.doc_typeListView.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.doc_typeListView_ItemSelectionChanged);
			this.doc_typeListView.ItemCheck += new ItemCheckEventHandler(this.doc_typeListView_ItemCheck);
			this.doc_typeListView.Leave += new System.EventHandler(this.doc_typeListView_Leave);
			// 
			// salesPropertyGrid
			// 
			this.salesPropertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right; this.salesPropertyGrid.HelpVisible = false; this.salesPropertyGrid.Location = new Point(749, 208); this.salesPropertyGrid.Name = "salesPropertyGrid"; this.salesPropertyGrid.Size = new Size(248, 352); this.salesPropertyGrid.TabIndex = 1; this.salesPropertyGrid.ToolbarVisible = false;
			// 
			// dialogs
			// 
			this.openFileDialog1.Filter = "Text files (*.txt)|*.txt|XML files (*.xml)|*.xml|Excel files (*.xls;*.xlsx)|*.xls;*.xlsx|All files (*.*)|*.*";
			this.saveFileDialog1.DefaultExt = "txt"; this.saveFileDialog1.Filter = "Text files (*.txt)|*.txt|XML files (*.xml)|*.xml|Excel files (*.xls;*.xlsx)|*.xls;*.xlsx|All files (*.*)|*.*";
			this.saveFileDialogAll.DefaultExt = "xml"; this.saveFileDialogAll.Filter = "Text files (*.txt)|*.txt|XML files (*.xml)|*.xml|Excel files (*.xls;*.xlsx)|*.xls;*.xlsx|All files (*.*)|*.*"; this.saveFileDialogAll.FilterIndex = 2;
			this.openFileDialogLogo.Filter = "Bitmap (*.bmp)|*.bmp|Images (*.bmp;*.png;*.gif;*.jpg)|*.bmp;*.png;*.gif;*.jpg|All files (*.*)|*.*";
			// 
			// FormMain
			// 
			this.ClientSize = new Size(1008, 661);
			this.Controls.Add(this.tabMain); this.Controls.Add(this.statusStrip1); this.Controls.Add(this.toolStrip1);
			this.KeyPreview = true; this.MinimumSize = new Size(800, 500); this.Name = "FormMain"; this.StartPosition = FormStartPosition.CenterScreen; this.Text = "ECR3";
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.Shown += new System.EventHandler(this.FormMain_Shown);
			this.KeyDown += new KeyEventHandler(this.FormMain_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataReportInvoices)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSales)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataHSCode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetHS)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetCategory)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetQty)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetPrice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetBarcode)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataUOM)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataItemText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataPackages)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataOtherCharges)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataCurrencyRate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataPayments)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSettings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataOwner)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataHeader2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataHeaders)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataCompanyInfo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataCategory)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataDiscounts)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataOperators)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataClients)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataDepartments)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataItems)).EndInit();
			this.toolStrip2.ResumeLayout(false); this.toolStrip2.PerformLayout();
			this.toolStripInvoice.ResumeLayout(false); this.toolStripInvoice.PerformLayout();
			this.toolStripItem.ResumeLayout(false); this.toolStripItem.PerformLayout();
			this.toolStripDept.ResumeLayout(false); this.toolStripDept.PerformLayout();
			this.toolStripReport1.ResumeLayout(false); this.toolStripReport1.PerformLayout();
			this.tabReport5.ResumeLayout(false); this.tabReport5.PerformLayout();
			this.tabReport4.ResumeLayout(false); this.tabReport4.PerformLayout();
			this.tabReport3.ResumeLayout(false); this.tabReport3.PerformLayout();
			this.tabReport2.ResumeLayout(false); this.tabReport2.PerformLayout();
			this.tabReport1.ResumeLayout(false); this.tabReport1.PerformLayout();
			this.tabLogo.ResumeLayout(false); this.tabLogo.PerformLayout();
			this.tabSales.ResumeLayout(false);
			this.tabHS.ResumeLayout(false);
			this.tabSetHS.ResumeLayout(false);
			this.tabItemCategories.ResumeLayout(false);
			this.tabInStock.ResumeLayout(false);
			this.tabPrice.ResumeLayout(false);
			this.tabBarcode.ResumeLayout(false);
			this.tabUOM.ResumeLayout(false);
			this.tabItemText.ResumeLayout(false);
			this.tabPackages.ResumeLayout(false);
			this.tabOtherCharges.ResumeLayout(false);
			this.tabCurrencyRate.ResumeLayout(false);
			this.tabPayments.ResumeLayout(false);
			this.tabSettings.ResumeLayout(false);
			this.tabOwnerInfo.ResumeLayout(false);
			this.tabHeadersPL.ResumeLayout(false);
			this.tabHeaders.ResumeLayout(false);
			this.tabCompanyInfo.ResumeLayout(false);
			this.tabCategories.ResumeLayout(false);
			this.tabDiscounts.ResumeLayout(false);
			this.tabOperators.ResumeLayout(false);
			this.tabClients.ResumeLayout(false);
			this.tabSubgroups.ResumeLayout(false);
			this.tabItems.ResumeLayout(false);
			this.tabMain.ResumeLayout(false);
			this.copyContextMenuStrip.ResumeLayout(false);
			this.statusStrip1.ResumeLayout(false); this.statusStrip1.PerformLayout();
			this.toolStrip1.ResumeLayout(false); this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
