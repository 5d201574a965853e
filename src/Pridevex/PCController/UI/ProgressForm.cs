/*
 * Shows a borderless, topmost progress window that runs a caller-supplied delegate on a
 * BackgroundWorker and closes itself when the work ends. On Load the form either moves off screen
 * and hides (when IsHide is set) or centres itself, and then calls Go. Go creates a fresh worker,
 * wires its handlers and starts it. The worker calls ProgressDelegate through DynamicInvoke with
 * ProgressDelegateParameters. Its return value lands in Result when it completes, and an exception
 * it throws is kept in ProgressException. The abort button only raises OnCancel to subscribers,
 * while ProgressInfo and SetInfo move label updates onto the UI thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Pridevex.PCController.Controls;

namespace Pridevex.PCController.UI 
{
	public class ProgressForm : Form
	{
		private System.ComponentModel.BackgroundWorker bkgWorker;
		private bool mIsHide;
		/// <summary>
		/// Runs on the worker thread through DynamicInvoke, so its parameter list must match
		/// ProgressDelegateParameters, or take exactly two arguments when those are null.
		/// </summary>
		private Delegate mProgressDelegate;
		private object mResult;
		/// <summary>
		/// Holds the exception from the last run of ProgressDelegate; Go resets it to null, so it
		/// stays null after a run that succeeded.
		/// </summary>
		private Exception mProgressException;
		private EventHandler mOnCancel;
		private byte mCommandType;

		public bool IsHide
		{
			get { return mIsHide; }
			set { mIsHide = value; }
		}
		public Delegate ProgressDelegate
		{
			get { return mProgressDelegate; }
			set { mProgressDelegate = value; }
		}
		public object[] ProgressDelegateParameters
		{
			get { return mProgressDelegateParameters; }
			set { mProgressDelegateParameters = value; }
		}
		public object Result
		{
			get { return mResult; }
			set { mResult = value; }
		}
		public Exception ProgressException
		{
			get { return mProgressException; }
			set { mProgressException = value; }
		}
		public string ProgressInfo
		{
			get
			{
				return lblProgressInfo.Text;
			}
			set
			{
				UpdateLabelText(lblProgressInfo, value);
			}
		}

		/// <summary>
		/// A call from another thread re-posts itself with BeginInvoke and returns at once, so the
		/// text changes later, on the UI thread.
		/// </summary>
		private void UpdateLabelText(Label label, String text)
		{
            if (InvokeRequired)
            {
                BeginInvoke(new LabelDelegate(UpdateLabelText), new object[] { label, text });
                return;
            }
            label.Text = text;
		}

		public event EventHandler OnCancel
		{
			add
			{
				mOnCancel += value;
			}
			remove
			{
				mOnCancel -= value;
			}

		}


		public byte CommandType
		{
			get
			{
				return mCommandType;
			}
			set
			{
				mCommandType = value;
			}

		}

		private object[] mProgressDelegateParameters = null;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button cmdContainer;
		private System.Windows.Forms.Label lblProgressInfo;
		private GradientWaitingBar waitingBar;
		
		private System.Windows.Forms.Button cmdAbort;
		
		public ProgressForm()
		{
			this.DoubleBuffered = true;
			InitializeComponent();
		}

		private bool mCanCancel;
		
		public bool CanCancel
		{
		    get { return mCanCancel; }
		    // Also shows or hides the abort button; cmdAbort exists only after
		    // InitializeComponent, so this works only once the constructor has run.
		    set 
		    { 
                mCanCancel = value;
                cmdAbort.Visible = mCanCancel;
		    }
		}

		private void InitializeBackgroundWorker() 
		{
			bkgWorker.DoWork += new DoWorkEventHandler(bkgWorker_DoWork);
			bkgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bkgWorker_RunWorkerCompleted);
			bkgWorker.ProgressChanged += new ProgressChangedEventHandler(bkgWorker_ProgressChanged);
			bkgWorker.WorkerReportsProgress = true;
			bkgWorker.WorkerSupportsCancellation = true;
		}
	
		void bkgWorker_DoWork(object sender, DoWorkEventArgs e) 
		{
			if (ProgressDelegate != null)
			{
				try
				{
					// With no parameters set, an array of two nulls is passed, which fits only a
					// delegate with two parameters.
					if (ProgressDelegateParameters == null)
						e.Result = ProgressDelegate.DynamicInvoke(new object[2]);
					else
						e.Result = ProgressDelegate.DynamicInvoke(ProgressDelegateParameters);
				}
				catch (Exception ex)
				{
					// DynamicInvoke wraps an exception from the target in a
					// TargetInvocationException, so the inner exception is kept when there is one.
					if (ex.InnerException != null)
						mProgressException = ex.InnerException;
					else
						mProgressException = ex;
				}
			}
		}

        void bkgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

		void bkgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) 
		{
			// DoWork catches everything the delegate throws, so delegate failures reach the caller
			// through ProgressException, not through e.Error.
			if (e.Error != null) 
				throw e.Error;
			// Clearing the parameters means a later run without new parameters falls back to
			// passing two nulls.
			ProgressDelegateParameters = null;
			Result = e.Result;
			// Result is assigned before Close, so it is already set when the form goes away.
			Close();
		}

		private void cmdAbort_Click(object sender, EventArgs e)
		{
			if (mOnCancel != null)
			{
				mOnCancel(this, new EventArgs());
			}			
		}

		private void ProgressForm_Load(object sender, EventArgs e)
		{
			if (mIsHide)
			{
				// Moves the form far off screen as well as hiding it; the Activated handler
				// repeats this each time the form is activated.
				Left = -10000;
				Visible = false;
			}
			else
				StartPosition = FormStartPosition.CenterScreen;
			// Work starts as soon as the form loads, so ProgressDelegate and its parameters must
			// be set before the form is shown.
			Go();
		}

		public void Go()
		{
			// Each call builds and wires a new worker, so calling Go again starts a separate run.
			bkgWorker = new BackgroundWorker();
			InitializeBackgroundWorker();
			mProgressException = null;
			bkgWorker.RunWorkerAsync();
	
		}
		
		public void SetInfo(String text)
		{
			if (InvokeRequired)
            {
                // Captures text in a lambda and posts it with BeginInvoke, so the label updates
                // later, on the UI thread.
                BeginInvoke(new EventHandler((sender, args) => {lblProgressInfo.Text = text;}));				
			}
            else
                lblProgressInfo.Text = text;
		}

		private void ProgressForm_Activated(object sender, EventArgs e)
		{
			if (mIsHide)
			{
				Left = -10000;
				Visible = false;
			}
		}

		delegate void LabelDelegate(Label label, string text);
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.cmdContainer = new System.Windows.Forms.Button();
			this.lblProgressInfo = new System.Windows.Forms.Label();
			this.cmdAbort = new System.Windows.Forms.Button();
			this.waitingBar = new Pridevex.PCController.Controls.GradientWaitingBar();
			this.SuspendLayout();
			// 
			// cmdContainer
			// 
			this.cmdContainer.BackColor = System.Drawing.Color.DimGray;
			this.cmdContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cmdContainer.Enabled = false;
			this.cmdContainer.Location = new System.Drawing.Point(0, 0);
			this.cmdContainer.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.cmdContainer.Name = "cmdContainer";
			this.cmdContainer.Size = new System.Drawing.Size(750, 126);
			this.cmdContainer.TabIndex = 0;
			this.cmdContainer.UseVisualStyleBackColor = false;
			// 
			// lblProgressInfo
			// 
			this.lblProgressInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lblProgressInfo.BackColor = System.Drawing.Color.DimGray;
			this.lblProgressInfo.Font = new System.Drawing.Font("Microsoft JhengHei UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblProgressInfo.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.lblProgressInfo.Location = new System.Drawing.Point(12, 12);
			this.lblProgressInfo.Name = "lblProgressInfo";
			this.lblProgressInfo.Size = new System.Drawing.Size(725, 48);
			this.lblProgressInfo.TabIndex = 1;
			this.lblProgressInfo.Text = "Progress ...";
			// 
			// cmdAbort
			// 
			this.cmdAbort.Location = new System.Drawing.Point(304, 94);
			this.cmdAbort.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.cmdAbort.Name = "cmdAbort";
			this.cmdAbort.Size = new System.Drawing.Size(105, 26);
			this.cmdAbort.TabIndex = 3;
			this.cmdAbort.Text = "Abort Action";
			this.cmdAbort.UseVisualStyleBackColor = true;
			this.cmdAbort.Click += new System.EventHandler(this.cmdAbort_Click);
			// 
			// waitingBar
			// 
			this.waitingBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.waitingBar.BackColor = System.Drawing.Color.White;
			this.waitingBar.GradientColor1 = System.Drawing.Color.White;
			this.waitingBar.GradientColor2 = System.Drawing.Color.RoyalBlue;
			this.waitingBar.Interval = 20;
			this.waitingBar.Location = new System.Drawing.Point(12, 66);
			this.waitingBar.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.waitingBar.Name = "waitingBar";
			this.waitingBar.ScrollWAY = Pridevex.PCController.Controls.GradientWaitingBar.SCROLLGRADIENTALIGN.HORIZONTAL;
			this.waitingBar.Size = new System.Drawing.Size(725, 20);
			this.waitingBar.Speed = 5;
			this.waitingBar.TabIndex = 2;
			this.waitingBar.Text = "gradientWaitingBar1";
			// 
			// ProgressForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.DimGray;
			this.ClientSize = new System.Drawing.Size(750, 126);
			this.Controls.Add(this.cmdAbort);
			this.Controls.Add(this.waitingBar);
			this.Controls.Add(this.lblProgressInfo);
			this.Controls.Add(this.cmdContainer);
			this.Font = new System.Drawing.Font("Microsoft JhengHei UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.Name = "ProgressForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ProgressForm";
			this.TopMost = true;
			this.Activated += new System.EventHandler(this.ProgressForm_Activated);
			this.Load += new System.EventHandler(this.ProgressForm_Load);
			this.ResumeLayout(false);
		}
	}
}
