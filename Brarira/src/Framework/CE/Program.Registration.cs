using Microsoft.Win32;
using System;
using System.Net;
using System.Text;

namespace Brarira.Framework.CE
{
	public partial class Program : Brarira.Framework.Program
	{
		/// <summary>
		/// Gets the current registration year
		/// </summary>
		public static int RegistrationYear
		{
			get
			{
				if (RequiresYear) return int.Parse(GetSetting("Year", DateTime.Today.Year.ToString()));
				return 1;
			}
		}

		/// <summary>
		/// Gets the number of remaining trial days
		/// </summary>
		public static int DaysLeft => 30 - (TodayCount() - StartCount());

		/// <summary>
		/// Gets the registered device owner name
		/// </summary>
		public static string DeviceOwnerName
		{
			get
			{
				string result = string.Empty;
				try
				{
					RegistryKey key = Registry.CurrentUser.OpenSubKey(@"ControlPanel\Owner");
					if (key != null)
					{
						var rawData = (byte[])key.GetValue("Owner");
						result = Encoding.Unicode.GetString(rawData, 0, rawData.Length);
						result = result.Substring(0, result.IndexOf("\0"));
						key.Close();
					}
				}
				catch { }
				return result.Trim();
			}
		}

		/// <summary>
		/// Gets the device name
		/// </summary>
		public static string DeviceName
		{
			get
			{
				string result = string.Empty;
				RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Ident");
				if (key != null)
				{
					result = key.GetValue("Name", string.Empty).ToString();
					key.Close();
				}
				return result;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this system has been registered
		/// </summary>
		public static bool IsRegistered { get; private set; }

		/// <summary>
		/// Gets a value indicating whether this system is connected to the internet
		/// </summary>
		public static bool IsNetworkConnected
		{
			get
			{
				try
				{
					var hostName = Dns.GetHostName();
					IPHostEntry ip = Dns.GetHostByName(hostName);
					string ipAddress = ip.AddressList[0].ToString();
					return ipAddress != IPAddress.Parse("169.254.2.1").ToString();
				}
				catch
				{
					return false;
				}
			}
		}

		internal static void SetRegistered(bool isRegistered)
		{
			IsRegistered = isRegistered;
		}

		/// <summary>
		/// Gets the result of self-registration with the vendor's registration server; Forms.Main
		/// treats -1 as an expired trial. There is no such server, so no self-registration takes
		/// place: the result is always 0.
		/// </summary>
		public static int SelfRegistration => 0;

		/// <summary>
		/// Gets the address where a licence is obtained, the product website
		/// </summary>
		public static string RegistrationUrl => Website;

		/// <summary>
		/// Forces the trial limit
		/// </summary>
		public static void DenyAccess()
		{
			RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Brarira\Framework", true);
			if (key == null) key = Registry.LocalMachine.CreateSubKey(@"Software\Brarira\Framework");
			key.SetValue("Program-" + ProductId + "-" + Version.Major + "-" + Version.Minor, "0");
		}

		/// <summary>
		/// Grants full access to program functions
		/// </summary>
		public static void GrantAccess(DateTime registrationDate)
		{
			RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Brarira\Framework", true);
			if (key == null) key = Registry.LocalMachine.CreateSubKey(@"Software\Brarira\Framework");
			key.SetValue("Program-" + ProductId + "-" + Version.Major + "-" + Version.Minor, (registrationDate - new DateTime(2000, 01, 01)).TotalDays.ToString("0"));
		}

		/// <summary>
		/// Gets a value indicating whether this product is currently in the trial period
		/// </summary>
		public static bool IsEvaluation => Program.DaysLeft > 0;

		/// <summary>
		/// Gets a value indicating whether this NavStation product is currently registered
		/// </summary>
		public static bool IsNavStationRegistered(NavStationProduct product)
		{
			switch (product)
			{
				case NavStationProduct.Tides:
					return _registeredNavStation[0];
				case NavStationProduct.Gps:
					return _registeredNavStation[1];
				case NavStationProduct.Planner:
					return _registeredNavStation[2];
				case NavStationProduct.Logbook:
					return _registeredNavStation[3];
				case NavStationProduct.Combo:
					for (int index = 0; index < _registeredNavStation.Length; index++)
					{
						if (_registeredNavStation[index] == false) return false;
					}
					return true;
				default:
					return false;
			}
		}

		internal static int StartCount()
		{
			RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\Brarira\Framework", true);
			if (key == null) key = Registry.LocalMachine.CreateSubKey(@"Software\Brarira\Framework");
			string startDate = key.GetValue("Program-" + ProductId + "-" + Version.Major + "-" + Version.Minor, string.Empty).ToString();
			if (string.IsNullOrEmpty(startDate))
			{
				startDate = TodayCount().ToString("0");
				key.SetValue("Program-" + ProductId + "-" + Version.Major + "-" + Version.Minor, startDate);
			}
			else if (int.Parse(startDate) > TodayCount() + 1)
			{
				startDate = (TodayCount() - 30).ToString("0");
				key.SetValue("Program-" + ProductId + "-" + Version.Major + "-" + Version.Minor, startDate);
			}
			return int.Parse(startDate);
		}

		internal static int TodayCount() => (int)DateTime.Today.Subtract(new DateTime(2000, 01, 01)).TotalDays;

		internal static bool VerifyKey(string key, int year)
		{
			bool result = false;
			if (ProductId == 15) result = VerifyComboKey(key, year);
			else result = key == GetVerificationKey(ProductId, (RequiresYear ? year : 1));
			if (result)
			{
				if (RequiresYear) SetSetting("Year", year);
				if (ProductId == 15)
				{
					//Get the current combo key
					int x = 0;
					if (_registeredNavStation[0]) x++;
					if (_registeredNavStation[1]) x += 2;
					if (_registeredNavStation[2]) x += 4;
					if (_registeredNavStation[3]) x += 8;
					key = GetVerificationKey(x, year);
				}
				SetSetting("RegistrationKey", key);
				SaveSettings();
				IsRegistered = true;
			}
			return result;
		}

		// Autoscales individual values
		public static int AutoScaleSize(float autoScaleDimension, int originalSize)
		{
			int result = originalSize;
			if (autoScaleDimension != 96f) result = (int)(originalSize * (autoScaleDimension / 96f));
			return result;
		}

		// Autoscales sizes
		public static System.Drawing.Size AutoScaleSize(System.Drawing.SizeF autoScaleDimensions, System.Drawing.Size originalSize)
		{
			System.Drawing.Size result = originalSize;
			if (autoScaleDimensions.Width != 96f)
			{
				int width = (int)(originalSize.Width * (autoScaleDimensions.Width / 96f));
				int height = (int)(originalSize.Height * (autoScaleDimensions.Height / 96f));
				result = new System.Drawing.Size(width, height);
			}
			return result;
		}
	}
}
