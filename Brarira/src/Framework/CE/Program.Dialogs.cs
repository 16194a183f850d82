/*
 * Adds Bluetooth, dialog and licence-key helpers to the CE Program class. BluetoothMode reads and
 * sets the radio mode through BthUtil.dll and turns any nonzero return into an
 * ApplicationException. ShowAbout and ShowRegister build their text or the Register form from the
 * licence state (ProductId, IsRegistered, DaysLeft, RegistrationYear, DeviceOwnerName).
 * GetVerificationKey derives a numeric key from the owner name, and VerifyComboKey records which
 * products a key unlocks in the shared _registeredNavStation flags that IsNavStationRegistered
 * reads.
 */
using System;
using System.Runtime.InteropServices;

namespace Brarira.Framework.CE
{
    public partial class Program : Brarira.Framework.Program
	{
		[DllImport("BthUtil.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern int BthSetMode(UInt32 dwMode);

		[DllImport("BthUtil.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern int BthGetMode(ref UInt32 pdwMode);

		public static BluetoothRadioMode BluetoothMode
		{
			get
			{
				uint mode = 0;
				// BthGetMode fills mode through the ref argument and returns 0 on success; any
				// other return is put into the exception message as the error code.
				int result = BthGetMode(ref mode);
				if (result != 0) throw new ApplicationException("Error reading Bluetooth mode: " + result.ToString());
				return (BluetoothRadioMode)mode;
			}
			set
			{
				uint mode = (uint)value;
				int result = BthSetMode(mode);
				if (result != 0) throw new ApplicationException("Error setting Bluetooth mode: " + result.ToString());
			}
		}

		/// <summary>
		/// Displays the default application about message
		/// </summary>
		public static void ShowAbout(object sender, EventArgs e)
		{
			// Get the credits
			string credits = "v" + Version + "\r\n";
			credits += "Platform v" + System.Environment.OSVersion + "\r\n";
			// Product 15 is the bundle: it lists each of the four NavStation flags instead of one
			// registered state, and adds the remaining days only while DaysLeft is above 0.
			if (ProductId == 15)
			{
				credits += "Features:\r\n";
				credits += "Tides NavStation: " + (IsNavStationRegistered(NavStationProduct.Tides) ? "Registered" : "Not Registered") + "\r\n";
				credits += "GPS NavStation: " + (IsNavStationRegistered(NavStationProduct.Gps) ? "Registered" : "Not Registered") + "\r\n";
				credits += "Planner NavStation: " + (IsNavStationRegistered(NavStationProduct.Planner) ? "Registered" : "Not Registered") + "\r\n";
				credits += "Logbook NavStation: " + (IsNavStationRegistered(NavStationProduct.Logbook) ? "Registered" : "Not Registered") + "\r\n";
				// When RequiresYear is false, RegistrationYear returns 1, so this line then reads
				// 2.
				if (IsNavStationRegistered(NavStationProduct.Tides)) credits += "\r\nTides NavStation year: " + (RegistrationYear + 1).ToString();
				if (IsEvaluation) credits += "\r\n" + DaysLeft + " Days Remaining Evaluation";
			}
			else if (IsRegistered)
			{
				credits += "Registered for:\r\n";
				if (RequiresYear) credits += "License: " + RegistrationYear + " Year License\r\n";
				credits += "Licensee: " + DeviceOwnerName + "\r\n";
				credits += "For Support: " + Website + "\r\n";
			}
			else credits += "Evaluation License: " + DaysLeft + " Days Remaining\r\nFor registration go to " + Website + "\r\n";
			System.Windows.Forms.MessageBox.Show(credits, "About " + Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
		}

		/// <summary>
		/// Displays the default application help message
		/// </summary>
		public static void ShowHelp(object sender, EventArgs e)
		{
			System.Windows.Forms.MessageBox.Show("Online Tutorial Videos, FAQs and technical support forums can be found at our website", Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk, System.Windows.Forms.MessageBoxDefaultButton.Button1);
		}

		/// <summary>
		/// Shows the registration dialog
		/// </summary>
		public static void ShowRegister()
		{
			string deviceOwner = DeviceOwnerName;
			// GetVerificationKey works on this same name; a name under 3 characters after trimming
			// gets an error box and the form is never opened.
			if (deviceOwner.Trim().Length < 3)
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				System.Windows.Forms.MessageBox.Show("Registration is only possible if your Windows Mobile device has the device owner name registered. For information on checking the device owner name and email address, refer to the Windows Mobile help file secion entitled Setting Owner Information", Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button1);
			}
			else
			{
				using (Brarira.Framework.Forms.Register registerForm = new Brarira.Framework.Forms.Register(RequiresYear))
				{
					registerForm.OwnerName = deviceOwner;
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
					System.Windows.Forms.DialogResult result = registerForm.ShowDialog();
					// Only a Yes result marks the program registered; any other result leaves
					// IsRegistered as it was.
					if (result == System.Windows.Forms.DialogResult.Yes) IsRegistered = true;
				}
			}
		}

		/// <summary>
		/// year is cut to its last two digits, e.g. 2024 becomes 24. A name over 10 characters
		/// keeps its first 5 and last 5, so a 12-character name loses its 6th and 7th characters.
		/// </summary>
		internal static string GetVerificationKey(int calc, int year)
		{
			int counter = 0;
			//Get the owner of the device
			string key = DeviceOwnerName;
			//Trim the device owner if its longer than 10 characters
			if (key.Length > 10) key = key.Remove(5, key.Length - 10);
			while (year > 100) year -= 100;
			char[] stamps = key.ToCharArray();
			// Each character is folded into counter: the previous counter times the index, plus
			// calc times the character code, times the major version, times the year, with Fixer
			// after each step.
			for (int index = 0; index < stamps.Length; index++)
			{
				int subfactor = Fixer(counter * index);
				int factor = Fixer(calc * stamps[index]);
				subfactor = Fixer(subfactor + factor);
				factor = Fixer(Version.Major);
				subfactor = Fixer(subfactor * factor);
				factor = Fixer(year);
				counter = Fixer(subfactor * factor);
			}
			return counter.ToString("0");
		}

		/// <summary>
		/// Subtracts 65536 until the value is at most 65536, e.g. 70000 becomes 4464, while 65536
		/// itself and any negative value pass through unchanged.
		/// </summary>
		private static int Fixer(int value)
		{
			while (value > 65536)
			{
				value -= 65536;
			}
			return value;
		}

		/// <summary>
		/// calc is a bitmask over the four flags (1 sets index 0, 2 index 1, 4 index 2, 8 index 3),
		/// e.g. 5 sets indexes 0 and 2. The first match wins, and flags are only set, never
		/// cleared. VerifyKey sums the flags back into a calc value to store one key for all of
		/// them.
		/// </summary>
		internal static bool VerifyComboKey(string key, int year)
		{
			bool result = true;
			if (key == GetVerificationKey(1, year)) _registeredNavStation[0] = true;
			else if (key == GetVerificationKey(2, year)) _registeredNavStation[1] = true;
			else if (key == GetVerificationKey(4, year)) _registeredNavStation[2] = true;
			else if (key == GetVerificationKey(8, year)) _registeredNavStation[3] = true;
			else if (key == GetVerificationKey(3, year))
			{
				_registeredNavStation[0] = true;
				_registeredNavStation[1] = true;
			}
			else if (key == GetVerificationKey(5, year))
			{
				_registeredNavStation[0] = true;
				_registeredNavStation[2] = true;
			}
			else if (key == GetVerificationKey(9, year))
			{
				_registeredNavStation[0] = true;
				_registeredNavStation[3] = true;
			}
			else if (key == GetVerificationKey(6, year))
			{
				_registeredNavStation[1] = true;
				_registeredNavStation[2] = true;
			}
			else if (key == GetVerificationKey(10, year))
			{
				_registeredNavStation[1] = true;
				_registeredNavStation[3] = true;
			}
			else if (key == GetVerificationKey(12, year))
			{
				_registeredNavStation[2] = true;
				_registeredNavStation[3] = true;
			}
			else if (key == GetVerificationKey(7, year))
			{
				_registeredNavStation[0] = true;
				_registeredNavStation[1] = true;
				_registeredNavStation[2] = true;
			}
			else if (key == GetVerificationKey(11, year))
			{
				_registeredNavStation[0] = true;
				_registeredNavStation[1] = true;
				_registeredNavStation[3] = true;
			}
			else if (key == GetVerificationKey(13, year))
			{
				_registeredNavStation[0] = true;
				_registeredNavStation[2] = true;
				_registeredNavStation[3] = true;
			}
			else if (key == GetVerificationKey(14, year))
			{
				_registeredNavStation[1] = true;
				_registeredNavStation[2] = true;
				_registeredNavStation[3] = true;
			}
			else if (key == GetVerificationKey(15, year))
			{
				_registeredNavStation[0] = true;
				_registeredNavStation[1] = true;
				_registeredNavStation[2] = true;
				_registeredNavStation[3] = true;
			}
			else result = false;
			return result;
		}
	}
}
