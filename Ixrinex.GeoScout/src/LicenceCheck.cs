// Stand-ins for the cipher and key of the vendor's online licence check (Program.VerifyRegistration)
// and of the verification code that Configuration stores. The vendor's licence server can't be had:
// these hold no key material and decrypt nothing, so the check stays unpassed.
using System;

namespace Brarira.Framework
{
	public static class Cryptography
	{
		public static string Encrypt(string text, string key)
		{
			throw new NotSupportedException("The licence cipher is not available.");
		}

		public static string Decrypt(string text, string key)
		{
			throw new NotSupportedException("The licence cipher is not available.");
		}
	}
}

namespace Ixrinex
{
	// In the outer namespace of Ixrinex.GeoScout, so it is found from Configuration.cs without
	// hiding System.Windows.Forms.Keys in the files that import Ixrinex.GeoScout.
	internal static class Keys
	{
		public static string GetConfigurationKey()
		{
			throw new NotSupportedException("The configuration key is not available.");
		}
	}
}
