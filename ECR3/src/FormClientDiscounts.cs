// FormClientDiscounts: one client's discount per department; the caller fills gridClientDiscounts and reads cd_discount back.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ECR3
{
	public class FormClientDiscounts : Form
	{
		/// <summary>
		/// Public, so the caller can fill the rows and read each discount back after OK; it holds
		/// the read-only department name and the discount combo.
		/// </summary>
		public ECRDataGrid gridClientDiscounts;
		private DataGridViewTextBoxColumn cd_dept_name;
		/// <summary>
		/// No list is bound here, so the caller gives the combo its entries.
		/// </summary>
		private DataGridViewComboBoxColumn cd_discount;
		private Button buttonOK;
		private Button buttonCancel;

		public FormClientDiscounts()
		{
			InitializeComponent();
			Program.TranslateForm(this);
		}

		/// <summary>
		/// Commits the open edit; a row left without a discount (the caller leaves numbers beyond
		/// the discount list unset) gets 0, the blank entry that means no discount.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Committing first stores a choice still open in the editor, so the null check below
			// does not reset it to 0.
			gridClientDiscounts.EndEdit();
			foreach (DataGridViewRow row in gridClientDiscounts.Rows)
				if (row.Cells[cd_discount.Name].Value == null)
					row.Cells[cd_discount.Name].Value = 0;
		}

		private void InitializeComponent()
		{
			this.gridClientDiscounts = new ECRDataGrid();
			this.cd_dept_name = new DataGridViewTextBoxColumn();
			this.cd_discount = new DataGridViewComboBoxColumn();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			((ISupportInitialize)(this.gridClientDiscounts)).BeginInit();
			this.SuspendLayout();
			//
			// gridClientDiscounts
			//
			this.gridClientDiscounts.AllowUserToAddRows = false;
			this.gridClientDiscounts.AllowUserToDeleteRows = false;
			this.gridClientDiscounts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.gridClientDiscounts.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridClientDiscounts.Columns.AddRange(new DataGridViewColumn[] { this.cd_dept_name, this.cd_discount });
			this.gridClientDiscounts.EditMode = DataGridViewEditMode.EditOnEnter;
			this.gridClientDiscounts.Location = new Point(12, 12);
			this.gridClientDiscounts.Name = "gridClientDiscounts";
			this.gridClientDiscounts.RowHeadersVisible = false;
			this.gridClientDiscounts.Size = new Size(360, 300);
			this.gridClientDiscounts.TabIndex = 0;
			//
			// cd_dept_name
			//
			this.cd_dept_name.HeaderText = "cd_dept_name";
			this.cd_dept_name.Name = "cd_dept_name";
			this.cd_dept_name.ReadOnly = true;
			this.cd_dept_name.Width = 200;
			//
			// cd_discount
			//
			this.cd_discount.HeaderText = "cd_discount";
			this.cd_discount.Name = "cd_discount";
			this.cd_discount.Width = 140;
			//
			// buttonOK
			//
			this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonOK.DialogResult = DialogResult.OK;
			this.buttonOK.Location = new Point(216, 324);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "ok_";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			//
			// buttonCancel
			//
			this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(297, 324);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "cancel_";
			this.buttonCancel.UseVisualStyleBackColor = true;
			//
			// FormClientDiscounts
			//
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(384, 359);
			this.Controls.Add(this.gridClientDiscounts);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.MinimizeBox = false;
			this.Name = "FormClientDiscounts";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			((ISupportInitialize)(this.gridClientDiscounts)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
