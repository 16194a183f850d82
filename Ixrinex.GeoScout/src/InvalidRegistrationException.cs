using System;

namespace Ixrinex.GeoScout
{
	/// <summary>
	/// Derives from ApplicationException, so a handler catching ApplicationException or Exception
	/// also catches this; each constructor passes its message and inner cause straight to the base
	/// class.
	/// </summary>
	public class InvalidRegistrationException : System.ApplicationException
	{    
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the InvalidRegistrationException class.
		/// </summary>
		public InvalidRegistrationException() { }

		/// <summary>
		/// Initializes a new instance of the InvalidRegistrationException class with a
		/// specified error message.
		/// </summary>
		/// <param name="message"></param>
		public InvalidRegistrationException(string Message) : base(Message) { }

		/// <summary>
		/// Initializes a new instance of the InvalidRegistrationException class with a specified
		/// error message and a reference to the inner exception that is the cause of 
		/// this exception.
		/// </summary>
		/// <param name="message">The description of the exception</param>
		/// <param name="inner">The inner exception reference.</param>
		public InvalidRegistrationException(string Message, Exception Inner) : base(Message, Inner) { }

		#endregion
	}
}
