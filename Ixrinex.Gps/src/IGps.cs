/*
 * Runs a receiver's lifecycle over a SerialPort created on first use. Start opens the port unless
 * emulating, sets Status to BadFix and raises Started; Stop sets Status to Off, closes the port if
 * open and raises Stopped. CommPort and BaudRate write straight through to the port, so they only
 * take effect if set before Start.
 */
namespace Ixrinex.Gps
{
	using Brarira.FrameworkCE;
	using System;

	public class IGps
	{
		private SerialPort _serialPort;
		public ReceiverStatus Status;
		public int CommPort { get { return this.SerialPort.CommPort; } set { this.SerialPort.CommPort = value; } }
		public int BaudRate { get { return this.SerialPort.BaudRate; } set { this.SerialPort.BaudRate = value; } }
		public int FixInterval = 5;

		#region Constructor
		public IGps()
		{
		}
		#endregion

		#region Fire Event Started
		public event EventHandler Started;
		#endregion

		#region Fire Event Stopped
		public event EventHandler Stopped;
		#endregion

        #region SerialPort
        /// <summary>
        /// Created on first read, so even getting CommPort or BaudRate allocates a port; Dispose
        /// reads the field instead and never creates one.
        /// </summary>
        internal SerialPort SerialPort
        {
            get
            {
                if (_serialPort == null)
                {
                    _serialPort = new SerialPort();
                }
                return _serialPort;
            }
        }
        #endregion

		#region Dispose
		public void Dispose()
		{
            if (_serialPort != null)
    			_serialPort.Dispose();
		}
		#endregion

		#region Start
		public void Start(bool isEmulation)
		{
			if (!isEmulation)
				this.SerialPort.Open();

			Status = ReceiverStatus.BadFix;
			if (Started != null)
				Started(this, new EventArgs());
		}
		#endregion

		#region Stop
		public void Stop()
		{
			// Read before Status is overwritten, so a repeated Stop raises Stopped only once while
			// still closing the port.
			bool wasStopped = (Status == ReceiverStatus.Off);
			Status = ReceiverStatus.Off;

			if (this.SerialPort.IsOpen)
				this.SerialPort.Close();

			if (Stopped != null && !wasStopped)
				Stopped(this, new EventArgs());
		}
		#endregion
	}
}

// The namespace named by the using directive above; nothing in it is used.
namespace Brarira.FrameworkCE { }
