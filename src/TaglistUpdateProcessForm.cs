/*
 * The progress dialog of the sample file scans. ShowDialogWithBackGroundProcess starts the
 * background worker with this form as its argument and shows the form until the worker has
 * finished. The scan reports its progress through CurrentProgress and stops once IsCancelling is
 * true, which the Cancel button (or closing the dialog) sets.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RentaZo.Common.Localizer;

namespace RentaZo.DocConverters.XML
{
    public class TaglistUpdateProcessForm : System.Windows.Forms.Form
    {
        private BackgroundWorker worker;
        private long maxProgress;
        private long currentProgress;
        private int reportedPercent = -1;
        private volatile bool cancelling;

        public TaglistUpdateProcessForm(BackgroundWorker worker)
        {
            this.InitializeComponent();
            ControlLocalizer.Instance.SetAllTexts(Assembly.GetExecutingAssembly(), this);

            this.worker = worker;
        }

        public long MaxProgress
        {
            get { return maxProgress; }
            set { maxProgress = value; }
        }

        /// <summary>
        /// Set from the worker's thread; the progress bar follows it through the worker's
        /// ProgressChanged event, on the form's thread.
        /// </summary>
        public long CurrentProgress
        {
            get { return Interlocked.Read(ref currentProgress); }
            set
            {
                Interlocked.Exchange(ref currentProgress, value);
                int percent = maxProgress > 0 ? (int)(Math.Min(value, maxProgress) * 100 / maxProgress) : 0;
                if (percent != reportedPercent)
                {
                    reportedPercent = percent;
                    worker.ReportProgress(percent);
                }
            }
        }

        public bool IsCancelling
        {
            get { return cancelling; }
        }

        /// <returns>OK when the work has finished, Cancel when the user has cancelled it.</returns>
        public DialogResult ShowDialogWithBackGroundProcess()
        {
            worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            try
            {
                return this.ShowDialog();
            }
            finally
            {
                worker.ProgressChanged -= new ProgressChangedEventHandler(worker_ProgressChanged);
                worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            }
        }

        private void TaglistUpdateProcessForm_Shown(object sender, EventArgs e)
        {
            worker.RunWorkerAsync(this);
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.DialogResult = IsCancelling ? DialogResult.Cancel : DialogResult.OK;
        }

        // Closing the dialog while the work runs cancels the work; the dialog closes when it stops.
        private void TaglistUpdateProcessForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (worker.IsBusy)
            {
                e.Cancel = true;
                btnCancel_Click(sender, e);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            btnCancel.Enabled = false;
            cancelling = true;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(12, 12);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(336, 20);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Reading the sample files...";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 36);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(336, 20);
            this.progressBar.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(273, 66);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // TaglistUpdateProcessForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 98);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TaglistUpdateProcessForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Reading sample files";
            this.Shown += new System.EventHandler(this.TaglistUpdateProcessForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TaglistUpdateProcessForm_FormClosing);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button btnCancel;
    }
}
