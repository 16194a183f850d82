using System;

namespace Brarira.Framework.Forms
{
	/// <summary>
	/// Immutable snapshot of progress; the constructor does no range checking, so Value may exceed
	/// Maximum or be negative.
	/// </summary>
	public class ProgressEventArgs:EventArgs
	{
		private int _value;
		private int _maximum;
		private string _statusMessage;

		public ProgressEventArgs(int value, int maximum, string statusMessage)
		{
			_maximum=maximum;
			_value=value;
			_statusMessage=statusMessage;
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
