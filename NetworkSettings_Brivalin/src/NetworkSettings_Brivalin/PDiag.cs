/*
 * Shows a modal progress dialog while a handler runs on a BackgroundWorker thread, and closes it
 * when the handler returns. The handler receives the dialog and reports progress through SetStep,
 * SetTotalSteps, Setlabel1Res and SetSimRes, each of which re-invokes itself on the UI thread when
 * called from another thread. The bar starts in marquee mode and switches to counted blocks once
 * SetTotalSteps is called. LeaveWithError shows a message in red and keeps the dialog open after
 * the work ends. The Perform variants block the caller until the dialog closes, except PerformF2,
 * which shows the dialog on its own thread and is closed through CloseF.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace NetworkSettings_Brivalin {
	public class PDiag : Form {
		public event DoWorkHandler DoWork;
		private delegate void SetStepDelegate(int step, string info);
		private delegate void SetTotalStepsDelegate(int steps);
		private delegate void Setlabel1ResDelegate(string res);
		private delegate void SetSimResDelegate(string res);

		private delegate void LeaveWithErrorDelegate(string errMsg);
		private BackgroundWorker bgWorker;
		private Label label2;
		private Label label1;
		private ProgressBar progressBar1;
		private Label simResLbl;
		/// <summary>
		/// Set by LeaveWithError and read in RunWorkerCompleted; once true, the dialog stays open
		/// until the user closes it.
		/// </summary>
		private bool leaveOpen = false;
		/// <summary>
		/// Signalled in the Load handler so CloseF can wait until the form has been shown.
		/// </summary>
		private ManualResetEvent loaded = new ManualResetEvent(false);
		public delegate void DoWorkHandler(PDiag pDlg);
		private delegate void CloseFakeDelegate();
		public static void Perform(string task, DoWorkHandler doWorkHandler) {
			PDiag prog = new PDiag(task);
			prog.DoWork += doWorkHandler;
			prog.BeginWork();
		}
		/// <summary>
		/// Unlike Perform, an exception from the handler is caught on the worker thread and its
		/// message is shown in red, so the dialog stays open.
		/// </summary>
		public static void PerformSafe(string task, DoWorkHandler doWorkHandler) {
			PDiag prog = new PDiag(task);
			prog.DoWork += delegate(PDiag pd) {
				try {
					doWorkHandler(pd);
				} catch (Exception ex) {
					pd.LeaveWithError(ex.Message);
				}
			};
			prog.BeginWork();
		}
		public static void PerformSafe(string title, string performedOperation, DoWorkHandler doWorkHandler) {
			PDiag prog = new PDiag(title, performedOperation);
			prog.DoWork += delegate(PDiag pd) {
				try {
					doWorkHandler(pd);
				} catch (Exception ex) {
					pd.LeaveWithError(ex.Message);
				}
			};
			prog.BeginWork();
		}
		/// <summary>
		/// Polls isWorking every 200 ms on the worker thread and closes the dialog through CloseF
		/// once it returns false.
		/// </summary>
		public static void PerformF(string task, Func<bool> isWorking) {
			PDiag pDlg = new PDiag(task);
			pDlg.DoWork += delegate(PDiag e) {
				while (isWorking()) {
					Thread.Sleep(200);
				}
				pDlg.CloseF();
			};
			pDlg.BeginWork();
		}
		/// <summary>
		/// The dialog runs on a new thread, and the instance is returned after a 100 ms pause so
		/// the caller can update it and later call CloseF.
		/// </summary>
		public static PDiag PerformF2(string task) {
			PDiag pDlg = new PDiag(task);
			Thread dialogThread = new Thread(new ThreadStart(delegate() {
				if (pDlg != null)
					pDlg.ShowDialog();
			}));
			dialogThread.Start();
			Thread.Sleep(100);
			return pDlg;
		}
		public void CloseF() {
			// Waits until the dialog is shown, as closing it before would dispose it under ShowDialog.
			loaded.WaitOne();
			if (this.InvokeRequired) {
				// The invoked call runs CloseF again on the UI thread, where loaded is already
				// set, so the wait returns at once.
				this.Invoke(new CloseFakeDelegate(this.CloseF));
				return;
			}
			this.Close();
		}
		private PDiag(string title) {
			this.InitializeComponent();
			this.Text = title;
			// Marquee mode shows activity with no count; SetTotalSteps switches the bar to Blocks.
			progressBar1.Style = ProgressBarStyle.Marquee;
			progressBar1.MarqueeAnimationSpeed = 100;

			label1.Text = label2.Text = string.Empty;
		}
		private PDiag(string title, string operation) {
			this.InitializeComponent();
			this.Text = title;
			progressBar1.Style = ProgressBarStyle.Marquee;
			progressBar1.MarqueeAnimationSpeed = 100;
			label1.Text = operation;
			label2.Text = string.Empty;
		}
		public void SetStep(int step, string info) {
			//Here is preventing non UI Thread to give exceptions 
			if (this.InvokeRequired) {
				this.Invoke(new SetStepDelegate(this.SetStep), new object[] { step, info });
				return;
			}
			// In marquee mode the step is ignored and only the text changes; otherwise step must
			// lie within 0..Maximum or ProgressBar.Value throws.
			if (progressBar1.Style != ProgressBarStyle.Marquee) progressBar1.Value = step;
			label1.Text = info;
		}
		public void SetSimRes(string res) {
			//Here is preventing non UI Thread to give exceptions 
			if (this.InvokeRequired) {
				this.Invoke(new SetSimResDelegate(this.SetSimRes), new object[] { res });
				return;
			}
			simResLbl.Text = res;
		}
		public void Setlabel1Res(string res) {
			//Here is preventing non UI Thread to give exceptions 
			if (this.InvokeRequired) {
				this.Invoke(new Setlabel1ResDelegate(this.Setlabel1Res), new object[] { res });
				return;
			}
			label1.Text = res;
		}
		public void SetTotalSteps(int steps) {
			//Here is preventing non UI Thread to give exceptions 
			if (this.InvokeRequired) {
				this.Invoke(new SetTotalStepsDelegate(this.SetTotalSteps), new object[] { steps });
				return;
			}
			// Example: SetTotalSteps(5) followed by SetStep(3, ...) fills 3 of 5 blocks, because
			// Minimum stays at its default of 0.
			progressBar1.Style = ProgressBarStyle.Blocks;
			progressBar1.Maximum = steps;
		}
		public void LeaveWithError(string errMsg) {
			//Here is preventing non UI Thread to give exceptions 
			if (this.InvokeRequired) {
				this.Invoke(new LeaveWithErrorDelegate(this.LeaveWithError), new object[] { errMsg });
				return;
			}
			// Stopping the marquee shows that the work has halted.
			if (progressBar1.Style == ProgressBarStyle.Marquee)
				progressBar1.MarqueeAnimationSpeed = 0;
			label2.Text = errMsg;
			leaveOpen = true;
		}

		private void BeginWork() {
			bgWorker = new BackgroundWorker();
			bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
			bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
			bgWorker.RunWorkerAsync();
			// The worker is started first, and ShowDialog then blocks until Close runs from
			// RunWorkerCompleted or the user closes the form. Dispose follows because a form shown
			// with ShowDialog is not disposed when it closes.
			this.ShowDialog();
			this.Dispose();
		}

		private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			if (!leaveOpen)
				this.Close();
		}

		private void bgWorker_DoWork(object sender, DoWorkEventArgs e) {
			if (DoWork != null) {
				DoWork(this);
			} else {
				throw new Exception("ProgressDialog.Worker with no work given");
			}
		}

		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(PDiag));
			this.label2 = new Label();
			this.label1 = new Label();
			this.progressBar1 = new ProgressBar();
			this.simResLbl = new Label();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.ForeColor = Color.Red;
			this.label2.Location = new Point(5, 69);
			this.label2.Name = "label2";
			this.label2.Size = new Size(35, 13);
			this.label2.TabIndex = 6;
			this.label2.Text = "label2";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(5, 9);
			this.label1.Name = "label1";
			this.label1.Size = new Size(0, 13);
			this.label1.TabIndex = 5;
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new Point(5, 42);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new Size(460, 24);
			this.progressBar1.TabIndex = 4;
			// 
			// simResLbl
			// 
			this.simResLbl.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.simResLbl.Font = new Font("Microsoft Sans Serif", 8.25F);
			this.simResLbl.Location = new Point(-252, 9);
			this.simResLbl.Name = "simResLbl";
			this.simResLbl.RightToLeft = RightToLeft.No;
			this.simResLbl.Size = new Size(352, 30);
			this.simResLbl.TabIndex = 7;
			this.simResLbl.TextAlign = ContentAlignment.TopRight;
			// 
			// PDiag
			// 
			this.ClientSize = new Size(476, 115);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.simResLbl);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.Name = "PDiag";
			this.Text = "     ";
			this.Load += new EventHandler(this.PDiag_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void PDiag_Load(object sender, EventArgs e) {
			loaded.Set();
		}
	}
}
