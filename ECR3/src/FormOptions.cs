// FormOptions: the options dialog; its textBoxM takes the factor that menu_options multiplies all item prices by.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ECR3
{
	public class FormOptions : Form
	{
		/// <summary>
		/// Public, so the caller reads the factor from its Tag.
		/// </summary>
		public TextBox textBoxM;
		private Label labelM;
		private Button buttonOK;
		private Button buttonCancel;

		public FormOptions()
		{
			InitializeComponent();
			// Needs the controls built first; their design texts, such as "ok_", serve as message
			// keys.
			Program.TranslateForm(this);
		}

		/// <summary>
		/// On OK the factor goes into textBoxM.Tag as a decimal. An empty or non-numeric entry
		/// leaves the Tag null, and menu_options then changes nothing.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			decimal k;
			// Cleared first, so a factor from an earlier OK never survives a later empty or
			// invalid entry.
			textBoxM.Tag = null;
			if (decimal.TryParse(textBoxM.Text.Trim(), out k))
				textBoxM.Tag = k;
		}

		private void InitializeComponent()
		{
			this.labelM = new Label();
			this.textBoxM = new TextBox();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			//
			// labelM
			//
			this.labelM.AutoSize = true;
			this.labelM.Location = new Point(12, 15);
			this.labelM.Name = "labelM";
			this.labelM.TabIndex = 0;
			this.labelM.Text = "price_factor";
			//
			// textBoxM
			//
			this.textBoxM.Location = new Point(15, 35);
			this.textBoxM.Name = "textBoxM";
			this.textBoxM.Size = new Size(120, 20);
			this.textBoxM.TabIndex = 1;
			//
			// buttonOK
			//
			this.buttonOK.DialogResult = DialogResult.OK;
			this.buttonOK.Location = new Point(116, 70);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "ok_";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			//
			// buttonCancel
			//
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(197, 70);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "cancel_";
			this.buttonCancel.UseVisualStyleBackColor = true;
			//
			// FormOptions
			//
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(284, 105);
			this.Controls.Add(this.labelM);
			this.Controls.Add(this.textBoxM);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormOptions";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "options_";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
