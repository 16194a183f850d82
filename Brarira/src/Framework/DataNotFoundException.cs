/*
 * Exception type derived from ApplicationException; each constructor passes its arguments
 * unchanged to the matching base constructor.
 */
using System;

namespace Brarira.Framework
{
	public class DataNotFoundException : System.ApplicationException
	{
		public DataNotFoundException()
		{
		}
		
		public DataNotFoundException(string Message) : base(Message)
		{
		}
		
		/// <summary>
		/// Keeps the causing exception as InnerException so the earlier failure stays reachable.
		/// </summary>
		public DataNotFoundException(string Message, System.Exception Inner) : base(Message, Inner)
		{
		}
	}
}
