/*
 * Runs a delegate on a BackgroundWorker thread and, if asked, shows a modal progress dialog while
 * it runs. When the work ends, the dialog is stopped and closed. Then either the completed
 * callback runs or, if the task threw, its error message is shown in a message box. Without a
 * progress dialog, Start returns at once and completion comes later through the worker's completed
 * event.
 */
namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    using System.ComponentModel;
    using System.Windows.Forms;

    public class LongLastingJob
    {
        public delegate void VoidMethod();

        private BackgroundWorker worker;

        private ProgressForm progressForm;

        private VoidMethod task;

        private VoidMethod completed;

        public LongLastingJob(VoidMethod task, VoidMethod completed, bool progress, string progressTitle, string progressMessage)
        {
            this.task = task;
            this.completed = completed;
            this.worker = new BackgroundWorker();
            // Cancellation is turned off, so once started the task always runs to its end.
            this.worker.WorkerSupportsCancellation = false;
            this.worker.DoWork += new DoWorkEventHandler(this.WorkerExecute);
            this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.WorkerCompleted);
            if (progress)
            {
                this.progressForm = new ProgressForm();
                this.progressForm.Title = progressTitle;
                this.progressForm.Message = progressMessage;
            }
            else
            {
                this.progressForm = null;
            }
        }

        /// <summary>
        /// Can be passed as the completed callback when nothing should follow the task.
        /// </summary>
        public static void NoOp()
        {
        }

        public void Start()
        {
            // The worker is started before the dialog is shown, because ShowDialog blocks this
            // call until WorkerCompleted closes the dialog. Dispose then runs after the dialog has
            // closed.
            this.worker.RunWorkerAsync();
            if (this.progressForm != null)
            {
                this.progressForm.Start();
                this.progressForm.StartPosition = FormStartPosition.CenterParent;
                this.progressForm.ShowDialog();
                this.progressForm.Dispose();
            }
        }

        private void WorkerExecute(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; an exception from the task reaches WorkerCompleted
            // through e.Error.
            this.task();
        }

        /// <summary>
        /// Closing the dialog here ends the ShowDialog call in Start. When the task threw, its
        /// error is shown in a message box instead of calling the completed callback.
        /// </summary>
        private void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this.progressForm != null)
            {
                this.progressForm.Stop();
                this.progressForm.Close();
            }

            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, Properties.Resources.RTTM_LONG_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Reached only when the task finished without error.
            this.completed();
        }
    }
}
