using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace Brarira.Framework.CE
{
	public partial class Program : Brarira.Framework.Program
	{
		/// <summary>
		/// Gets a resource image with the specified name
		/// </summary>
		public static Bitmap GetResourceImage(string resourceName)
		{
			try
			{
				// Any failure, including a missing resource, yields null.
				return new Bitmap(GetResourceStream(resourceName));
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Gets a resource stream with the specified name
		/// </summary>
		public static Stream GetResourceStream(string resourceName)
		{
			Stream result;
			try
			{
				// Spaces are removed from the title, so "Tide Table" becomes part "TideTable" of
				// the resource name.
				resourceName = Company + ".Resources." + Title.Replace(" ", string.Empty) + ".CE." + resourceName;
				result = Assembly.GetManifestResourceStream(resourceName);
			}
			catch
			{
				result = null;
			}
			return result;
		}
	}
}
