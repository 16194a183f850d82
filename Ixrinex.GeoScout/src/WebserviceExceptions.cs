using System;

namespace Ixrinex.GeoScout
{
	/// <summary>
	/// Exception that is thrown if the mapping service cannot
	/// determine the coordinates of the requested region.
	/// </summary>
	public class InvalidRegionException : WarningException
	{
		/// <summary>
		/// Initializes the exception
		/// </summary>
		public InvalidRegionException()
			: base()
		{
		}

		/// <summary>
		/// Initializes the exception
		/// </summary>
		/// <param name="Message">The message of the exception</param>
		public InvalidRegionException(string Message)
			: base(Message)
		{
		}

		/// <summary>
		/// Initializes the exception
		/// </summary>
		/// <param name="Message">The message of the exception</param>
		/// <param name="Inner">An inner exception that contains important information.</param>
		public InvalidRegionException(string Message, Exception Inner)
			: base(Message, Inner)
		{
		}
	}

	/// <summary>
	/// Exception that is thrown if the requested map is too large.
	/// </summary>
	public class MapTooLargeException : WarningException
	{	/// <summary>
		/// Initializes the exception
		/// </summary>
		public MapTooLargeException()
			: base()
		{
		}

		/// <summary>
		/// Initializes the exception
		/// </summary>
		/// <param name="Message">The message of the exception</param>
		public MapTooLargeException(string Message)
			: base(Message)
		{
		}

		/// <summary>
		/// Initializes the exception
		/// </summary>
		/// <param name="Message">The message of the exception</param>
		/// <param name="Inner">An inner exception that contains important information.</param>
		public MapTooLargeException(string Message, Exception Inner)
			: base(Message, Inner)
		{
		}
	}
}
