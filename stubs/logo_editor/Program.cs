// Stand-in for the external logo editor (not part of the product): ECR3 starts it with "port:speed"; it only shows the arguments it got.
using System;
using System.Windows.Forms;

namespace LogoEditor
{
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Form frm = new Form();
			frm.Text = "LogoEditor (stand-in)";
			frm.Width = 420;
			frm.Height = 160;
			TextBox box = new TextBox();
			box.Name = "textArgs";
			box.Multiline = true;
			box.ReadOnly = true;
			box.Dock = DockStyle.Fill;
			box.Text = args.Length == 0 ? "(no arguments)" : string.Join(Environment.NewLine, args);
			frm.Controls.Add(box);
			Console.WriteLine(args.Length == 0 ? "(no arguments)" : string.Join(" ", args));
			Application.Run(frm);
		}
	}
}
