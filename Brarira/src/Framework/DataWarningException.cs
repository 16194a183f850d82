/*
 * Defines an ApplicationException subtype that only forwards its message and inner exception to
 * the base constructors.
 */
using System;

namespace Brarira.Framework
{
	public  class DataWarningException : ApplicationException
	{
		public DataWarningException() : base()
		{
		}

		public DataWarningException(string Message) : base(Message)
		{
		}

		public DataWarningException(string Message, Exception Inner) : base(Message, Inner)
		{
		}
	}
}
