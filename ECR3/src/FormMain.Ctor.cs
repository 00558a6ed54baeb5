// FormMain.Ctor: the FormMain constructor, and the combo lists and run-time fields it sets up.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ECR3
{
	public partial class FormMain : Form
	{
		// combo column lists; Display is set in _trans (translated) or update_combobox_list
		BindingList<cb_list> list_disc_mode = cb_values(0, 2);
		BindingList<cb_list> list_user_price = cb_values(0, 1);
		BindingList<cb_list> list_uic = cb_values(0, 3);
		BindingList<cb_list> list_single_tran = cb_values(0, 1);
		BindingList<cb_list> list_count_mode = cb_values(0, 2);
		BindingList<cb_list> list_tare = cb_values(0, 1);
		BindingList<cb_list> header_align = cb_values(0, 1);
		BindingList<cb_list> list_pay_type = cb_values(0, 4);
		BindingList<cb_list> list_discounts = new BindingList<cb_list>();
		BindingList<cb_list> list_subgroups = new BindingList<cb_list>();
		BindingList<cb_list> list_item_charges = new BindingList<cb_list>();
		/// <summary>
		/// One entry per UOM row (values 1..8); dataUOM_CellValueChanged renames them.
		/// </summary>
		BindingList<cb_list> list_item_unit = cb_values(1, 8);

		/// <summary>
		/// HS code (10 characters) -> "text,status,uom,tax"; the HS tab is removed for GR Brivalin,
		/// so it stays empty.
		/// </summary>
		Dictionary<string, string> hs_dict = new Dictionary<string, string>();
		/// <summary>
		/// Company header records (byte[]) read for the invoice view.
		/// </summary>
		ArrayList company_info = new ArrayList();
		string open_file = "";
		ToolStripControlHost date_depStart, date_depEnd, date_itemStart, date_itemEnd, date_invoiceDate;

		const string reg_key = @"Software\Normevio\ECR";

		static BindingList<cb_list> cb_values(int from, int to)
		{
			BindingList<cb_list> l = new BindingList<cb_list>();
			for (int v = from; v <= to; v++)
				l.Add(new cb_list(v.ToString(), v));
			return l;
		}

		static ToolStripControlHost date_host(string name, bool check)
		{
			DateTimePicker dt = new DateTimePicker();
			dt.Format = DateTimePickerFormat.Short;
			dt.ShowCheckBox = check;
			dt.Checked = false;
			dt.Width = check ? 130 : 110;
			ToolStripControlHost h = new ToolStripControlHost(dt);
			h.Name = name;
			return h;
		}

		static void bind(DataGridViewComboBoxColumn c, object list)
		{
			c.DataSource = list;
			c.ValueMember = "Value";
			c.DisplayMember = "Display";
		}

		/// <summary>
		/// The UserAddedRow handlers fill e.Row.Index - 1, as .NET raises the event once a row is
		/// taken, with the new-row line below it. Mono raises it whenever the current cell enters
		/// the new-row line, with that line (also on an empty grid); there the handler runs when Mono
		/// enters the next new-row line after the previous one was taken.
		/// </summary>
		static DataGridViewRowEventHandler added_row(DataGridViewRowEventHandler h)
		{
			if (!ECRDataGrid.mono)
				return h;
			DataGridViewRow pending = null;
			return delegate (object sender, DataGridViewRowEventArgs e)
			{
				if (pending != null && pending != e.Row && !pending.IsNewRow && pending.Index == e.Row.Index - 1)
					h(sender, e);
				pending = e.Row;
			};
		}

		public FormMain()
		{
			InitializeComponent();
			Program.form_main = this;

			// one editor per grid; the editor is found through grid.Tag
			dataItems.Tag = new EDItems(dataItems);
			dataDepartments.Tag = new EDDept(dataDepartments);
			dataClients.Tag = new EDClients(dataClients);
			dataOperators.Tag = new EDOper(dataOperators);
			dataDiscounts.Tag = new EDDiscount(dataDiscounts);
			dataCategory.Tag = new EDCategory(dataCategory);
			dataCompanyInfo.Tag = new EDHeader(dataCompanyInfo);
			dataHeaders.Tag = new EDHeader2(dataHeaders);
			dataHeader2.Tag = new EDHeaderData(dataHeader2);
			dataOwner.Tag = new EDOwner(dataOwner);
			dataSettings.Tag = new EDSettings(dataSettings);
			dataPayments.Tag = new EDPayments(dataPayments);
			dataCurrencyRate.Tag = new EDCurrencyRate(dataCurrencyRate);
			dataOtherCharges.Tag = new EDCharges(dataOtherCharges);
			dataPackages.Tag = new EDPacket(dataPackages);
			dataItemText.Tag = new EDItemText(dataItemText);
			dataUOM.Tag = new EDUnit(dataUOM);
			dataSetBarcode.Tag = new EDSetBarcode(dataSetBarcode);
			dataSetPrice.Tag = new EDSetPrice(dataSetPrice);
			dataSetQty.Tag = new EDSetQty(dataSetQty);
			dataSetCategory.Tag = new EDSetCat(dataSetCategory);
			dataSetHS.Tag = new EDSetHS(dataSetHS);
			dataHSCode.Tag = new EDHSCode(dataHSCode);
			dataSales.Tag = new FPSale(dataSales);
			dataReportInvoices.Tag = new ReportInvoices(dataReportInvoices);

			// combo columns: their lists, value and display members
			bind(item_user_price, list_user_price);
			bind(item_count_mode, list_count_mode);
			bind(item_single_tran, list_single_tran);
			bind(item_frqty, list_single_tran);
			bind(item_unit, list_item_unit);
			bind(item_charge, list_item_charges);
			bind(dept_user_price, list_user_price);
			bind(dept_tare, list_tare);
			bind(dept_discount, list_discounts);
			bind(cl_uic_type, list_uic);
			bind(cl_discount_mode, list_disc_mode);
			bind(hdr_align, header_align);
			bind(hdr2_align, header_align);
			bind(sp_user_price, list_user_price);
			bind(sp_unit, list_item_unit);
			bind(qty_mode, list_count_mode);
			bind(pay_type, list_pay_type);
			bind(sale_subgroup, list_subgroups);
			update_combobox_list();

			// Excel columns of the items table: column, type (I/D/T), value of an empty cell
			imp_table = new object[,] {
				{ item_name, "T", "" }, { item_barcode, "T", "" }, { item_price, "D", 0M }, { item_user_price, "I", 0 },
				{ item_unit_name, "T", "" }, { item_taxgroup, "T", "A" }, { item_single_tran, "I", 0 }, { item_category, "I", 0 },
				{ item_dept, "I", 1 }, { item_in_stock, "D", 0M }, { item_count_mode, "I", 0 } };

			// a GR Brivalin device has no use for these tabs, and its records do not carry these
			// columns
			if (Program.GR_Brivalin)
			{
				foreach (TabPage t in new TabPage[] { tabDiscounts, tabOtherCharges, tabPackages, tabItemText, tabHeaders, tabHeadersPL,
					tabPayments, tabCurrencyRate, tabOwnerInfo, tabHS, tabSetHS, tabBarcode, tabPrice, tabInStock, tabItemCategories, tabUOM })
					tabMain.TabPages.Remove(t);
				foreach (DataGridViewColumn c in new DataGridViewColumn[] { item_text, item_native, item_price_limit, item_packing,
					item_hscode, item_hsname, item_category, item_connected, item_unit, item_ctn, item_intqty, item_frqty, item_charge,
					item_charge_value, item_charge_turnover, item_last_z, item_z_time,
					dept_unit_name, dept_native, dept_disabled, dept_payment, dept_single, dept_intqty, dept_connected, dept_discount,
					dept_tare, dept_sales_mk_qty, dept_sales_mk, dept_refund_mk_qty, dept_refund_mk, dept_ctn, dept_last_z, dept_z_time,
					dept_rev_type, dept_exmpt, dept_write_359, dept_storno_qty, dept_storno,
					cl_hq, cl_city, cl_uic_type, cl_bulstat, cl_text, cl_text2,
					cl_text3, cl_text4, cl_discount, cl_discount_mode, cl_turnover, cl_turnover_refund,
					op_priv_1, op_priv_2, op_priv_3, op_priv_4, op_priv_5, op_priv_6, op_priv_7, op_priv_8,
					hdr_text_rs, hdr_text_en, sale_sel })
					c.Visible = false;
			}
			hdr_text.MaxInputLength = Program.hdr_length;

			// report date pickers
			date_depStart = date_host("date_depStart", false);
			date_depEnd = date_host("date_depEnd", false);
			date_itemStart = date_host("date_itemStart", false);
			date_itemEnd = date_host("date_itemEnd", false);
			date_invoiceDate = date_host("date_invoiceDate", true);
			toolStripDept.Items.Insert(toolStripDept.Items.IndexOf(toolStripLabel3) + 1, date_depStart);
			toolStripDept.Items.Add(date_depEnd);
			toolStripItem.Items.Insert(toolStripItem.Items.IndexOf(toolStripLabel5) + 1, date_itemStart);
			toolStripItem.Items.Add(date_itemEnd);
			toolStripInvoice.Items.Insert(toolStripInvoice.Items.IndexOf(toolStripLabel7) + 1, date_invoiceDate);

			// port: serial ports plus the saved port and the last network address; speed: exactly
			// Program.port_speed, in order
			foreach (string p in SerialPort.GetPortNames())
				portToolStripComboBox.Items.Add(p);
			string ip = Program.ReadRegistry(Registry.CurrentUser, reg_key, "LastIP").ToString();
			string port = Program.ReadRegistry(Registry.CurrentUser, reg_key, "Port").ToString();
			if (port == "com0")
				port = ip;
			foreach (string p in new string[] { ip, port })
				if (p.Length > 0 && !portToolStripComboBox.Items.Contains(p))
					portToolStripComboBox.Items.Add(p);
			if (port.Length > 0)
				portToolStripComboBox.Text = port;
			else if (portToolStripComboBox.Items.Count > 0)
				portToolStripComboBox.SelectedIndex = 0;
			foreach (int sp in Program.port_speed)
				speedToolStripComboBox.Items.Add(sp.ToString());
			int speed_idx = Array.IndexOf(Program.port_speed, Program.ReadRegistry(Registry.CurrentUser, reg_key, "Speed") as int? ?? -1);
			speedToolStripComboBox.SelectedIndex = speed_idx >= 0 ? speed_idx : 0;

			// languages: item Name = language code
			string[,] langs = { { "en", "English" }, { "el", "Ελληνικά" } };
			for (int i = 0; i < langs.GetLength(0); i++)
			{
				ToolStripMenuItem mi = new ToolStripMenuItem(langs[i, 1]);
				mi.Name = langs[i, 0];
				mi.Checked = Program.lang == mi.Name;
				mi.Click += new EventHandler(LangToolStrip_Click);
				toolStripDropDownButton1.DropDownItems.Insert(i, mi);
			}

			// barcode types "code:name"; the stored type and options come back from the registry
			string btype = Program.ReadRegistry(Registry.CurrentUser, reg_key, "BarcodeType").ToString();
			foreach (string b in new string[] { "-1:no_barcode", "1:EAN-13", "2:EAN-8", "3:CODE-39", "4:CODE-128" })
			{
				ToolStripMenuItem mi = new ToolStripMenuItem(b.Substring(b.IndexOf(':') + 1));
				mi.Name = b;
				mi.Click += new EventHandler(BarcodeMenu_Click);
				barcodeToolStripDropDownButton.DropDownItems.Add(mi);
				if (btype.Length > 0 && b.EndsWith(":" + btype) && b != "-1:no_barcode")
					mi_type_barcode = mi;
			}
			((ToolStripMenuItem)barcodeToolStripDropDownButton.DropDownItems[mi_type_barcode != null ? mi_type_barcode.Name : "-1:no_barcode"]).Checked = true;
			barcodetextToolStripMenuItem.Checked = Program.ReadRegistry(Registry.CurrentUser, reg_key, "BarcodeText") as int? == 1;
			barcodeverticalToolStripMenuItem.Checked = Program.ReadRegistry(Registry.CurrentUser, reg_key, "BarcodeVertical") as int? == 1;
			barcodeToolStripDropDownButton.Visible = barcodeToolStripSeparator.Visible = Program.barcode_support;

			string[] logos = Program.ReadRegistry(Registry.CurrentUser, reg_key, "RecentLogo") as string[];
			if (logos != null)
				logoToolStripComboBox.Items.AddRange(logos);

			for (int n = 0; n < Program.num_doc_types; n++)
			{
				ListViewItem li = new ListViewItem("doc_type_" + n);
				li.Tag = n;
				doc_typeListView.Items.Add(li);
			}
			if (Program.doc_type_default < doc_typeListView.Items.Count)
				doc_typeListView.Items[Program.doc_type_default].Checked = true;

			// fixed tables get their rows
			foreach (ECRDataGrid g in new ECRDataGrid[] { dataItems, dataDepartments, dataClients, dataOperators, dataDiscounts, dataCategory,
				dataCompanyInfo, dataHeaders, dataHeader2, dataOwner, dataSettings, dataPayments, dataCurrencyRate, dataOtherCharges,
				dataPackages, dataItemText, dataUOM, dataSetBarcode, dataSetPrice, dataSetQty, dataSetCategory, dataSetHS, dataHSCode,
				dataSales, dataReportInvoices })
				((BaseECR)g.Tag).ClearTable();

			_trans();
			InitToolbar();
		}
	}
}
