using System;

namespace Brarira.Framework.CE
{
	public partial class Program : Brarira.Framework.Program
	{
		private static string _title;
		/// <summary>
		/// One flag per NavStation bit, filled by VerifyComboKey. The shown code only ever sets
		/// them to true.
		/// </summary>
		private static bool[] _registeredNavStation = new bool[4];

		/// <summary>
		/// Gets or sets the product ID
		/// </summary>
		public static int ProductId { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this application requires registration
		/// </summary>
		public static bool RequiresRegistration { get; set; } = true;

		/// <summary>
		/// Gets or sets a value indicating whether this application requires registration year display
		/// </summary>
		public static bool RequiresYear { get; set; } = true;

		/// <summary>
		/// Gets or sets the name of the company
		/// </summary>
		public static string Company { get; set; }

		/// <summary>
		/// Gets or sets the disclaimer message
		/// </summary>
		public static string DisclaimerText { get; set; }

		/// <summary>
		/// Gets or sets the product name
		/// </summary>
		public static string Title
		{
			get { return _title; }
			set { _title = value; }
		}

		/// <summary>
		/// Gets the product website
		/// </summary>
		public static string Website
		{
			get
			{
				// Product IDs up to 15, and also 42, use the first site.
				if (ProductId <= 15 || ProductId == 42) return "//www.navigation-suite.example";
				return "//www.mobile-software.example";
			}
		}

		/// <summary>
		/// Gets the current version of Product
		/// </summary>
		public static Version Version => Assembly.GetName().Version;
	}
}
