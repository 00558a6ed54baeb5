/*
 * Handles the main form's logo preview, external tool launching, owner and company grids, price
 * scaling after the options dialog, item row resets and disposal. Logo paths are kept in a toolbar
 * combo box, with the newest first. Entering a path adds it to that list and selects it, and the
 * selection handler loads the preview. The list, capped at sixteen entries, is written to the
 * current user's registry. Both tool buttons start an external program, passing "port:speed" from
 * the toolbar combos when the port text holds no dot.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ECR3
{
    public partial class FormMain : Form
    {
        #region event handlers
        private void logoToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cursor old_cursor = this.Cursor;
            string file_path = logoToolStripComboBox.Text;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The image Tag holds the path it was loaded from, so picking the file already
                // shown does not reload it.
                if (logoPictureBox.Image == null || logoPictureBox.Image.Tag.ToString() != file_path)
                {
                    // Reading the whole file into memory first keeps the logo file itself from
                    // staying open after the preview is loaded; the memory stream stays open, as
                    // the image reads from it for as long as it lives. The previous image is
                    // released once the new one is shown.
                    MemoryStream ms = new MemoryStream(System.IO.File.ReadAllBytes(file_path));
                    ms.Seek(0, SeekOrigin.Begin);
                    Image old = logoPictureBox.Image;
                    this.logoPictureBox.Image = Image.FromStream(ms);
                    if (old != null) old.Dispose();
                    logoPictureBox.Image.Tag = file_path;
                }
            }
            catch (Exception)
            {
                // Any failure, such as a missing or undecodable file, clears the preview and drops
                // the selected entry from the list. The shortened list is then saved, so bad paths
                // leave the recent list.
                logoPictureBox.Image = null;
                if (logoToolStripComboBox.SelectedIndex != -1)
                    logoToolStripComboBox.Items.RemoveAt(logoToolStripComboBox.SelectedIndex);
                save_logo_list();
            }
            finally
            {
                this.Cursor = old_cursor;
            }
        }

        /// <summary>
        /// Copies the combo items in order and keeps only the first sixteen, which are the newest
        /// because new paths go in at index 0. For example, with 20 entries, the entries at indexes
        /// 16 to 19 are dropped. The result is stored as a multi-string value, so every item must
        /// be a string for the array cast.
        /// </summary>
        private void save_logo_list()
        {
            System.Collections.ArrayList lst = new System.Collections.ArrayList();
            lst.AddRange(logoToolStripComboBox.Items);
            while (lst.Count > 16)
            {
                lst.RemoveAt(16);
            }
            Program.WriteRegistry(Microsoft.Win32.Registry.CurrentUser, "Software\\Normevio\\ECR",
                "RecentLogo", (string[])lst.ToArray(typeof(string)), Microsoft.Win32.RegistryValueKind.MultiString);
        }

        private void logoToolStripComboBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only the Enter key acts. A blank path or a path to no existing file is ignored.
            if (e.KeyChar == '\r')
            {
                string file_path = logoToolStripComboBox.Text;
                if (file_path.Trim().Length > 0 && File.Exists(file_path))
                {
                    int idx = logoToolStripComboBox.Items.IndexOf(file_path);
                    if (idx == -1)
                    {
                        // Both branches put the new path at index 0, which is why idx becomes 0.
                        if (logoToolStripComboBox.Items.Count == 0)
                            logoToolStripComboBox.Items.Add(file_path);
                        else
                            logoToolStripComboBox.Items.Insert(0, file_path);
                        idx = 0;
                        save_logo_list();
                    }
                    // Setting the index lets SelectedIndexChanged load the preview when the
                    // selection actually changes.
                    logoToolStripComboBox.SelectedIndex = idx;
                    logoToolStripComboBox.SelectAll();
                }
            }
        }

        private void netToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                var psi = new System.Diagnostics.ProcessStartInfo(Program.net_cfg_path());
                // Port text without a dot gets an argument such as "COM3:115200" built from the
                // port and speed combos. Text with a dot starts the tool with no arguments.
                if (!portToolStripComboBox.Text.Contains("."))
                    psi.Arguments = string.Format("{0}:{1}", portToolStripComboBox.Text, speedToolStripComboBox.Text);
                System.Diagnostics.Process.Start(psi);
            }
            catch (Exception ex)
            {
                // The error message is shown with the tool path, so a wrong path is visible to the
                // user.
                Program.Error(ex.Message + "\r\n\r\n" + Program.net_cfg_path());
            }
        }

        private void dataDepartments_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
        }

        /// <summary>
        /// Caps typed input at 60 characters in the first owner row and 96 in the other rows.
        /// </summary>
        private void dataOwner_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            ((DataGridViewTextBoxEditingControl)e.Control).MaxLength = dataOwner.CurrentCellAddress.Y == 0 ? 60 : 96;
        }

        private void dataOwner_SelectionChanged(object sender, EventArgs e)
        {
            // Keeps the two rows selected together: selecting row 0 also selects row 1, and
            // selecting row 1 also selects row 0. The handler runs again after that, but the count
            // is then 2, so it stops.
            if (dataOwner.SelectedRows.Count == 1)
                dataOwner.Rows[1 - dataOwner.SelectedRows[0].Index].Selected = true;
        }

        private void menu_options()
        {
            using (FormOptions frm = new FormOptions())
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // The dialog leaves a decimal multiplier in this Tag. A null Tag means no
                    // price change was asked for.
                    if (frm.textBoxM.Tag != null)
                    {
                        decimal k = (decimal)frm.textBoxM.Tag;
                        // A factor of 1, or a grid holding only its new row, skips the prompt
                        // entirely.
                        if (k != 1 && dataItems.Rows.Count > 1 && MessageBox.Show(string.Format(
                            Program.msg("confirm_price_change", Program.lang, "Multiply all item prices by {0}?"), k),
                            this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                        {
                            for (int i = 0; i < dataItems.Rows.Count; i++)
                            {
                                if (!dataItems.Rows[i].IsNewRow && dataItems[item_price.Name, i].Value != null)
                                {
                                    decimal price = (decimal)dataItems[item_price.Name, i].Value;
                                    // Banker's rounding to cents: 1.25 × 1.1 = 1.375, which
                                    // becomes 1.38, while 1.225 would become 1.22.
                                    price = decimal.Round(price * k, 2, MidpointRounding.ToEven);
                                    dataItems[item_price.Name, i].Value = price;
                                    // The same row index in dataSetPrice gets the new price, but
                                    // only where that grid has such a row.
                                    if (i < dataSetPrice.Rows.Count)
                                        dataSetPrice[sp_price.Name, i].Value = price;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void settingsToolStripButton_Click(object sender, EventArgs e)
        {
            menu_options();
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            menu_options();
        }
        private void dataItems_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void menuresetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sets every selected, non-new row of the current editor grid back to default item
            // values. The name cell's Tag is set to 1 along with the empty name.
            if (ed != null)
            {
                bool upl = false;
                for (int i = 0; i < ed.grid.SelectedRows.Count; i++)
                {
                    if (!ed.grid.SelectedRows[i].IsNewRow)
                    {
                        ed.grid.SelectedRows[i].Cells[item_name.Name].Value = string.Empty;
                        ed.grid.SelectedRows[i].Cells[item_name.Name].Tag = 1;
                        ed.grid.SelectedRows[i].Cells[item_price.Name].Value = 0.0M;
                        ed.grid.SelectedRows[i].Cells[item_user_price.Name].Value = 1;
                        ed.grid.SelectedRows[i].Cells[item_taxgroup.Name].Value = "A";
                        ed.grid.SelectedRows[i].Cells[item_in_stock.Name].Value = 0.0M;
                        ed.grid.SelectedRows[i].Cells[item_count_mode.Name].Value = 0;
                        ed.grid.SelectedRows[i].Cells[item_single_tran.Name].Value = 0;
                        ed.grid.SelectedRows[i].Cells[item_unit_name.Name].Value = string.Empty;
                        ed.grid.SelectedRows[i].Cells[item_dept.Name].Value = 1;
                        upl = true;
                    }
                }
                // Uploads only when at least one row was actually reset.
                if (upl)
                    upload();
            }
        }

        private void boldToolStripButton_Click(object sender, EventArgs e)
        {
            if (dataCompanyInfo.CurrentCell != null)
            {
                // Only the first column's text is toggled.
                if (dataCompanyInfo.CurrentCellAddress.X == 0)
                {
                    // Committing the edit first makes FormattedValue include text still being
                    // typed.
                    dataCompanyInfo.EndEdit();
                    string str = dataCompanyInfo.CurrentCell.FormattedValue.ToString();
                    if (str.Trim().Length > 0)
                    {
                        // A leading caret, after any spaces, means the text is already marked, so
                        // every caret is removed. Otherwise a caret is put before each character:
                        // "AB" becomes "A^B" at i=1, then "^A^B" at i=0.
                        if (str.TrimStart(' ')[0] == '^')
                        {
                            str = str.Replace("^", "");
                        }
                        else
                        {
                            str = str.Trim();
                            for (int i = str.Length - 1; i >= 0; i--)
                            {
                                str = str.Insert(i, "^");
                            }
                        }

                        // Marking doubles the length, so it may exceed the column limit. With a
                        // limit of 5, "^A^B^C" is cut to "^A^B^" and then trimmed to "^A^B",
                        // leaving no dangling caret.
                        if (str.Length > hdr_text.MaxInputLength)
                        {
                            str = str.Substring(0, hdr_text.MaxInputLength).TrimEnd('^');
                        }
                        dataCompanyInfo.CurrentCell.Value = str;
                        dataCompanyInfo.Update();
                    }
                }
            }
        }
        private void logoToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Works like the network tool button, but starts the logo program instead.
                var psi = new System.Diagnostics.ProcessStartInfo(Program.logo_path());
                if (!portToolStripComboBox.Text.Contains("."))
                    psi.Arguments = string.Format("{0}:{1}", portToolStripComboBox.Text, speedToolStripComboBox.Text);
                System.Diagnostics.Process.Start(psi);
            }
            catch (Exception ex)
            {
                Program.Error(ex.Message + "\r\n\r\n" + Program.logo_path());
            }
        }

        #endregion
        #region private members
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer's component container is released only on an explicit dispose, not on
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
