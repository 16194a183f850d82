using System;
using System.Windows.Forms;

namespace Brarira.Framework
{
    /// <summary>
    /// Progress data for long operations.
    /// </summary>
	public class ProgressEventArgs : EventArgs
	{
        private ProgressBar progressBar;
		private int maximum;
		private string statusMessage;
		private bool reset;
		private bool cancel;
			
		/// <summary>
		/// Minimal constructor.
		/// </summary>
		/// <param name="statusMessage">Message text to display during long operations.</param>
		public ProgressEventArgs (string statusMessage)
		{
			this.statusMessage = statusMessage;
			cancel = false;
		}

		/// <summary>
        /// Constructor with the size of the operation.
		/// </summary>
		/// <param name="statusMessage">Message text to display during long operations.</param>
		/// <param name="maximum">Total size of long operation.</param>
		/// <param name="isReset">Reset progress to zero?</param>
		public ProgressEventArgs (string statusMessage, int maximum, bool isReset)
		{
			this.statusMessage = statusMessage;
			this.maximum = maximum;
			this.reset = isReset;
			cancel = false;
		}

        /// <summary>
        /// Constructor that also specifies the progress bar to use.
        /// </summary>
        /// <param name="statusMessage">Message text to display during long operations.</param>
        /// <param name="maximum">Total size of long operation.</param>
        /// <param name="isReset">Reset progress to zero?</param>
        /// <param name="progressBar">Progress bar to use.</param>
        public ProgressEventArgs (string statusMessage, int maximum, bool isReset,
            ProgressBar progressBar)
		{
			this.statusMessage = statusMessage;
			this.maximum = maximum;
			this.reset = isReset;
			cancel = false;
			// This may be null when the caller has no particular progress bar to use.
			this.progressBar = progressBar;
		}

        public ProgressBar ProgressBar
		{
			get { return progressBar; }
		}

		public int Maximum
		{
			get { return maximum; }
			set { maximum = value; }
		}

		public string StatusMessage
		{
			get { return statusMessage; }
			set { statusMessage = value; }
		}

		public bool Reset
		{
			get { return reset; }
			set { reset = value; }
		}

		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}

	}
}
