using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ECR3
{
    partial class FormMain
    {
        private void sale_clientComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves focus to the next control.
            if(e.KeyChar == '\r')
                SelectNextControl(sale_clientComboBox, true, true, true, true);
        }

        /// <summary>
        /// Together with ItemCheck this keeps exactly one item checked, and it is the selected one.
        /// </summary>
        private void doc_typeListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            foreach(ListViewItem tiChecked in doc_typeListView.CheckedItems)
                if(tiChecked.Index != e.ItemIndex)
                    tiChecked.Checked = false;

            if(!e.Item.Checked)
                e.Item.Checked = true;
        }

        private void doc_typeListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // The selected item cannot be unchecked; checking another item selects it, which
            // unchecks the rest through ItemSelectionChanged.
            if(doc_typeListView.Items[e.Index].Selected && e.NewValue == CheckState.Unchecked)
                e.NewValue = CheckState.Checked;

            if(!doc_typeListView.Items[e.Index].Selected && e.NewValue == CheckState.Checked)
            {
                doc_typeListView.Items[e.Index].Selected = true;
                doc_typeListView.Items[e.Index].Focused = true;
            }
        }

        private void doc_typeListView_Leave(object sender, EventArgs e)
        {
            doc_typeListView.Refresh();
        }

        private void dataSales_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if(e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                object value = this.dataSales[e.ColumnIndex, e.RowIndex].Value;
                if(this.dataSales.Columns[e.ColumnIndex].Name == sale_code.Name
                    && null != value && (value.ToString() == "?" || value.ToString().Substring(0, 1) == "*"))
                {
                    if(!select_items())
                        this.dataSales[e.ColumnIndex, e.RowIndex].Value = null;
                }
                else
                if(this.dataSales.Columns[e.ColumnIndex].Name == sale_tax_group.Name
                    && null != value && value.ToString().ToUpper() != value.ToString())
                    this.dataSales[e.ColumnIndex, e.RowIndex].Value = value.ToString().ToUpper();
            }
        }

        /// <summary>
        /// e.Row is the fresh placeholder, so the row the user just started is the one above it. It
        /// takes sale_percent from the row before that, or true when it is the first row.
        /// </summary>
        private void dataSales_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            if(e.Row.Index > 0)
                dataSales[sale_percent.Name, e.Row.Index - 1].Value = e.Row.Index > 1 ? dataSales[sale_percent.Name, e.Row.Index - 2].Value : true;
        }

        /// <summary>
        /// For the code column, a number no longer than the digit count of num_articles is an item
        /// number, shifted by RowBase to a dataItems row; other text is matched against item
        /// barcodes.
        /// </summary>
        private void dataSales_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if(e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                object ovalue = e.FormattedValue;
                if(dataSales.Columns[e.ColumnIndex].Name == sale_code.Name)
                {
                    long i64Code = -1;
                    int code = -1;
                    // Example: with num_articles 5000, codes of up to 4 digits are item numbers,
                    // and 12345 is looked up as a barcode.
                    if(ovalue != null && ovalue.ToString().Length <= Program.num_articles.ToString().Length && long.TryParse(ovalue.ToString(), out i64Code)
                    && i64Code >=0 && i64Code < Int32.MaxValue) // Valid code number
                        code = (int)i64Code - ((BaseECR)dataItems.Tag).RowBase; // The value returned from GridView is 64 bit signed
                    else
                    if(ovalue != null && ovalue.ToString().Length > 0)
                    {
                        foreach(DataGridViewRow row in dataItems.Rows)
                        {
                            int maxLength = ovalue.ToString().Length;
                            int maxLengthRow = row.Cells[item_barcode.Name].FormattedValue.ToString().Length;

                            // Both sides are zero-padded to the longer length, so 0123 matches the
                            // barcode 123.
                            maxLength = maxLength > maxLengthRow ? maxLength : maxLengthRow;

                            if(!row.IsNewRow && ovalue.ToString().PadLeft(maxLength, '0') == row.Cells[item_barcode.Name].FormattedValue.ToString().PadLeft(maxLength, '0'))
                            {
                                code = row.Index; break;
                            }
                        }
                    }

                    // Only a real item row fills the sale line; anything else clears the code.
                    if(code >= 0 && code < dataItems.Rows.Count && !dataItems.Rows[code].IsNewRow)
                    {
                        if(dataSales[sale_qty.Name, e.RowIndex].Value == null)
                        {
                            dataSales[sale_qty.Name, e.RowIndex].Value = 1M;
                        }

                        // The price is replaced when empty or when the text shows a different
                        // item, so re-entering the same item keeps a price the user changed.
                        if(dataSales[sale_price.Name, e.RowIndex].Value == null
                        || dataSales[sale_text.Name, e.RowIndex].FormattedValue.ToString() != dataItems[item_name.Name, code].FormattedValue.ToString() )
                        {
                            dataSales[sale_price.Name, e.RowIndex].Value = dataItems[item_price.Name, code].Value;
                        }

                        dataSales[sale_text.Name, e.RowIndex].Value = dataItems[item_name.Name, code].Value;

                        dataSales[sale_tax_group.Name, e.RowIndex].Value = dataItems[item_taxgroup.Name, code].Value;

                        dataSales[sale_barcode.Name, e.RowIndex].Value = dataItems[item_barcode.Name, code].Value;

                        if(dataItems[item_dept.Name, code].Value != null)
                        {
                            int subgroupIndex = 0;

                            // A dept that fails to parse leaves 0, so such items get subgroup 0
                            // when the list has one. An out-of-range index leaves the subgroup as
                            // it was.
                            int.TryParse(dataItems[item_dept.Name, code].FormattedValue.ToString(),
                                NumberStyles.Any, CultureInfo.InvariantCulture, out subgroupIndex);

                            if(subgroupIndex >= 0 && subgroupIndex < list_subgroups.Count)
                                dataSales[sale_subgroup.Name, e.RowIndex].Value = subgroupIndex;
                        }

                        dataSales[e.ColumnIndex, e.RowIndex].ErrorText = string.Empty;
                    }
                    else
                    {
                        dataSales[e.ColumnIndex, e.RowIndex].Value = null;

                        // "?" and codes starting with * get no error, since CellEndEdit opens the
                        // item selection for them.
                        if(ovalue != null && ovalue.ToString().Length > 0
                            && e.FormattedValue.ToString() != "?" && e.FormattedValue.ToString().Substring(0, 1) != "*")
                        {
                            dataSales[e.ColumnIndex, e.RowIndex].ErrorText = Program.msg("unknown_code");

                            dataSales[sale_text.Name, e.RowIndex].Value = null;
                            dataSales[sale_qty.Name, e.RowIndex].Value = null;
                            dataSales[sale_price.Name, e.RowIndex].Value = null;
                            dataSales[sale_tax_group.Name, e.RowIndex].Value = null;
                            dataSales[sale_disc.Name, e.RowIndex].Value = null;
                            dataSales[sale_subgroup.Name, e.RowIndex].Value = null;
                        }
                    }
                }
                if(dataSales.Columns[e.ColumnIndex].Name == sale_price.Name)
                {
                    decimal m = 0;
                    // The upper bound is 10 to the power of 8 minus decimal_point; with 2
                    // decimals, prices must stay below 1000000. Cancelling keeps the editor open.
                    if(decimal.TryParse(ovalue.ToString(), out m) && m >= (decimal)Math.Pow(10, (8 - Program.decimal_point)))
                        e.Cancel = true;
                }
                if(dataSales.Columns[e.ColumnIndex].Name == sale_qty.Name)
                {
                	decimal q = 0;
                	// Quantities must stay below 1000000.
                	if(decimal.TryParse(ovalue.ToString(), out q) && q >= (decimal)Math.Pow(10, 6))
                		e.Cancel = true;
                }
            }
        }

        private void dataSales_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if(e.RowIndex >= 0 && e.ColumnIndex >= 0 && dataSales.Columns[e.ColumnIndex].Name == sale_code.Name)
            {
            	select_items();
            }
        }

        private bool select_items()
        {
            return false;
        }

        private void dataSales_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
        }

        /// <summary>
        /// enter_qty is a one-shot flag: it is cleared on the first cell entered, whether or not
        /// that is the quantity column.
        /// </summary>
        private void dataSales_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if(enter_qty)
            {
                if(dataSales.Columns[e.ColumnIndex].Name == sale_qty.Name)
                    SendKeys.Send("{Up}{Home}");

                enter_qty = false;
            }
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Any failure starting the help file is ignored.
                System.Diagnostics.Process.Start(Program.help_path());
            }
            catch { }
        }

      private void FormMain_Load(object sender, EventArgs e)
      {

      }

      private void progverToolStripStatusLabel_Click(object sender, EventArgs e)
      {

      }

      private void progverToolStripStatusLabel_DoubleClick(object sender, EventArgs e)
      {

      }

      /// <summary>
      /// The price, barcode and quantity grids, and the category grid when its tab is shown, hold
      /// one row per item at the same index, so the deleted index is removed from each.
      /// </summary>
      private void dataItems_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
      {
      	 if(Program.is_country(ecr_country.RO, ecr_country.MD,
      	                       ecr_country.GE, ecr_country.MK, ecr_country.PL,
      	                       ecr_country.KE, ecr_country.RS) || Program.f_item_set_support)
      	 {
	         if(dataSetPrice.Rows.Count > e.Row.Index)
	         {
	             dataSetPrice.Rows.RemoveAt(e.Row.Index);
	             dataSetBarcode.Rows.RemoveAt(e.Row.Index);
	             dataSetQty.Rows.RemoveAt(e.Row.Index);
	             if(tabMain.TabPages.Contains(tabItemCategories))
	                dataSetCategory.Rows.RemoveAt(e.Row.Index);
	         }
      	 }
      }

      /// <summary>
      /// Takes either "code - data" or a bare code. A bare code has trailing spaces and dashes
      /// trimmed and is zero-padded to 10 characters, e.g. 1234 becomes 0000001234. It is used only
      /// if hs_dict holds it, and then the line is rebuilt so the separator sits at index 10.
      /// </summary>
      void fill_hs_code(string line, DataGridViewCellEventArgs e)
      {
      	const int sizeOfHsCode = 10;
      	int sepIdx = line.IndexOf(" - ");


      	if(sepIdx == -1)
      	{
      		string t = line.TrimEnd(new char[]{' ', '-'}).PadLeft(sizeOfHsCode, '0');
      		if(t.Length > sizeOfHsCode)
      		{
      			if(t[5] == '.')
      				t = t.Substring(1, sizeOfHsCode);
      			else
      				t = t.Substring(0, sizeOfHsCode);
      		}

      		if(hs_dict.ContainsKey(t))
      		{
      			line = t + " - " + hs_dict[t];
      			sepIdx = sizeOfHsCode;
      		}
      	}

	      if(sepIdx != -1)
	      {
	      	int maxLength = (dataItems.Columns[item_hsname.Name] as DataGridViewTextBoxColumn).MaxInputLength;
	      	string hsCode = line.Substring(0, sepIdx).PadLeft(sizeOfHsCode, '0');
	      	string hsName = "";

				// Same length rule as for a bare code, so both paths look up the same key.
				if(hsCode.Length > sizeOfHsCode)
		  		{
		  			if(hsCode[5] == '.')
		  				hsCode = hsCode.Substring(1, sizeOfHsCode);
		  			else
		  				hsCode = hsCode.Substring(0, sizeOfHsCode);
		  		}
	      	string hsData = hs_dict[hsCode];

	      	string[] hsTokens = hsData.Split(new char[]{','});
			if(null != hsData && hsData.Length > 0)
			{
                hsName = hsTokens[0];

                // A quoted name may hold commas. Its end is found at the closing quote and comma,
                // the rest is split again, and token 0 is replaced by the name so the fields after
                // it keep their indexes.
                if(hsTokens.Length > 4 && hsData.StartsWith("\""))
                {
                    int iEndName = hsData.IndexOf("\",");
                    if(iEndName != -1)
                    {
                        hsName = hsData.Substring(1, iEndName - 1);
                        hsTokens = hsData.Substring(iEndName).Split(new char[] { ',' });
                        hsTokens[0] = hsName;
                    }
                }
			}

			if(hsName.Length > maxLength)
				hsName = hsName.Substring(0, maxLength);

			dataItems[item_hscode.Name, e.RowIndex].Value = hsCode;
		  	dataItems[item_hsname.Name, e.RowIndex].Value = hsName;
		  	// Fields are used by index: 0 name, 1 compared with EX, 2 unit, 3 tax value. Data with
		  	// fewer than four fields throws here.
		  	dataItems[item_unit_name.Name, e.RowIndex].Value = hsTokens[2]; // UOM

		  	string taxValue = hsTokens[3];
		  	string txGr = "?";
		  	// Each tax_groups entry carries its group letter at index 0 and its value from index
		  	// 2. A zero value whose field 1 starts with EX, in any case, maps to E; with no match
		  	// the group stays "?".
		  	foreach(string txGroup in Program.tax_groups)
		  	{
		  		if(taxValue == "0" && hsTokens[1].ToUpper().StartsWith("EX"))
		  		{
		  			txGr = "E";
		  			break;
		  		}
		  		else
				if(txGroup.Substring(2) == taxValue)
				{
					txGr = txGroup.Substring(0, 1);
					break;
			  	}
		  	}

		  	dataItems[item_taxgroup.Name, e.RowIndex].Value = txGr;
			// dataSetHS mirrors dataItems row by row; it is updated only when it already has this
			// row.
			if(e.RowIndex < dataSetHS.Rows.Count)
			{
				dataSetHS[hs_item_tax_gr.Name, e.RowIndex].Value = txGr;
				dataSetHS[hs_item_uom.Name, e.RowIndex].Value = dataItems[item_unit_name.Name, e.RowIndex].Value;

				dataSetHS[item_hs_code.Name, e.RowIndex].Value = hsCode;
				dataSetHS[item_hs_name.Name, e.RowIndex].Value = hsName;
			}
	      }
	      else
	      {
	      	// Without a separator the name is cleared and the tax group reset to A.
	      	dataItems[item_hsname.Name, e.RowIndex].Value = null;
		  	dataItems[item_taxgroup.Name, e.RowIndex].Value = 'A';
	      }
      }

      private void dataItems_CellValueChanged(object sender, DataGridViewCellEventArgs e)
      {
      	 if(Program.f_item_set_support || Program.is_country(
      	        ecr_country.RO, ecr_country.MD, ecr_country.GE, ecr_country.PL,
		      	ecr_country.KE, ecr_country.RS))
      	 {
	         // A renamed item is copied into the item column of each mirror grid that has this
	         // row.
	         if(e.ColumnIndex >= 0 && e.RowIndex >= 0 && dataItems.Columns[e.ColumnIndex].Name == item_name.Name)
	         {
	             if(e.RowIndex < dataSetPrice.Rows.Count)
	                 dataSetPrice[sp_item.Name, e.RowIndex].Value = dataItems[item_name.Name, e.RowIndex].Value;
	             if(e.RowIndex < dataSetBarcode.Rows.Count)
	                 dataSetBarcode[bar_item.Name, e.RowIndex].Value = dataItems[item_name.Name, e.RowIndex].Value;
	             if(e.RowIndex < dataSetQty.Rows.Count)
	                 dataSetQty[qty_item.Name, e.RowIndex].Value = dataItems[item_name.Name, e.RowIndex].Value;
	             if(tabMain.TabPages.Contains(tabItemCategories) && e.RowIndex < dataSetCategory.Rows.Count)
	                dataSetCategory[sc_item.Name, e.RowIndex].Value = dataItems[item_name.Name, e.RowIndex].Value;
	         }
      	 }

      	 // Writing the upper-case value raises this event again; the second pass finds it already
      	 // upper-case and stops.
      	 if(e.RowIndex >= 0 && dataItems.Columns[e.ColumnIndex].Name == item_taxgroup.Name)
      	 {
      	 	string val  = dataItems[e.ColumnIndex, e.RowIndex].FormattedValue.ToString();
      	 	if(val.Length > 0 && val != val.ToUpper())
      	 		dataItems[e.ColumnIndex, e.RowIndex].Value = val.ToUpper();
      	 }
      }

      private void dataUOM_CellValueChanged(object sender, DataGridViewCellEventArgs e)
      {
      	if(e.RowIndex >= 0)
      	{
      		string val  = dataUOM[e.ColumnIndex, e.RowIndex].FormattedValue.ToString();
      		// An empty unit shows its 1-based row number; list_item_unit is indexed like the grid
      		// rows.
      		if(null == dataUOM[e.ColumnIndex, e.RowIndex].Value)
      			val = string.Format("{0}", e.RowIndex + 1);

	      	 	list_item_unit[e.RowIndex].Display = val;

      	}
      }

      /// <summary>
      /// Splits one CSV line on commas outside double quotes. An opening quote is dropped, and the
      /// field ends at a quote not followed by another; a doubled quote inside stays doubled in the
      /// field. Example: "x,y",z gives x,y and z. An empty line gives an empty array.
      /// </summary>
      string[] csv_parse(string line)
      {
      	System.Collections.ArrayList columns = new System.Collections.ArrayList();
      	int i = 0;
      	while(i < line.Length)
      	{
      		bool quoted = false;
	  		if(line[i] == '"' )
	  		{
				quoted = true;
				i++;
		  	}

		  	int j = i;
		  	while(j < line.Length )
		  	{
		  		if(quoted)
		  		{
		  			if(line[j] == '"')
		  			{
		  				if(j + 1 >= line.Length || line[j + 1] != '"' ) // Separator
		  					break;
		  				else
		  					j++;
		  			}
		  		}
		  		else
		  		if(line[j] == ',')
		  			break;

		  		j++;
		  	}

		  	if(i < line.Length)
		  		columns.Add(line.Substring(i, j - i));

		  	// Steps past the closing quote so j lands on the comma after it.
		  	if(quoted)
		  	{
		  		quoted = false;
		  		j++;
		  	}

  			// A comma as the last character ends the loop, so no empty trailing field is added.
  			if(j + 1 < line.Length && line[j] == ',')
  				i = j + 1;
  			else
  				break;
      	}

      	return columns.ToArray(typeof(string)) as string[];
      }

      private void importToolStripButton_Click(object sender, EventArgs e)
      {

      }

      private void dataItems_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
      {
      	if(Program.is_country(ecr_country.RO, ecr_country.MD, ecr_country.MK, ecr_country.GE, ecr_country.PL, ecr_country.KE, ecr_country.RS) || Program.f_item_set_support)
      	{
			if(dataSetPrice.Rows.Count == dataItems.Rows.Count)
	      	{
		      	dataSetPrice.Rows.RemoveAt(dataSetPrice.Rows.Count - 1);
		      	dataSetBarcode.Rows.RemoveAt(dataSetBarcode.Rows.Count - 1);
		      	dataSetQty.Rows.RemoveAt(dataSetQty.Rows.Count - 1);
	      	}
      	}
      }

      /// <summary>
      /// RecentFiles holds "grid name, tab, path" entries; only those for the current grid are
      /// listed. Items 1 to 9 get their number as access key, later ones plain numbers, and &amp;
      /// in a path is doubled so it shows literally.
      /// </summary>
      private void openToolStripButton_DropDownOpening(object sender, EventArgs e)
      {
      	openToolStripButton.DropDownItems.Clear();
      	object o = Program.ReadRegistry(Registry.CurrentUser, "Software\\Normevio\\ECR", "RecentFiles");
	    if(o.ToString().Length > 0)
	    {
	    	int idx = 1;
	    	string accessKey = "&";
	    	foreach(string pair in (o as string[]))
	    	{
	    		string[] pv = pair.Split(new char[] {'\t'});
				if(pv[0] == ed.grid.Name)
				{
					ToolStripItem ti = new ToolStripMenuItem(string.Format("{2}{0} {1}",
					                                                       idx++, pv[1].Replace("&", "&&"), accessKey));
					if(idx == 10)
						accessKey = "";

					ti.Tag = pv[1];
					ti.Click += new EventHandler(ti_Click);

					openToolStripButton.DropDownItems.Add(ti);
				}
	    	}
	    }
      }

		void ti_Click(object sender, EventArgs e)
		{
			string fileName = (sender as ToolStripItem).Tag.ToString();
			// A file that fails to open is dropped from RecentFiles; the entry must match the grid
			// name, a tab and the path exactly.
			if(!menu_open_file(fileName))
			{
				System.Collections.ArrayList a = new System.Collections.ArrayList();
	    		object o = Program.ReadRegistry(Registry.CurrentUser, "Software\\Normevio\\ECR", "RecentFiles");
	    		if(o.ToString().Length > 0)
	    		{
	    			a.AddRange(o as string[]);
	    			int idx = a.IndexOf(ed.grid.Name + "\t" + fileName);
	    			if(idx != -1)
	    			{
	    				a.RemoveAt(idx);
	    				Program.WriteRegistry(Registry.CurrentUser, "Software\\Normevio\\ECR", "RecentFiles", a.ToArray(typeof(string)) as string[], RegistryValueKind.MultiString);
	    			}
	    		}
	    	}
		}

      private void dataHeaders_CellValueChanged(object sender, DataGridViewCellEventArgs e)
      {
		if(e.RowIndex >=0 && dataHeaders[hdr2_align.Name, e.RowIndex].Value != null)
	      {
	          // While the align cell is being edited, changes from other columns are ignored.
	          if(dataHeaders[hdr2_align.Name, e.RowIndex].IsInEditMode && dataHeaders.Columns[e.ColumnIndex].Name != hdr2_align.Name)
                    return;

	          int align = (int) dataHeaders[hdr2_align.Name, e.RowIndex].Value;
	          string value = dataHeaders[hdr2_text.Name, e.RowIndex].FormattedValue.ToString();
	          if(align == (int)AlignTypes.Center)
	          {
	              int maxLength = (dataHeaders[hdr2_text.Name, e.RowIndex] as DataGridViewTextBoxCell).MaxInputLength;
	              // Centering pads on the left with (maxLength + 1 - trimmed length) / 2 spaces;
	              // with maxLength 32 and ABC that is 15. Text over maxLength is cut first.
	              int spaces = (maxLength + 1 - value.Trim().Length) / 2;

	              if(value.Length > maxLength)
	              {
	                  value = value.Substring(0, maxLength);
	                  dataHeaders[hdr2_text.Name, e.RowIndex].Value = value;
	              }
	              if(spaces > 0)
	              {
	                  value = value.Trim().PadLeft(spaces + value.Trim().Length);
	                  dataHeaders[hdr2_text.Name, e.RowIndex].Value = value;
	              }
	          }
	          else
	          if(align == (int)AlignTypes.Left && dataHeaders.Columns[e.ColumnIndex].Name == hdr2_align.Name)
	          {
	              dataHeaders[hdr2_text.Name, e.RowIndex].Value = value.Trim();
	          }
	      }
      }

      private DataGridViewComboBoxEditingControl cbEdit;
      private void dataHeaders_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
      {
          // In case combobox change Alignment.
          if(e.Control is DataGridViewComboBoxEditingControl)
          {
              // The grid reuses its editing control, so the handler is detached from the previous
              // one before attaching, keeping one subscription.
              if(null != cbEdit)
                  cbEdit.SelectionChangeCommitted -= new EventHandler(cbEdit_SelectionChangeCommitted);
              cbEdit = e.Control as DataGridViewComboBoxEditingControl;
              cbEdit.SelectionChangeCommitted += new EventHandler(cbEdit_SelectionChangeCommitted);

              // F4 opens the drop-down as soon as the editor shows.
              SendKeys.Send("{F4}");
          }
      }

      /// <summary>
      /// Applies the alignment on selection, before the cell value is committed, so the text
      /// changes immediately.
      /// </summary>
      private void cbEdit_SelectionChangeCommitted(object sender, EventArgs e)
      {
          if(null != cbEdit && cbEdit.SelectedValue != null)
          {
              int align = (int) cbEdit.SelectedValue;
              string value = dataHeaders[hdr2_text.Name, cbEdit.EditingControlRowIndex].FormattedValue.ToString();
              if(align == (int)AlignTypes.Center)
              {
                  int maxLength = (dataHeaders[hdr2_text.Name, dataHeaders.CurrentRow.Index] as DataGridViewTextBoxCell).MaxInputLength;
                  int spaces = (maxLength + 1 - value.Trim().Length) / 2;

                  if(value.Length > maxLength)
                  {
                      value = value.Substring(0, maxLength);
                      dataHeaders[hdr2_text.Name, dataHeaders.CurrentRow.Index].Value = value;
                  }
                  if(spaces > 0)
                  {
                      value = value.Trim().PadLeft(spaces + value.Trim().Length);
                      dataHeaders[hdr2_text.Name, dataHeaders.CurrentRow.Index].Value = value;
                  }
              }
              else
              if(align == (int)AlignTypes.Left)
              {
                  dataHeaders[hdr2_text.Name, cbEdit.EditingControlRowIndex].Value = value.Trim();
              }
          }
      }

      private void dataHeaders_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
      {
          for(int i = 0; i < e.RowCount; i++)
          {
              // New header rows start left-aligned.
              dataHeaders[hdr2_align.Name, e.RowIndex + i].Value = (int)AlignTypes.Left;
          }
      }

      private void dataHeaders_CellEnter(object sender, DataGridViewCellEventArgs e)
      {
      }

      private void findToolStripTextBox_KeyDown(object sender, KeyEventArgs e)
      {
      	if(e.KeyCode == Keys.Enter)
              search_text(findToolStripTextBox.Text);
      }

      private void find_nextToolStripMenuItem_Click(object sender, EventArgs e)
      {
      	find_next();
      }

		void find_next()
      {
      	if(findToolStripButton.Visible && findToolStripButton.Enabled)
      	{
          	// With empty text the grid edit is ended and the find box opened for input.
          	if(findToolStripTextBox.Text.Length > 0)
          		search_text(findToolStripTextBox.Text);
          	else
      		{
	          	ed.grid.EndEdit();
	          	findToolStripButton.ShowDropDown();

		      	findToolStripTextBox.SelectAll();
		      	findToolStripTextBox.Focus();
      		}
      	}
      }

      /// <summary>
      /// "##n" jumps to the name cell of row n, counted from 1; n must be below the row count.
      /// Otherwise each row is tried for name, barcode, then an exact nonzero price match, starting
      /// at the current row.
      /// </summary>
      void search_text(string text)
      {
      	bool flagWholeGrid = ed.grid.CurrentCellAddress.Y == 0;
      	decimal price = 0;
      	int idx = 0;

		    findToolStripButton.HideDropDown();
		    if(text.StartsWith("##") && int.TryParse(text.Substring(2), out idx) && idx > 0 && idx < ed.grid.Rows.Count)
		    {
		    	ed.grid.CurrentCell = ed.grid[item_name.Name, idx - 1];
		    	return;
		    }

		    // Text that is not a number leaves price 0, which never matches.
		    decimal.TryParse(text, out price);

		    int curCol = ed.grid.CurrentCellAddress.X;
		    int curRow = ed.grid.CurrentCellAddress.Y;
		    idx = Math.Max(0, ed.grid.CurrentCellAddress.Y);
		    while(idx < ed.grid.Rows.Count)
		    {
		    	DataGridViewRow row = ed.grid.Rows[idx];
		    	if(row.IsNewRow == false)
		    	{
		        	bool flagSameRow = curRow == idx;

		    		if(!flagSameRow && row.Cells[item_name.Name].FormattedValue.ToString().Contains(text))
		    		{
		    			ed.grid.CurrentCell = ed.grid[item_name.Name, idx];
		    			return;
		    		}

		    		// On the current row the name is skipped and only columns right of the current
		    		// cell are tried, so repeated searches move forward.
		    		if(!flagSameRow || curCol < ed.grid.Columns[item_barcode.Name].Index)
		    			if(row.Cells[item_barcode.Name].FormattedValue.ToString().Contains(text))
		    			{
		    				ed.grid.CurrentCell = ed.grid[item_barcode.Name, idx];
		    				return;
		    			}

		    		if(!flagSameRow || curCol < ed.grid.Columns[item_price.Name].Index)
		    			if(row.Cells[item_price.Name].Value != null && price != 0 && (decimal)row.Cells[item_price.Name].Value == price)
		    			{
		    				ed.grid.CurrentCell = ed.grid[item_price.Name, idx];
		    				return;
		    			}
		    	}
		    	idx++;
		    }

		    if(flagWholeGrid && curRow == -1)
		    {
		    	findToolStripButton.ShowDropDown();

		    	findToolStripTextBox.SelectAll();
		    	findToolStripTextBox.Focus();
		    	System.Media.SystemSounds.Beep.Play();
		    }
		    else
		    {
		    	// When nothing is found below, the search restarts from the top with no row
		    	// treated as current, so it can land on the starting row. With no hit at all, the
		    	// box reopens and beeps.
		    	flagWholeGrid = true; curRow = 0; curCol = 0; curRow = -1;
		        for(idx = 0; idx < ed.grid.Rows.Count; idx++)
		        {
		        	DataGridViewRow row = ed.grid.Rows[idx];
		        	if(row.IsNewRow == false)
		        	{
		            	bool flagSameRow = curRow == idx;

			    		if(!flagSameRow && row.Cells[item_name.Name].FormattedValue.ToString().Contains(text))
			    		{
			    			ed.grid.CurrentCell = ed.grid[item_name.Name, idx];
			    			return;
			    		}

			    		if(!flagSameRow || curCol < ed.grid.Columns[item_barcode.Name].Index)
			    			if(row.Cells[item_barcode.Name].FormattedValue.ToString().Contains(text))
			    			{
			    				ed.grid.CurrentCell = ed.grid[item_barcode.Name, idx];
			    				return;
			    			}

			    		if(!flagSameRow || curCol < ed.grid.Columns[item_price.Name].Index)
			    			if(row.Cells[item_price.Name].Value != null && price != 0 && (decimal)row.Cells[item_price.Name].Value == price)
			    			{
			    				ed.grid.CurrentCell = ed.grid[item_price.Name, idx];
			    				return;
			    			}
		            }
		        }

		    	findToolStripButton.ShowDropDown();

		    	findToolStripTextBox.SelectAll();
		    	findToolStripTextBox.Focus();
		    	System.Media.SystemSounds.Beep.Play();
		    }
      }

      private void findToolStripTextBox_KeyPress(object sender, KeyPressEventArgs e)
      {
          // Disable the beep sound.
          if (e.KeyChar == '\r')
              e.Handled = true;
      }

      /// <summary>
      /// After confirmation, copies the clicked cell's value to the same column of every selected
      /// row except the new row.
      /// </summary>
      private void cloneToolStripMenuItem_Click(object sender, EventArgs e)
      {
          if(null != ed && null != htiClone && DialogResult.OK == MessageBox.Show(string.Format(Program.msg("confirm_clone"),
                  ed.grid[htiClone.ColumnIndex, htiClone.RowIndex].FormattedValue.ToString().TrimEnd(), ed.grid.Columns[htiClone.ColumnIndex].HeaderText),
                  this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
          {
              object val = ed.grid[htiClone.ColumnIndex, htiClone.RowIndex].Value;
              for(int i = 0; i < ed.grid.SelectedRows.Count; i++)
              {
                  if(!ed.grid.SelectedRows[i].IsNewRow)
                      ed.grid.SelectedRows[i].Cells[htiClone.ColumnIndex].Value = val;
              }
          }
      }

      // Set uic_type combo box selection to first one
      private void dataClients_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
      {
          if (cl_uic_type.Visible)
          {
              for (int i = 0; i < e.RowCount; i++)
              {
                  dataClients[cl_uic_type.Name, e.RowIndex + i].Value = 0;
              }
          }
      }

      private void dataHeaders_CellEndEdit(object sender, DataGridViewCellEventArgs e)
      {
      }

      private void dataCompanyInfo_CellEndEdit(object sender, DataGridViewCellEventArgs e)
      {
      }

      private void dataHSCode_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
      {
          if(e.ColumnIndex >= 0 && e.RowIndex >= 0 && dataHSCode.Columns[e.ColumnIndex].Name == hs_text.Name)
          {
              MessageBox.Show(dataHSCode[e.ColumnIndex, e.RowIndex].FormattedValue.ToString(), dataHSCode[hs_code.Name, e.RowIndex].FormattedValue.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
      }

      private void dataItems_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
      {
      }

      private void dataSetHS_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
      {
      }

      private void dataSetHS_CellValueChanged(object sender, DataGridViewCellEventArgs e)
      {
      }

      private void checksumToolStripDropDownButton_Click(object sender, EventArgs e)
      {
      	try
      	{
	      	// Shows the SHA-256 of the running executable as 64 upper-case hex digits; the whole
	      	// file is read into memory.
	      	using(System.Security.Cryptography.SHA256 sha256 = System.Security.Cryptography.SHA256.Create())
	      	{
				byte[] data = System.IO.File.ReadAllBytes(Application.ExecutablePath);
				sha256.ComputeHash(data);
				string strHash = "SHA-256:\r\n";
				foreach(byte b in sha256.Hash)
					strHash += b.ToString("X2");

				strHash += "\r\n\r\nFile:\r\n" + Application.ExecutablePath;
				MessageBox.Show(strHash, this.Text, MessageBoxButtons.OK);
	      	}
      	}
      	catch(Exception ex)
      	{
      		Program.Error(ex.Message);
      	}
      }

      private void dataItems_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
      {
      }

      private void dataCompanyInfo_Validated(object sender, EventArgs e)
      {
      }

      private void dataCompanyInfo_CellContentClick(object sender, DataGridViewCellEventArgs e)
      {
          // Commits the width column at once when GR_Brivalin is set, so the change applies on
          // click.
          if (e.ColumnIndex >= 0 && e.RowIndex >= 0 && Program.GR_Brivalin && dataCompanyInfo.Columns[e.ColumnIndex].Name == hdr_width.Name)
          {
              dataCompanyInfo.CommitEdit(DataGridViewDataErrorContexts.Commit);
          }
      }

      private void dataCompanyInfo_CurrentCellDirtyStateChanged(object sender, EventArgs e)
      {
          // Committing at once makes a combo choice take effect on selection rather than when the
          // cell is left.
          if (dataCompanyInfo.CurrentCell is DataGridViewComboBoxCell)
          {
              dataCompanyInfo.CommitEdit(DataGridViewDataErrorContexts.Commit);
          }
      }
      private void logo_browseToolStripButton_Click(object sender, EventArgs e)
      {
      	openFileDialogLogo.FileName = logoToolStripComboBox.Text;
          if(openFileDialogLogo.ShowDialog() == DialogResult.OK)
          {
              logoToolStripComboBox.Text = openFileDialogLogo.FileName;
              try
              {
                  string file = openFileDialogLogo.FileName;
                  if(System.IO.File.Exists(file))
                  {
                      // The stream stays open: the image reads from it for as long as it lives.
                      System.IO.MemoryStream ms = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(file));
                      ms.Seek(0, System.IO.SeekOrigin.Begin);
                      logoPictureBox.Image = Image.FromStream(ms);
                      logoPictureBox.Image.Tag = file;
                      // The chosen file moves to the top of the list without duplicates, and the
                      // list is saved.
                      int idx = logoToolStripComboBox.Items.IndexOf(file);
                      if(idx != -1)
                      	logoToolStripComboBox.Items.RemoveAt(idx);

	                 if(logoToolStripComboBox.Items.Count > 0)
	                 	logoToolStripComboBox.Items.Insert(0, file);
	                 else
	                 	logoToolStripComboBox.Items.Add(file);

	                 logoToolStripComboBox.SelectedIndex = 0;
                      save_logo_list();
                  }
                  else
                      logoPictureBox.Image = null;
              }
              catch(Exception ex)
              {
                  Program.Error(ex.Message);
              }
          }
      }
      private void dataSettings_Validating(object sender, System.ComponentModel.CancelEventArgs e)
      {
      }

      void dataSettings_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
      {
          string newValue = e.FormattedValue.ToString();
          decimal value = 0;

          // A trailing % is dropped; the program's number format is tried, then the invariant one.
          // If both fail the value is 0, which passes every range.
          if(!decimal.TryParse(newValue.TrimEnd('%'), NumberStyles.Any, Program.fmt_pc_num, out value))
            decimal.TryParse(newValue.TrimEnd('%'), NumberStyles.Any, CultureInfo.InvariantCulture, out value);

          // Ranges per column: 0 up to 99999.99, 1 and 2 up to 99.99, 3 up to 999999.99; other
          // columns are not checked.
          switch(e.ColumnIndex)
          {
          case 0:
              if(value < 0 || value > 99999.99M)
                  e.Cancel = true;
              break;
          case 1: case 2:
          	  if(value < 0 || value > 99.99M)
                  e.Cancel = true;
              break;
          case 3:
              if(value < 0 || value > 999999.99M)
                  e.Cancel = true;
              break;
          }
          if(e.Cancel)
          	System.Media.SystemSounds.Beep.Play();
      }

		private void logoToolStripComboBox_TextChanged(object sender, EventArgs e)
		{

		}



    }
}
