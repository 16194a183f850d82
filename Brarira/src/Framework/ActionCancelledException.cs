/*
 * An application exception that signals a cancelled action, with a message and an optional inner
 * exception.
 */
using System;
using Brarira.Framework;
namespace Brarira.Framework
{
	public class ActionCancelledException : ApplicationException
	{
		/// <summary>
		/// With no arguments, the message is looked up in StringTable.
		/// </summary>
		public ActionCancelledException() : base(StringTable.Get(108966699))
		{
		}

		public ActionCancelledException(string Message) : base(Message)
		{
		}

		public ActionCancelledException(string Message, Exception Inner) : base(Message, Inner)
		{
		}
	}
}
