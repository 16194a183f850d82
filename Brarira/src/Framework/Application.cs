/*
 * Runs the application's startup sequence and holds its shared static state. StartUp records the
 * calling assembly and shows the main form. It then checks a stored registration code against one
 * recomputed from the device owner name, product id, major version and year, and if that fails it
 * counts a 30-day evaluation kept in the registry. Next it shows the disclaimer and register
 * dialogs, finds or creates the SQL CE database, opens it and runs the main form's message loop.
 * Settings load lazily on the first Get or Set call, and Dispose saves them when the loop ends.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;
using Brarira.Data;
using Brarira.Framework;
using Brarira.Framework.Forms;

using Microsoft.Win32;

namespace Brarira.Framework
{
	/// <summary>
	/// Application declares the details of the application main form for presentation.
	/// </summary>
	public class Application
	{
		/// <summary>Evaluation days registry key.</summary>
		private const string REG_EVALUATION_KEY = @"\SOFTWARE\Apps\Shared\Settings";
		/// <summary>Device Owner Name registry key.</summary>
		private const string REG_OWNER_KEY = @"\ControlPanel\Owner";
		/// <summary>Device Owner Name registry value name.</summary>
		private const string REG_OWNER = "Owner";
		/// <summary>Registration code registry value name.</summary>
		private const string REG_REGISTRATION_CODE = "RegistrationKey";
		/// <summary>Registration Year registry value name.</summary>
		private const string REG_REGISTRATION_YEAR = "RegistrationYear";
		/// <summary>Datbase file name registry value name.</summary>
		private const string REG_DATABASE_FILE = "DatabaseFile";

		/// <summary>
		/// Product id 15 selects the bundle path in StartUp, Register and ShowAbout, and any id up
		/// to 15 also picks the first website.
		/// </summary>
		private static int _productId;
		private static string _company;
		private static string _title;
		private static string _databasePassword;
		private static string _disclaimer;

		private static Assembly _assembly;
		private static Settings _settings;
		private static Sql _dataAccess;

		/// <summary>
		/// When false, the registration year stays at 1, and Register hashes the code with year 1
		/// whatever year the dialog supplies.
		/// </summary>
		private static bool _requiresYear = true;
		private static bool _isRegistered = false;
		private static int _registrationYear = 1;
		/// <summary>
		/// Days of evaluation left; set only by StartUp's evaluation branch and left at 0 when the
		/// stored code was valid at startup.
		/// </summary>
		private static int _daysLeft = 0;

		/// <summary>
		/// Index 0 is tides, 1 gps, 2 planner, 3 logbook; IsValidNavStationRegistration only ever
		/// sets these flags to true, so a second valid code adds to earlier ones.
		/// </summary>
		private static bool[] _isNavStationRegistered = new bool[4];

		/// <summary>Data access object.</summary>
		public static Sql DataAccess
		{
			get { return _dataAccess; }
		}


		/// <summary>Set the database password.</summary>
		public static string DatabasePassword
		{
			set	{ _databasePassword = value; }
		}


		/// <summary>Get/set product id (15 is NavStation bundle).</summary>
		public static int ProductId
		{
			get { return _productId; }
			// Mirrored into CE.Program so framework forms see the same value; set ProductId, Title
			// and Company before StartUp.
			set { _productId = value; Brarira.Framework.CE.Program.ProductId = value; }
		}


		/// <summary>Set whether validity requires year.</summary>
		public static bool RequiresYear
		{
			set { _requiresYear = value; }
		}


		/// <summary>Get/set title of the program.</summary>
		public static string Title
		{
			get { return _title; }
			// The framework's forms (Main, Disclaimer, Register) read the product from CE.Program.
			set { _title = value; Brarira.Framework.CE.Program.Title = value; }
		}


		/// <summary>Get/set who the program was written by.</summary>
		public static string Company
		{
			get { return _company; }
			set	{ _company = value; Brarira.Framework.CE.Program.Company = value; }
		}


		/// <summary>Vendor's website.</summary>
		public static string Website
		{
			get	
			{
				if (_productId <= 15)
					return "www.product-site.example";
				else
					return "www.vendor-site.example";
			}
		}


		/// <summary>Get the application version.</summary>
		public static Version Version
		{
			// Valid only after StartUp has set _assembly; before that this throws.
			get	{ return _assembly.GetName().Version; }
		}

		/// <summary>Get the registration year.</summary>
		public static int Year
		{
			get	{ return _registrationYear; }
		}


		/// <summary>
		/// Get/set disclaimer that if necessary will be displayed when the application starts.
		/// </summary>
		public static string Disclaimer
		{
			get { return _disclaimer; }
			set { _disclaimer = value; }
		}


		/// <summary>Get the application path.</summary>
		public static string Location
		{
			// Directory of the calling assembly, used as the base for the default database file
			// and createdb.sql.
			get	{ return Path.GetDirectoryName(_assembly.Location); }
		}


		/// <summary>Whether the product is registered.</summary>
		public static bool IsRegistered
		{
			get	{ return _isRegistered; }
		}


		/// <summary>Get the device Owner Name.</summary>
		public static string DeviceOwnerName 
		{
			get
			{
				string ownerName = string.Empty;
				RegistryKey keyOwnerName = Registry.CurrentUser.OpenSubKey(REG_OWNER_KEY);
				if (keyOwnerName != null)
				{
					// The owner value is read as raw bytes of UTF-16 text, and the decoded string
					// is cut at its first null character, which drops the terminator and anything
					// after it.
					byte[] owner = (byte[])keyOwnerName.GetValue(REG_OWNER);
 					ownerName = System.Text.Encoding.Unicode.GetString(owner, 0, owner.Length);
					ownerName = ownerName.Substring(0, ownerName.IndexOf("\0"));
					keyOwnerName.Close();
				}

				return ownerName;
			}
		}


		/// <summary>Get the device Name.</summary>
		public static string DeviceName 
		{
			get
			{
				string deviceName = string.Empty;
				// Read from HKLM\Ident, value "Name", and cut at the first null character in the
				// same way as the owner name.
				RegistryKey keyDeviceName= Registry.LocalMachine.OpenSubKey(@"Ident");
				if (keyDeviceName != null)
				{
					deviceName = keyDeviceName.GetValue("Name").ToString();
					deviceName = deviceName.Substring(0, deviceName.IndexOf("\0"));
					keyDeviceName.Close();
				}

				return deviceName;
			}
		}
		

		/// <summary>Get the calling assembly.</summary>
		internal static Assembly Assembly
		{
			get	{ return _assembly; }
		}

		/// <summary>Start the application.</summary>
		/// <param name="main">The main window.</param>
		public static void StartUp(Main main)
		{
			Cursor.Current = Cursors.WaitCursor;
			// GetCallingAssembly gives the assembly that called StartUp, so Version, Location and
			// GetResourceImage describe the application rather than this framework.
			_assembly = Assembly.GetCallingAssembly();

			main.Show();
			main.BringToFront();
			main.Refresh();

			// The stored year defaults to the current year; int.Parse throws if the stored text is
			// not a number.
			if (_requiresYear)
				_registrationYear = int.Parse(GetSetting(REG_REGISTRATION_YEAR, DateTime.Today.Year));

			string registrationCode = GetSetting(REG_REGISTRATION_CODE, "");
			if (registrationCode != "")
			{
				// For the bundle, validation also sets the per-product flags as a side effect.
				if (_productId == 15)
					_isRegistered = IsValidNavStationRegistration(registrationCode, _registrationYear);
				else
					_isRegistered = (registrationCode == RegistrationCode(_productId, _registrationYear));

				if (!_isRegistered) 
				{
					MessageBox.Show(
						"The registration code does not match the device Owner Name.\nPlease enter the correct registration code.",
						_title,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error,
						MessageBoxDefaultButton.Button1);
				}
			}

			// Evaluation stores the day offset of first use under a value named from the product
			// id and major and minor version, so each new minor version starts a fresh 30-day
			// count.
			if (!_isRegistered) 
			{
				#region Evaluation
				string daysOutOfUse = "";
				if (Registry.GetRegistryString(Registry.LocalMachine, REG_EVALUATION_KEY, "rf_" + _productId + "_" + Version.Major.ToString() + "_" + Version.Minor.ToString(), ref daysOutOfUse))
				{
					// Days left equals 30 plus the first-use offset minus today's offset. For
					// example, with first use at 5000 and today at 5012, this gives 30 + 5000 -
					// 5012 = 18.
					int offset = int.Parse(daysOutOfUse);
					_daysLeft = 30 + offset - currentOffset();
				}
				else
				{
					_daysLeft = 30;
					// "00000" pads to five digits, so 812 is stored as "00812", and int.Parse
					// reads it back as 812.
					daysOutOfUse = currentOffset().ToString("00000");
					Registry.SetRegistryString(Registry.LocalMachine, REG_EVALUATION_KEY, "rf_" + _productId + "_" + Version.Major.ToString() + "_" + Version.Minor.ToString(), daysOutOfUse);
				}

				Disclaimer disclaimer = new Disclaimer();
				Cursor.Current = Cursors.Default;

				// OK continues and Yes opens the register dialog before continuing; any other
				// result leaves StartUp, so the application never starts.
				switch (disclaimer.ShowRegister(_daysLeft))
				{
					case DialogResult.OK:
						break;
					case DialogResult.Yes:
						ShowRegister();
						break;
					default:
						return;
				}

				disclaimer.Dispose();

				Cursor.Current = Cursors.WaitCursor;

				// Startup stops here only when the user is still unregistered after the chance to
				// register and the evaluation is used up.
				if (!_isRegistered && _daysLeft <= 0)
					return;
				#endregion
			}
			
			// Skipped when no disclaimer is set or when the owner name equals one fixed value. The
			// text is handed over through CE.Program before the form is built.
			if (_disclaimer != null && DeviceOwnerName != "Jane Sample")
			{
				Brarira.Framework.CE.Program.DisclaimerText = _disclaimer;
				Disclaimer startUp = new Disclaimer();
				Cursor.Current = Cursors.Default;

				switch (startUp.ShowDisclaimer())
				{
					case DialogResult.OK:
						break;
					case DialogResult.Yes:
						ShowRegister();
						break;
					default:
						return;
				}

				startUp.Dispose();

				Cursor.Current = Cursors.WaitCursor;
			}

			// These are relative paths for the SQL CE 2.0 runtime file; the user may go on without
			// it, but Cancel is the default button.
			if (!File.Exists(@"Windows\ssce20.dll") &&
				!File.Exists(@"Windows\SQLCE 2.0\ssce20.dll"))
			{
				if (MessageBox.Show(
						"SQL system files cannot be located.\nDo you wish to continue?",
						Title,
						MessageBoxButtons.OKCancel,
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button2) != DialogResult.OK)
					return;
			}

			_dataAccess = new Sql();
			_dataAccess.DBPassword = _databasePassword;
			// A database path stored in settings wins. Otherwise the path is the application
			// directory plus Title without spaces plus ".sdf", so Title "Tide Tables" gives
			// TideTables.sdf.
			string databaseFile = GetSetting(REG_DATABASE_FILE, "");
			if (databaseFile == "")
				databaseFile = Location + "\\" + Title.Replace(" ", "") + ".sdf";

			_dataAccess.DBFileName = databaseFile;

			// When the file is missing and createdb.sql sits beside the application, Yes creates
			// the database, runs the script and closes it so OpenDatabase below reopens it. No
			// falls through with the path unchanged, and Cancel ends startup.
			if (!File.Exists(databaseFile))
			{
				if (File.Exists(Location + "\\createdb.sql"))
				{
					switch (MessageBox.Show(
						"The database file (" + databaseFile + ") cannot be found.\n" +
							"Do you want to create a new database?\n" +
							"(Select 'No' to choose an alternate file.)",
						_title,
						MessageBoxButtons.YesNoCancel,
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button1))
					{
						case DialogResult.Yes:
							if (!_dataAccess.CreateDatabase())
							{
								MessageBox.Show(
									"The database file could not be created.",
									_title,
									MessageBoxButtons.OK,
									MessageBoxIcon.Error,
									MessageBoxDefaultButton.Button1);
								return;
							}

							if (!_dataAccess.ExecuteFile(Location + "\\createdb.sql"))
								return;

							_dataAccess.CloseDatabase();
							break;
						case DialogResult.Cancel:
							return;
					}
				}
				else
					_dataAccess.DBFileName = Location + "\\" + Title.Replace(" ", "") + ".sdf";

			}

			if (!_dataAccess.OpenDatabase()) 
				return;

			// Storing the path that actually opened makes later startups use it first.
			SetSetting(REG_DATABASE_FILE, _dataAccess.DBFileName);

			Cursor.Current = Cursors.Default;

			// Run blocks until the main form closes, and then Dispose releases the database and
			// saves settings. If StartUp or the message loop throws, the exception form decides
			// between exiting on Abort and returning on Retry.
			try
			{
				main.StartUp();
				System.Windows.Forms.Application.Run(main);
				Dispose();
			}
			catch (System.Exception ex)
			{
				// Preset to Abort so that if the exception form itself fails, the switch below
				// still exits.
				DialogResult answer = DialogResult.Abort;
				
				try 
				{
					Brarira.Framework.Forms.Exception exception = new Brarira.Framework.Forms.Exception(ex);
					Cursor.Current = Cursors.Default;
					answer = exception.ShowDialog();
				}
				catch 
				{
					try 
					{
						MessageBox.Show(
							"A fatal error occurred trying to show application error:\n" + ex.Message,
							"Fatal Error",
							MessageBoxButtons.OK,
							MessageBoxIcon.Error,
							MessageBoxDefaultButton.Button1);

					}
					finally 
					{
						System.Windows.Forms.Application.Exit();
					}
				}

				switch (answer)
				{
					case DialogResult.Abort:
						System.Windows.Forms.Application.Exit();
						break;
					case DialogResult.Retry:
						break;
				}
			}
		}

		/// <summary>Dispose application variables and save settings.</summary>
		public static void Dispose()
		{
			if (_dataAccess != null)
				_dataAccess.Dispose();

			SaveSettings();
		}


		#region Settings

		/// <summary>Get a setting.</summary>
		public static string GetSetting(object key)
		{
			return GetSetting(key, "");
		}


		/// <summary>Get a setting.</summary>
		public static string GetSetting(object key, object defaultValue)
		{
			if (_settings == null)
				_settings = new Settings();

			// Key and default are turned into strings, so any object such as an int can serve as a
			// key, and the stored value is always returned as text.
			return _settings.Get(key.ToString(), defaultValue.ToString()).ToString();
		}


		/// <summary>Get a setting.</summary>
		public static Hashtable GetSettings(object key)
		{
			if (_settings == null)
				_settings = new Settings();

			// An empty Hashtable is created and stored under the key on first request, so callers
			// receive a table instead of null.
			object result = _settings.Get(key.ToString());
			if (result == null) 
			{ 
				result = new Hashtable();
				_settings.Set(key.ToString(), result);
			}

			return (Hashtable)result;
		}


		/// <summary>Store a value that will automatically be saved.</summary>
		public static void SetSetting(object key, object value)
		{
			if (_settings == null)
				_settings = new Settings();

            // Values are stored as strings, which is why StartUp reads the year back through
            // int.Parse.
            _settings.Set(key.ToString(), value.ToString());
		}


		/// <summary>Store a value that will automatically be saved.</summary>
		public static void SetSettings(object key, Hashtable value)
		{
			if (_settings == null)
				_settings = new Settings();

			_settings.Set(key.ToString(), value);
		}


		/// <summary>The the application using settings.</summary>
		public static void SaveSettings() 
		{
			if (_settings != null)
				_settings.Save();
		}

		#endregion

		public static bool		IsEvaluation()
		{
			// True while evaluation days remain. _daysLeft is not reset when the user registers
			// through the dialog, so this can stay true after registration.
			return _daysLeft > 0;
		}

		public static bool IsNavStationRegistered(NavStationProduct product)
		{
			switch (product)
			{
				case NavStationProduct.Tides:
					return _isNavStationRegistered[0];
				case NavStationProduct.Gps:
					return _isNavStationRegistered[1];
				case NavStationProduct.Planner:
					return _isNavStationRegistered[2];
				case NavStationProduct.Logbook:
					return _isNavStationRegistered[3];
				case NavStationProduct.Combo:
					// Combo is registered only when all four product flags are set.
					for (int a = 0; a < _isNavStationRegistered.Length; a++)
					if (_isNavStationRegistered[a] == false)
						return false;

					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Passed to the Register form as its VerifyKey callback. On success it stores the year
		/// (when one is required) and saves settings at once. For the bundle it re-encodes every
		/// flag now set into a single code, so the stored code grants all products bought so far.
		/// </summary>
		internal static bool	Register(string registrationCode, int year)
		{
			bool registered = false;
			if (_productId == 15)
				registered = IsValidNavStationRegistration(registrationCode, year);
			else
				registered = (registrationCode == RegistrationCode(_productId, (_requiresYear ? year : 1)));

			if (registered)
			{
				if (_requiresYear)
				{
					_registrationYear = year;
					SetSetting(REG_REGISTRATION_YEAR, _registrationYear);
				}

				if (_productId == 15)
				{
					// Each product adds its bit, so tides plus planner gives 1 + 4 = 5, the same
					// mask that IsValidNavStationRegistration tries for that pair.
					int productCode = 0;

					// tides		1
					// gps			2
					// planner		4
					// logbook		8
					//				15 combo

					if (_isNavStationRegistered[0])
						productCode += 1; // tides
					if (_isNavStationRegistered[1])
						productCode += 2; // gps
					if (_isNavStationRegistered[2])
						productCode += 4; // planner
					if (_isNavStationRegistered[3])
						productCode += 8; // logbook

					registrationCode = RegistrationCode(productCode, year);
				}

				SetSetting(REG_REGISTRATION_CODE, registrationCode);
				SaveSettings();

				_isRegistered = true;
			}
			
			return registered;
		}

		#region Misc

		public static Bitmap		GetResourceImage(string imageFileName)
		{
			try 
			{
				// The resource name is Company.TitleWithoutSpaces.Images.file, and any failure,
				// including a missing resource, returns null.
				string resource = _company + "." + _title.Replace(" ", "");
				return new Bitmap(_assembly.GetManifestResourceStream(resource + ".Images." + imageFileName));
			} 
			catch 
			{
				return null;
			}
		}

		public static void		ShowAbout(object sender, EventArgs e)
		{
			string message = "Version " + Version + "\n\n";
            
			if (_productId == 15)
			{
				message += "Registered:\n";
				message += "Tides" + "\t\t" + (IsNavStationRegistered(NavStationProduct.Tides) ? "Yes" : "No") + "\n";
				message += "GPS" + "\t\t" + (IsNavStationRegistered(NavStationProduct.Gps) ? "Yes" : "No") + "\n";
				message += "Planner" + "\t" + (IsNavStationRegistered(NavStationProduct.Planner) ? "Yes" : "No") + "\n";
				message += "Logbook" + "\t" + (IsNavStationRegistered(NavStationProduct.Logbook) ? "Yes" : "No") + "\n";
                
				// Tidal data is reported to expire at the end of the year after the registration
				// year.
				if (IsNavStationRegistered(NavStationProduct.Tides))
					message += "Tidal data will expire end " + (_registrationYear + 1).ToString();

				if (IsEvaluation())
					message += "\n" + _daysLeft.ToString() + " days of evaluation remaining.";
			}
			else
			{
				if (IsRegistered)
					message += "Registered (" + _registrationYear + ") to\n" + DeviceOwnerName + "\n\nSee " + Website + " for support.";
				else
					message += "Unregistered (" + _daysLeft + " days remaining)\n\nSee\n" + Website + "\nor\nwww.handango.com\nto register.";
			}

			MessageBox.Show(
				message,
				"About " + Title,
				MessageBoxButtons.OK,
				MessageBoxIcon.Information,
				MessageBoxDefaultButton.Button1);
		}


		public static void		ShowHelp(object sender, EventArgs e)
		{
			MessageBox.Show(
				"Please see the instructions document from the installation package for help.",
				Title,
				MessageBoxButtons.OK,
				MessageBoxIcon.Information,
				MessageBoxDefaultButton.Button1);
		}


		public static void		ShowRegister()
		{
			string ownerName = DeviceOwnerName;
			// Codes are derived from the owner name, so a name shorter than three non-blank
			// characters is refused before the dialog opens.
			if (ownerName.Trim().Length < 3)
			{
				Cursor.Current = Cursors.Default;

				MessageBox.Show(
					"The device Owner Name must be at least 3 characters in order to register this product.",
					_title,
					MessageBoxButtons.OK,
					MessageBoxIcon.Error,
					MessageBoxDefaultButton.Button1);

				return;
			}

			Register register = new Register(_requiresYear);
			register.OwnerName = ownerName;
			// The method group converts to the form's callback type; a Yes result from the dialog
			// also marks the application registered.
			register.VerifyKey = Register;
			Cursor.Current = Cursors.Default;

			DialogResult result = register.ShowDialog();
			if (result == DialogResult.Yes)
				_isRegistered = true;

			register.Dispose();
		}


		private static int currentOffset() 
		{
            // Counts whole days since 1 January 2000, so 31 January 2000 gives 30.
            return (int)DateTime.Today.Subtract(new DateTime(2000, 1, 1)).TotalDays;
		}


		/// <summary>
		/// Combines owner name, product id, major version and year into a five-digit string, so any
		/// change to these four inputs changes the code.
		/// </summary>
		private static string	RegistrationCode(int productId, int year)
		{
			int key = 0;
			string ownerName = DeviceOwnerName;
			// A name longer than ten characters keeps its first five and last five; with 14
			// characters, Remove(5, 4) drops indexes 5 to 8.
			if (ownerName.Length > 10)
			{
				int trim = ownerName.Length - 10;
				ownerName = ownerName.Remove(5, trim);
			}

			// The year is reduced by hundreds only while above 100, so 2024 becomes 24 and 2000
			// becomes 100.
			while (year > 100)
				year-= 100;

			char[] characters = ownerName.ToCharArray();
			// Each character folds into the running key through KeyRound steps. Because key times
			// buffer is 0 on the first pass, an empty name leaves the key at 0 and yields "00000".
			for (int buffer = 0; buffer < characters.Length; buffer++)
			{
				int i = KeyRound(key * buffer);
				int j = KeyRound(productId * characters[buffer]);
				i = KeyRound(i + j);
				j = KeyRound(Version.Major);
				i = KeyRound(i * j);
				j = KeyRound(year);
				key = KeyRound(i * j);
			}

			return key.ToString("00000");
		}


		/// <summary>
		/// Subtracts 65536 while the value is above it, so 70000 becomes 4464. Exactly 65536 and
		/// any smaller or negative value come back unchanged.
		/// </summary>
		private static int		KeyRound(int key)
		{
			while (key > 65536)
				key-= 65536;

			return key;
		}

		/// <summary>
		/// Tries the product masks in a fixed order and, on the first match, sets the flags for
		/// that mask's bits (1 tides, 2 gps, 4 planner, 8 logbook). Returns false with no flags
		/// changed when nothing matches.
		/// </summary>
		private static bool IsValidNavStationRegistration(string registrationCode, int year)
		{
			bool valid = true;
			if (registrationCode == RegistrationCode(1, year))
			{
				_isNavStationRegistered[0] = true; // tides
			}
			else if (registrationCode == RegistrationCode(2, year))
			{
				_isNavStationRegistered[1] = true; // gps
			}
			else if (registrationCode == RegistrationCode(4, year))
			{
				_isNavStationRegistered[2] = true; // planner
			}
			else if (registrationCode == RegistrationCode(8, year))
			{
				_isNavStationRegistered[3] = true; // logbook
			}
			else if (registrationCode == RegistrationCode(3, year))
			{
				_isNavStationRegistered[0] = true; // tides
				_isNavStationRegistered[1] = true; // gps 
			}
			else if (registrationCode == RegistrationCode(5, year))
			{
				_isNavStationRegistered[0] = true; // Tides
				_isNavStationRegistered[2] = true; // Planner
			}
			else if (registrationCode == RegistrationCode(9, year))
			{
				_isNavStationRegistered[0] = true; // Tides
				_isNavStationRegistered[3] = true; // Logbook
			}
			else if (registrationCode == RegistrationCode(6, year))
			{
				_isNavStationRegistered[1] = true; // Gps
				_isNavStationRegistered[2] = true; // Planner
			}
			else if (registrationCode == RegistrationCode(10, year))
			{
				_isNavStationRegistered[1] = true; // Gps
				_isNavStationRegistered[3] = true; // Logbook
			}
			else if (registrationCode == RegistrationCode(12, year))
			{
				_isNavStationRegistered[2] = true; // Planner
				_isNavStationRegistered[3] = true; // Logbook
			}
			else if (registrationCode == RegistrationCode(7, year))
			{
				_isNavStationRegistered[0] = true; // Tides
				_isNavStationRegistered[1] = true; // Gps
				_isNavStationRegistered[2] = true; // Planner
			}
			else if (registrationCode == RegistrationCode(11, year))
			{
				_isNavStationRegistered[0] = true; // Tides
				_isNavStationRegistered[1] = true; // Gps
				_isNavStationRegistered[3] = true; // Logbook
			}
			else if (registrationCode == RegistrationCode(13, year))
			{
				_isNavStationRegistered[0] = true; // Tides
				_isNavStationRegistered[2] = true; // Planner
				_isNavStationRegistered[3] = true; // Logbook
			}
			else if (registrationCode == RegistrationCode(14, year))
			{
				_isNavStationRegistered[1] = true; // Gps
				_isNavStationRegistered[2] = true; // Planner
				_isNavStationRegistered[3] = true; // Logbook
			}
			else if (registrationCode == RegistrationCode(15, year))
			{
				_isNavStationRegistered[0] = true; // Tides
				_isNavStationRegistered[1] = true; // Gps
				_isNavStationRegistered[2] = true; // Planner
				_isNavStationRegistered[3] = true; // Logbook
			}
			else
				valid = false;
			
			return valid;
		}

		#endregion
	}
}
