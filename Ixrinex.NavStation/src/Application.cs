using Ixrinex.NavStation;
using Brarira.Framework;

namespace Ixrinex.NavStation
{
	/// <summary>
	/// Class to represent a shared resource for use by all
	/// classes in the application.
	/// </summary>
	/// <remarks>
	/// This class derives from Application to add custom settings
	/// for the Navstation application.
	/// </remarks>
	public class Application : Brarira.Framework.Application
	{
		#region Constructor
		
		/// <summary>
		/// Constructor for the shared Application class.
		/// </summary>
		public Application() : base()
		{}
		
		#endregion
	}
}
