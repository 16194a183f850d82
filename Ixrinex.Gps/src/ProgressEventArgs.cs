/*
 * Carries a value, maximum and status message, passing the message and maximum to the base
 * constructor and exposing its own copies through read-only properties.
 */
using System;

namespace Ixrinex.Gps
{
	public class ProgressEventArgs : Brarira.Framework.ProgressEventArgs
	{
		private int _value;
		private int _maximum;
		private string _statusMessage;

		/// <summary>
		/// The two-argument overload maps processed to value and total to maximum, e.g. (10, 3)
		/// yields Value 3, Maximum 10, empty message.
		/// </summary>
		public ProgressEventArgs(int value, int maximum, string statusMessage)
			: base(statusMessage, maximum, false)
		{
			_maximum=maximum;
			_value=value;
			_statusMessage=statusMessage;
		}

		/// <summary>
		/// Progress of a transfer: processed of total records.
		/// </summary>
		public ProgressEventArgs(int total, int processed) : this(processed, total, string.Empty)
		{
		}

		public int Value
		{
			get { return _value; }
		}

		public int Maximum
		{
			get { return _maximum; }
		}

		public string StatusMessage
		{
			get { return _statusMessage; }
		}
	}
}
