/*
 * Wraps one serial device handle obtained through RS232. Open builds the device name, creates the
 * handle, clears pending errors, purges both buffers, then reads the device state, overwrites baud
 * rate, byte size, stop bits and parity from the public fields and writes it back. Status becomes
 * Open only after every step succeeds; any failure closes the handle again and throws. Read and
 * Write use the handle, a failed Read closes the port, and Close resets the handle and raises
 * Closed. Changing the fields after Open has no effect until the port is reopened.
 */
namespace Ixrinex.Gps
{
	using System;
	using System.Threading;

	public class SerialPort
	{
		public enum PortStatus
		{
			Closed,
			Open
		}

		/// <summary>
		/// The invalid-handle sentinel marks "no open handle"; Write and Close test against it, so
		/// a port never opened behaves as closed.
		/// </summary>
		IntPtr _hSerialPort = new IntPtr(RS232.INVALID_HANDLE_VALUE);
		public int CommPort = 1;
		public int BaudRate = 4800;
		public byte ByteSize = 8;
		public byte StopBits = 0;
		public byte Parity = 0;
		public PortStatus Status;

		#region Event Closed
		public event EventHandler Closed;
		#endregion

		#region SerialPort
		public SerialPort()
		{
		}
		#endregion

		#region Dispose
		public void Dispose()
		{
			Close();
		}
		#endregion

		#region IsOpen
		public bool IsOpen
		{
			get { return this.Status == SerialPort.PortStatus.Open; }
		}
		#endregion

		#region Open
		public void Open()
		{
			string port = "COM" + CommPort.ToString() + ":";
			// Names above COM9 need the \\.\ device prefix: CommPort 3 gives "COM3:", CommPort 12
			// gives "\\.\COM12:".
			if (CommPort > 9)
				port = @"\\.\" + port;

			_hSerialPort = new IntPtr(RS232.INVALID_HANDLE_VALUE);
			_hSerialPort = RS232.CreateFile(port, RS232.GENERIC_READ | RS232.GENERIC_WRITE,
				0, IntPtr.Zero, RS232.OPEN_EXISTING, IntPtr.Zero, IntPtr.Zero);
			// This check sits outside the try below, so a failed create throws without any handle
			// to close.
			if (_hSerialPort == new IntPtr(RS232.INVALID_HANDLE_VALUE))
			{
				throw new ApplicationException("Failed to open port " + CommPort.ToString() + ": " + GetCommError());
			}

			try
			{
				// Any failure from here is rethrown with the port number; the handle is closed
				// and Status is not set to Open.
				int success = 0;

				// Clear comm errors
				{
					int i = 1;
					while (i > 0)
					{
						int commErrors = 0;
						success = RS232.ClearCommError(_hSerialPort, ref commErrors, 0);
						if (success != 0)
							break;
						if (i > 0)
						{
							i--;
							Thread.Sleep(500);
						}
						else
						{
							throw new ApplicationException("Failed to clear comm errors: " + GetCommError());
						}
					}
				}

				// Purge buffer
				success = RS232.PurgeComm(_hSerialPort, (int)(RS232.PurgeBuffers.TxClear | RS232.PurgeBuffers.RXClear));
				if (success == 0)
				{
					throw new ApplicationException("Failed to purge comm buffers: " + GetCommError());
				}

				// Modify communication properties
				RS232.DCB dcb = new RS232.DCB();

				// The current state is fetched first so every device setting except the four
				// copied below keeps its existing value.
				success = RS232.GetCommState(_hSerialPort, ref dcb);
				if (success == 0)
				{
					throw new ApplicationException("Failed to get comm state: " + GetCommError());
				}

				dcb.BaudRate = BaudRate;
				dcb.ByteSize = ByteSize;
				dcb.StopBits = StopBits;
				dcb.Parity = Parity;

				success = RS232.SetCommState(_hSerialPort, ref dcb);
				if (success == 0)
				{
					throw new ApplicationException("Failed to set comm state: " + GetCommError());
				}
			}
			catch (Exception x)
			{
				// Leaves the object as if never opened, with the sentinel handle and Status
				// untouched, but does not raise Closed; the message nests the inner one, e.g.
				// "Failed to open port: 3: Failed to get comm state: ...".
				RS232.CloseHandle(_hSerialPort);
				_hSerialPort = new IntPtr(RS232.INVALID_HANDLE_VALUE);
				throw new ApplicationException("Failed to open port: " + CommPort.ToString() + ": " + x.Message);
			}

			this.Status = SerialPort.PortStatus.Open;
		}
		#endregion

		#region Read
		public byte[] Read()
		{
			byte[] buffer = new byte[1024];

			int dwBytesRead = 0;
			bool success = RS232.ReadFile(_hSerialPort, buffer, (uint)buffer.Length, ref dwBytesRead, IntPtr.Zero);
			if (!success)
			{
				// If the handle is still the sentinel the port was never opened and null is
				// returned as is; otherwise the port is closed, raising Closed, so the caller sees
				// null and IsOpen false.
				Thread.Sleep(1000); // wait for the line to come back up

				if (_hSerialPort == new IntPtr(RS232.INVALID_HANDLE_VALUE))
					return null;

				Close();
				return null;
			}

			if (dwBytesRead > buffer.Length)
				dwBytesRead = buffer.Length;

			if (dwBytesRead > 0)
			{
				byte[] result = new byte[dwBytesRead];
				Array.Copy(buffer, 0, result, 0, dwBytesRead);
				return result;
			}

			return null; // No bits
		}
		#endregion

		#region Write
		public void Write(byte[] data)
		{
			// Writing to a closed port is a silent no-op; an open port throws on failure or on a
			// partial write.
			if (_hSerialPort == new IntPtr(RS232.INVALID_HANDLE_VALUE))
				return;

			int nBytesWritten = 0;
			uint nBytesToWrite = (uint)data.Length;

			bool success = RS232.WriteFile(_hSerialPort, data, nBytesToWrite, ref nBytesWritten, System.IntPtr.Zero);
			if (!success)
			{
				throw new ApplicationException("Cannot write to comm port");
			}

			if (nBytesWritten != data.Length)
			{
				throw new ApplicationException("Data not written to comm port.");
			}
		}
		#endregion

		#region Close
		public void Close()
		{
			// Any exception from closing the handle is swallowed; the reset, Status change and
			// Closed event happen on every call, even when already closed.
			if (_hSerialPort != new IntPtr(RS232.INVALID_HANDLE_VALUE))
			{
				try
				{
					RS232.CloseHandle(_hSerialPort);
				}
				catch
				{
				}
			}
			_hSerialPort = new IntPtr(RS232.INVALID_HANDLE_VALUE);
			this.Status = SerialPort.PortStatus.Closed;

			if (Closed != null)
				Closed(this, new EventArgs());
		}
		#endregion

		#region GetCommError
		private string GetCommError()
		{
			return GetCommError(RS232.GetLastError());
		}
		#endregion

		#region GetCommError
		private string GetCommError(int commError)
		{
			// Unlisted codes, and 3 and 4, yield only the decimal code; listed texts start with a
			// newline so they follow the caller's prefix on their own line.
			string msg = commError.ToString();	// Default message
			switch (commError)
			{
				case 2:
					msg = "\nThe system cannot find the file specified.";
					break;
				case 3:
					break;
				case 4:
					break;
				case 5:
					msg = "\nAccess is denied.";
					break;
				case 6:
					msg = "\nThe handle is invalid.";
					break;
				case 55:
					msg = "\nThe specified network resource or device is no longer available.";
					break;
			}
			return msg;
		}
		#endregion
	}
}
