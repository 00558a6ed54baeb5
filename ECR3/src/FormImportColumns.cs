/*
 * Lets the user map the columns of a spreadsheet sheet, read through an OLE DB connection, onto
 * the visible columns of the grid held in dgData. Showing the form selects the first sheet, and
 * each sheet selection runs load_grid. That method reads the whole sheet into tab-joined lines and
 * decides whether the first line is a header. It then builds one combo box column per sheet column
 * and fills a top options row with a guessed target column. Preview rows of sheet text follow. The
 * conn field, dgData and the sheet items must be set before the form is shown, because loading
 * starts at once.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ECR3
    {
    /// <summary>
    /// A dialog whose DialogResult comes from its OK and Cancel buttons; its public fields carry
    /// the connection, the target grid and the loaded lines between the caller and the form.
    /// </summary>
    public class FormImportColumns : Form
        {
         public OleDbConnection conn;
         /// <summary>
         /// One binding list per sheet column, where value 0 is the empty choice, negative values
         /// name target columns and positive values are preview cells.
         /// </summary>
         private BindingList<cb_list>[] list_c;
         private string[,] grid;
         public DataGridView dgData;
         public bool has_header_row;
         /// <summary>
         /// Holds each sheet line as fields joined by tabs, with the reader's field names as the
         /// first line.
         /// </summary>
         public ArrayList a;
         private IContainer components = null;
         private Label label1;
         private Button buttonCancel;
         private Button buttonOK;
         public DataGridView dg;
         public ComboBox comboBoxSheet;
         private Label label2;
         /// <summary>
         /// Holds the empty entry plus every visible target column, and serves as the dropdown list
         /// while an options cell is edited.
         /// </summary>
         private BindingList<cb_list> list_hdr = new BindingList<cb_list>();

        //===============================
        public FormImportColumns()
            {
            InitializeComponent();
            Program.TranslateForm(this);
            }
        //=======================
        private void buttonCancel_Click(object sender, EventArgs e)
            {Close();}
        //===================================
        private void load_grid()
            {
            // read sheet
                //------------------
                a = new ArrayList();
                // Brackets around the sheet name let names with spaces or symbols stand as one
                // table name in the query.
                using (OleDbCommand cmd = new OleDbCommand(String.Format("SELECT * FROM [{0}]", comboBoxSheet.Text), conn))
                using (OleDbDataReader R = cmd.ExecuteReader())
                    {
                    int count = R.FieldCount;
                    DataTable dt = R.GetSchemaTable();
                    // Needs at least one field, since GetName(0) is read before the loop.
                    string s_row = R.GetName(0);
                    for(int i = 1; i < R.FieldCount; i++)
                        s_row = s_row + "\t" + R.GetName(i);
                    a.Add(s_row);

                    while (R.Read())
                        {
                        // Fields are joined with tabs so they can be split back apart by index
                        // later in this method.
                        s_row = R[0].ToString();
                        for (int i = 1; i < count; i++)
                            s_row = s_row + "\t" + R[i];
                        a.Add(s_row);
                        }
                    }
                //------------------
                dg.Rows.Clear();
                dg.Columns.Clear();

                //------------------
                decimal decimal_x;
                has_header_row = true;
                string[] row_items = a[0].ToString().Split('\t');
                // If any field name parses as a decimal, in the invariant or the current culture,
                // the first line is taken as data and not as a header.
                foreach(string s in row_items)
                    if (decimal.TryParse(s, NumberStyles.Any,CultureInfo.InvariantCulture, out decimal_x) ||
                        decimal.TryParse(s, out decimal_x))
                    {
                    has_header_row = false;
                    break;
                    }
                //------------------
                grid = new string[a.Count, row_items.Length];
                list_c = new BindingList<cb_list>[row_items.Length];


                // load_grid runs on every sheet change, so the shared header list is emptied and
                // rebuilt with its empty entry of value 0 first.
                list_hdr.Clear();
                list_hdr.Add(new cb_list("", 0));

                // create columns
                for (int x = 0; x < row_items.Length; x++)
                    {
                    // combo box columns
                    list_c[x] = new BindingList<cb_list>();
                    DataGridViewComboBoxColumn cb = new DataGridViewComboBoxColumn();
                    // With no display style, cells show their text without a dropdown button until
                    // they are edited.
                    cb.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                    cb.Width = 80;
                    cb.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    if (has_header_row)
                        cb.HeaderText = row_items[x];
                    // The cell holds the integer Value, and the grid shows the matching Display
                    // text from this column's list.
                    cb.DataPropertyName = "Value";
                    cb.ValueMember = "Value";
                    cb.DisplayMember = "Display";
                    // The empty entry takes value 0 in every column, and that value means
                    // unmapped.
                    list_c[x].Add(new cb_list("", 0));
                    cb.DataSource = list_c[x];

                    dg.Columns.Add(cb);
                    }

                // title row (options)
                for (int x = 0; x < dgData.Columns.Count; x++)
                    if (dgData.Columns[x].Visible)
                        {
                        // Each column list gets every target entry so that a target picked in the
                        // options row can be shown in that column's cells.
                        for (int y = 0; y < row_items.Length; y++)
                            list_c[y].Add(new cb_list(dgData.Columns[x].HeaderText, -1-x));
                        list_hdr.Add(new cb_list(dgData.Columns[x].HeaderText, -1 - x));
                        }

                //------------
                // options row
                dg.Rows.Add();
                for (int y = 0; y < row_items.Length; y++)
                    {
                    // Starts at 0, the unmapped entry, and keeps that value if no visible tagged
                    // target column matches.
                    int sel_index = 0;
                    for (int x = 0; x < dgData.Columns.Count; x++)
                        if (dgData.Columns[x].Visible && dgData.Columns[x].Tag != null)
                        {
                        // An empty result leaves the column out of automatic matching. Otherwise
                        // the sheet header must equal the result or its translation.
                        string s = Program.msg(dgData.Columns[x].Tag.ToString(), "xls","");
                        if (s.Length > 0)
                            if (row_items[y] == s || row_items[y] == Program.msg(s, Program.lang,s))
                                {
                                // Table columns are stored as -1-x so they never clash with
                                // preview values, which are 0 or higher. Column 0 becomes -1 and
                                // column 2 becomes -3.
                                sel_index = -1-x;
                                break;
                                }
                        }

                    // A value of 0 selects the empty entry, which means the sheet column is not
                    // mapped.
                    dg[y, 0].Value = sel_index;
                    }
                // The options row is tinted to set it apart from the read-only preview rows below.
                dg.Rows[0].DefaultCellStyle.BackColor = Color.LightBlue;
                //------------
                // open sheet data
                int from_line = 0;
                if (!has_header_row)
                    from_line = 1;
		        
	            // Row headers are shown only when the sheet has a header row.
	            dg.RowHeadersVisible = has_header_row;
                dg.SuspendLayout();
                // The 50-line limit counts the header line too, so a sheet with a header shows at
                // most 49 data rows.
                for (int l = 0; l < a.Count && l < 50; l++)
                    {
                    if (l == 0 && has_header_row)
                        continue;
                    // Only the options row stays editable. Preview rows are for display only.
                    dg.Rows[dg.Rows.Add()].ReadOnly = true;

                    // Each preview line is split again by tab, so y indexes the same sheet column
                    // as list_c[y].
                    row_items = a[l].ToString().Split('\t');
                    for (int y = 0; y < row_items.Length; y++)
                        {
                        // Taking the list's current count gives each preview cell a value that is
                        // unique within its column and always above 0.
                        int c_index = list_c[y].Count;
                        string s = row_items[y];
                        // Only the first line, which comes from the field names, gets '#' turned
                        // into '.' when it is shown as data; every later line is shown as read.
                        if (l == 0 && !has_header_row)
                            s = s.Replace("#",".");
                        list_c[y].Add(new cb_list(s, c_index));
                        // For example, in a column with the empty entry and three targets, the
                        // list count is 4. The first preview cell gets value 4 and the next gets
                        // 5.
                        dg[y, l + from_line].Value = c_index;
                        }
                    }
                // Layout was suspended while many rows were added, and it is laid out once here.
                dg.ResumeLayout(true);
            }
        //=========================================
        private void FormImportColumns_Shown(object sender, EventArgs e)
            {
                // This fires SelectedIndexChanged and so loads the first sheet. It needs at least
                // one sheet in the list.
                comboBoxSheet.SelectedIndex = 0;
            }
        //======================================================
        private void comboBoxSheet_SelectedIndexChanged(object sender, EventArgs e)
            {
            // Rows and columns are cleared on each reload, so mappings picked for the previous
            // sheet do not carry over.
            load_grid();
            }
        //==============================
        private void buttonOK_Click(object sender, EventArgs e)
            {

           }
        //==============================================================
        private void dg_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
            {
            // The cast gives null for editors that are not combo boxes, and those are left
            // unchanged.
            DataGridViewComboBoxEditingControl cb = e.Control as DataGridViewComboBoxEditingControl;
            if (cb != null)
                {
                object value = cb.SelectedValue;
                // While a cell is edited, its dropdown offers only the table columns. The current
                // value is saved and set again, because changing DataSource resets the selection.
                cb.DataSource = list_hdr;
                // Restores the cell's current value, which may be 0 for unmapped or a negative
                // target value.
                cb.SelectedValue = value;
                }
            }
        //=======================================================
        private void dg_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {

        }
        //===============================================
        private void dg_CellClick(object sender, DataGridViewCellEventArgs e)
        {

        }
        //====================================================
        private void dg_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
        }
        //====================================================
        protected override void Dispose(bool disposing)
            {
            // The components container is disposed only on an explicit dispose, and not from a
            // finalizer.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
            }
        //====================================================
        private void InitializeComponent()
            {
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            this.dg = new DataGridView();
            this.label1 = new Label();
            this.comboBoxSheet = new ComboBox();
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.label2 = new Label();
            ((ISupportInitialize)(this.dg)).BeginInit();
            this.SuspendLayout();
            //
            // dg
            //
            this.dg.AllowUserToAddRows = false;
            this.dg.AllowUserToOrderColumns = true;
            this.dg.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            this.dg.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dg.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dg.EditMode = DataGridViewEditMode.EditOnEnter;
            this.dg.Location = new Point(12, 75);
            this.dg.Name = "dg";
            this.dg.RowHeadersVisible = false;
            this.dg.Size = new Size(660, 296);
            this.dg.TabIndex = 3;
            this.dg.CellClick += new DataGridViewCellEventHandler(this.dg_CellClick);
            this.dg.CellEnter += new DataGridViewCellEventHandler(this.dg_CellEnter);
            this.dg.CellValueNeeded += new DataGridViewCellValueEventHandler(this.dg_CellValueNeeded);
            this.dg.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dg_EditingControlShowing);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(67, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "import_sheet";
            //
            // comboBoxSheet
            //
            this.comboBoxSheet.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSheet.FormattingEnabled = true;
            this.comboBoxSheet.Location = new Point(12, 25);
            this.comboBoxSheet.Name = "comboBoxSheet";
            this.comboBoxSheet.Size = new Size(200, 21);
            this.comboBoxSheet.TabIndex = 1;
            this.comboBoxSheet.SelectedIndexChanged += new EventHandler(this.comboBoxSheet_SelectedIndexChanged);
            //
            // buttonCancel
            //
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(597, 377);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "cancel_";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            //
            // buttonOK
            //
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(516, 377);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "ok_";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 59);
            this.label2.Name = "label2";
            this.label2.Size = new Size(64, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "import_table";
            //
            // FormImportColumns
            //
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(684, 412);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.comboBoxSheet);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dg);
            this.MinimizeBox = false;
            this.Name = "FormImportColumns";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import from Excel";
            this.Shown += new EventHandler(this.FormImportColumns_Shown);
            ((ISupportInitialize)(this.dg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
            }
    }
}
