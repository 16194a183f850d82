using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using System.Runtime.InteropServices;
using Ixrinex.Gps;
using Brarira.Framework;
using Brarira.Framework.Forms;
using Exception = System.Exception;
using Math = System.Math;
using System.Drawing;


namespace Ixrinex.Gps
{
	/// <summary>
	/// Reads and parses NMEA input from a GPS receiver.
	/// </summary>
	public class Nmea : IGps
	{
		[DllImport("coredll.dll")]
		static extern void SystemIdleTimerReset();

		// ================================================================================
		// Events

		/// <summary>
		/// Event raised when a Fix is received.
		/// </summary>
		private NmeaEventHandler Fix_Event;
		public event NmeaEventHandler Fix
		{
			add
			{
				// Subscribers can be added and removed from other threads while the reader thread
				// raises the event.
				lock (this)
				{
					Fix_Event += value;
				}
			}
			remove
			{
				lock (this)
				{
					Fix_Event -= value;
				}
			}
		}

		/// <summary>
		/// Event raised to post updates on progress.
		/// </summary>
		private ProgressEventHandler Progress_Event;
		public event ProgressEventHandler Progress
		{
			add
			{
				lock (this)
				{
					Progress_Event += value;
				}
			}
			remove
			{
				lock (this)
				{
					Progress_Event -= value;
				}
			}
		}


		// ================================================================================

		/// <summary>
		/// Fields
		/// </summary>
		Thread _readerThread;
		private bool _isReading = false;
		private bool _keepHistory = false;
		private bool _haveRMC = false;
		private bool _haveSpeedOverGround = false;
		private bool _haveCourseOverGround = false;

		private StringBuilder _totalNmea;
		private StreamReader _emulationReader;
		private string _processedGSV;

		public bool IsEmulation = false;


		private DateTime _utcTimeOfFix;
		private string _datum;
		private double _latitude;
		private double _longitude;
		private double _altitude;
		private double _courseMadeGood;
		private static string _decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
		private double _magneticVariation;
		private string _magneticVariationDirection;
		private double _magneticHeading;
		private double _depth;
		private double _totalLog;
		private double _tripLog;
		private double _boatSpeed;
		private double _speedOverGround;
		private double _windSpeedApparent;
		private double _windSpeedTrue;
		private int _windDirnApparent;
		private int _windDirnTrue;
		private FixModes _fixMode;
		private double _dop;
		private List<Satellite> _satellites;
		private List<Queue> _history;


		/// <summary>
		/// Properties
		/// </summary>
		public bool KeepHistory
		{
			get
			{
				return _keepHistory;
			}
			set
			{
				// Queues are created afresh each time history is switched on from off, so earlier
				// history is discarded.
				if (value && !_keepHistory)
				{
					// Create the history queues
					_history = new List<Queue>();
					for (int i = 0; i < 5; i++)
					{
						_history.Add(new Queue(240));
					}
				}

				_keepHistory = value;
			}
		}

		/// <summary>
		/// Return the UTC time of the last received fix.
		/// </summary>
		public DateTime UtcTimeOfFix { get { return _utcTimeOfFix; } }

		/// <summary>
		/// Return the local time of the last received fix.
		/// </summary>
		public DateTime LocalTimeOfFix { get { return UtcTimeOfFix.ToLocalTime(); } }

		/// <summary>
		/// Return the datum of the last received fix.
		/// </summary>
		public string Datum { get { return _datum; } }

		/// <summary>
		/// Return the latitude of the last received fix.
		/// </summary>
		public double Latitude { get { return _latitude; } }

		/// <summary>
		/// Return the longitude of the last received fix.
		/// </summary>
		public double Longitude { get { return _longitude; } }

		/// <summary>
		/// Return the position of the last received fix.
		/// </summary>
		public Position Position { get { return new Position(_latitude, _longitude); } }

		/// <summary>
		/// Return the altitude of the last received fix.
		/// </summary>
		public double Altitude { get { return _altitude; } }

		/// <summary>
		/// Return the speed over the ground of the last received fix.
		/// </summary>
		public double SpeedOverGround { get { return _speedOverGround; } }

		/// <summary>
		/// Return the course of the last received fix.
		/// </summary>
		public double CourseMadeGood { get { return _courseMadeGood; } }

		/// <summary>
		/// Return the magnetic variation of the last received fix.
		/// </summary>
		public double MagneticVariation { get { return _magneticVariation; } }

		/// <summary>
		/// Return the direction of the magnetic variation of the last received fix.
		/// </summary>
		public string MagneticVariationDirection { get { return _magneticVariationDirection; } }

		/// <summary>
		/// Return the magnetic heading of the last received fix.
		/// </summary>
		public double MagneticHeading { get { return _magneticHeading; } }

		/// <summary>
		/// Return the depth of the last received fix.
		/// </summary>
		public double Depth { get { return _depth; } }

		/// <summary>
		/// Return the total log input of the last received fix.
		/// </summary>
		public double TotalLog { get { return _totalLog; } }

		/// <summary>
		/// Return the trip log input of the last received fix.
		/// </summary>
		public double TripLog { get { return _tripLog; } }

		/// <summary>
		/// Return the boat speed of the last received fix.
		/// </summary>
		public double BoatSpeed { get { return _boatSpeed; } }

		/// <summary>
		/// Return the wind speed of the last received fix.
		/// </summary>
		public double WindSpeedApparent { get { return _windSpeedApparent; } }

		/// <summary>
		/// Return the true wind speed of the last received fix.
		/// </summary>
		public double WindSpeedTrue { get { return _windSpeedTrue; } }

		/// <summary>
		/// Return the wind direction of the last received fix.
		/// </summary>
		public int WindDirnApparent { get { return _windDirnApparent; } }

		/// <summary>
		/// Return the true wind direction of the last received fix.
		/// </summary>
		public int WindDirnTrue { get { return _windDirnTrue; } }

		/// <summary>
		/// Return the fix mode of the last received fix.
		/// </summary>
		public FixModes FixMode { get { return _fixMode; } }

		/// <summary>
		/// Return the DOP of the last received fix.
		/// </summary>
		public double DOP { get { return _dop; } }

		/// <summary>
		/// Return the status of the Dilution of Precision of the last received fix.
		/// </summary>
		public string DOPStatus
		{
			get
			{
				// Zero means no DOP has been received. The bands are upper bounds, so a DOP of 4
				// counts as good.
				if (_dop == 0) return "unknown";
				if (_dop < 4) return "excellent";
				if (_dop < 7) return "good";
				if (_dop < 9) return "moderate";
				if (_dop < 21) return "fair";
				return "poor";
			}
		}

		/// <summary>
		/// Return the satellites used in the last received fix.
		/// </summary>
		public List<Satellite> Satellites
		{
			get { if (_satellites == null) _satellites = new List<Satellite>(); return _satellites; }
		}

		/// <summary>
		/// Return the recorded history of data.
		/// </summary>
		public List<Queue> History
		{
			get
			{
				if (_history == null)
				{
					// History exists only after KeepHistory has been set to true.
					throw new ApplicationException("History has not been created yet.");
				}
				
				return _history;
			}
		}



		/// <summary>
		/// Default constructor
		/// </summary>
		public Nmea()
		{
			// 4800 baud is the standard NMEA 0183 speed.
			BaudRate = 4800;
			this.Stopped += new EventHandler(Nmea_Stopped);
		}

		/// <summary>
		/// Release any resources used.
		/// </summary>
		~Nmea()
		{
			Stop();
		}


		// ================================================================================
		// Member functions.

		/// <summary>
		/// Start reading NMEA data from the GPS receiver.
		/// </summary>
		public void Start()
		{

			_totalNmea = new StringBuilder();

			// Reset data.
			_utcTimeOfFix = DateTime.MinValue;
			_datum = "";
			_latitude = 0;
			_longitude = 0;
			_altitude = 0;
			_courseMadeGood = 0;
			_speedOverGround = 0;
			_magneticVariation = 0;
			_magneticVariationDirection = "";
			// -1 marks that no heading has been received yet, as a real heading is never negative.
			_magneticHeading = -1;
			_depth = 0;
			_totalLog = 0;
			_tripLog = 0;
			_boatSpeed = 0;
			_windSpeedApparent = 0;
			_windSpeedTrue = 0;
			_windDirnApparent = 0;
			_windDirnTrue = 0;
			_dop = 0;


			// Open the emulation file if required, or start the base reader.
			if (IsEmulation)
			{
				Cursor.Current = Cursors.Default;

				OpenFileDialog dFile = new OpenFileDialog();
				dFile.InitialDirectory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetCallingAssembly().Location);
				dFile.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
				dFile.FilterIndex = 1;
				if (dFile.ShowDialog() != DialogResult.OK)
				{
					// Cancelling the file dialog aborts Start before any reading begins.
					throw new ApplicationException("Failed to open emulation file.");
				}

				_emulationReader = new StreamReader(dFile.FileName);
			}

			base.Start(IsEmulation);
			// Must be set before the thread starts, because the Read loop exits as soon as it sees
			// false.
			_isReading = true;

			// Start a separate background thread to process the user request
			ThreadStart ts = new ThreadStart(Read);
			_readerThread = new Thread(ts);
			_readerThread.Start();

		}

		private void Start(bool isEmulation)
		{

		}

		/// <summary>
		/// Stop reading from the GPS receiver
		/// </summary>
		public void Stop()
		{
			// The reader thread sees this flag after its current sleep and then leaves its loop.
			_isReading = false;
			base.Stop();
		}

		/// <summary>
		/// Detect the port and baud rate on which the GPS receiver sends NMEA data.
		/// </summary>
		public bool AutoDetect()
		{
			// Speeds are tried from fastest to slowest on ports 0 to 9. That is 70 tries of at
			// least one second each, matching the 70 progress steps set below.
			int[] speeds = new int[] { 115200, 57600, 38400, 19200, 9600, 4800, 2400 };

			Progress prog = new Progress();
			prog.Show("GPS Auto-Detect", false);
			prog.Reset(String.Empty, speeds.Length * 10);
			try
			{
				// Loop through all ports
				for (int p = 0; p < 10; p++)
				{
					this.SerialPort.CommPort = p;

					// Loop through baud rates
					for (int r = 0; r < speeds.Length; r++)
					{
						this.BaudRate = speeds[r];

						bool hasNmea = false;
						try
						{
							prog.Increment("Trying port " + p.ToString() + " at " + speeds[r].ToString());
							this.SerialPort.Open();

							// Wait, then read any data from the port
							Thread.Sleep(1000);
							byte[] buffer = this.SerialPort.Read();

							if (buffer != null)
							{
								string data = Encoding.GetEncoding("ASCII").GetString(buffer, 0, buffer.Length);

								if (data.Length > 0)
								{
									data.Replace("\r", String.Empty);
									// Only complete lines count. Any line starting with "$" is
									// taken as NMEA.
									int ind = data.LastIndexOf("\n");
									if (ind != -1)
									{
										string[] lines = data.Substring(0, ind).Split('\n');

										// Detect GPS or AIS data
										foreach (string s in lines)
										{
											if (s.StartsWith("$"))
											{
												hasNmea = true;
												break;
											}
										}
									}
								}
							}
						}
						catch (ActionCancelledException ace)
						{
							// A cancel from the progress dialog ends detection. Every other error
							// only moves on to the next port and speed.
							throw ace;
						}
						catch (Exception)
						{
							// Fail silently and just try the next one
						}
						finally
						{
							// The port is closed after every try, including the one that succeeds.
							this.SerialPort.Close();
						}

						if (hasNmea)
						{
							// On success, CommPort and BaudRate are left at the values that
							// worked.
							return true;
						}
					}
				}

			}
			finally
			{
				prog.Stop();
				prog.Dispose();
			}
			return false;
		}

		/// <summary>
		/// Raise the Progress event.
		/// </summary>
		/// <param name="e">Assigned set to the event.</param>
		public void OnProgress(ProgressEventArgs e)
		{
			// Raise the event by invoking the delegate
			if (Progress_Event != null) Progress_Event(this, e);
		}

		/// <summary>
		/// Raise the Fix event.
		/// </summary>
		/// <param name="e">Assigned set to the event.</param>
		public void OnFix(NmeaEventArgs e)
		{
			// Raise the event by invoking the delegate
			if (Fix_Event != null) Fix_Event(this, e);
		}

		/// <summary>
		/// Draw the satellite position in an image.
		/// </summary>
		/// <param name="size">The size of the image.</param>
		/// <returns>An image containing the requested graph.</returns>
		public Bitmap DrawSatellitePosition(Size size)
		{
			Bitmap bitmap = new Bitmap(size.Width, size.Height);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				SizeF sizeString = g.MeasureString("N", new Font("Microsoft Sans Serif", 7, FontStyle.Regular));

				g.FillRectangle(new SolidBrush(Color.White), 0, 0, size.Width, size.Height);
				g.FillEllipse(new SolidBrush(Color.LightGray), 0, 0, size.Width - 1, size.Height - 1);
				g.DrawEllipse(new Pen(Color.Gray), 0, 0, size.Width - 1, size.Height - 1);
				// The outer circle is drawn at full size and the inner circle at half its radius.
				g.DrawEllipse(new Pen(Color.Gray), ((size.Width - 1) / 4), ((size.Height - 1) / 4), size.Width / 2, size.Height / 2);
				g.DrawLine(new Pen(Color.Gray), 0, (size.Height - 1) / 2, size.Width - 1, (size.Height - 1) / 2);
				// The vertical line starts below the "N" label so the two do not overlap.
				g.DrawLine(new Pen(Color.Gray), (size.Height - 1) / 2, ((int)sizeString.Height + 4), (size.Height - 1) / 2, size.Width - 1);
				g.DrawString("N", new Font("Microsoft Sans Serif", 7, FontStyle.Regular), new SolidBrush(Color.Black), (size.Width - sizeString.Width) / 2, 2);

				foreach (Satellite sat in this.Satellites)
				{
					int x = 0;
					int y = 0;
					sat.GetCoordinates(size.Height / 2, ref x, ref y);

					// Each number is centred on its plotted point using the width of a two-digit
					// label.
					sizeString = g.MeasureString("99", new Font("Microsoft Sans Serif", 7, FontStyle.Regular));
					g.DrawString(sat.Number.ToString().PadLeft(2, '0'), new Font("Microsoft Sans Serif", 7, FontStyle.Regular), new SolidBrush(sat.Color), x - (sizeString.Width / 2), y - sizeString.Height / 2);

				}

				g.Dispose();
			}

			return bitmap;
		}

		/// <summary>
		/// Draw the satellite strength in an image.
		/// </summary>
		/// <param name="size">The size of the image.</param>
		/// <returns>An image containing the requested graph.</returns>
		public Bitmap DrawSatelliteStrength(Size size)
		{
			Bitmap bitmap = new Bitmap(size.Width, size.Height);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.FillRectangle(new SolidBrush(Color.White), 0, 0, size.Width, size.Height);

				SizeF size25 = g.MeasureString("50db", new Font("Microsoft Sans Serif", 7, FontStyle.Regular));
				SizeF sizeString = g.MeasureString("999", new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold));

				// This leaves room for three text rows below the bars. Example: height 150 with
				// 13-pixel rows gives 150 - 6 - 39 = 105.
				int drawAreaHeight = (int)(size.Height - 6 - (sizeString.Height * 3));
				// Integer division: with 105, the grid lines fall at 26, 52 and 78.
				float y = drawAreaHeight / 4;
				g.DrawLine(new Pen(Color.LightGray), 0, (int)y, (int)(size.Width - (size25.Width + 2)), (int)y);
				g.DrawString("75db", new Font("Microsoft Sans Serif", 7, FontStyle.Regular), new SolidBrush(Color.LightGray), size.Width - size25.Width - 1, y - (size25.Height / 2));

				y = drawAreaHeight / 4 * 2;
				g.DrawLine(new Pen(Color.LightGray), 0, (int)y, (int)(size.Width - (size25.Width + 1)), (int)y);
				g.DrawString("50db", new Font("Microsoft Sans Serif", 7, FontStyle.Regular), new SolidBrush(Color.LightGray), size.Width - size25.Width - 1, y - (size25.Height / 2));

				y = drawAreaHeight / 4 * 3;
				g.DrawLine(new Pen(Color.LightGray), 0, (int)y, (int)(size.Width - (size25.Width + 1)), (int)y);
				g.DrawString("25db", new Font("Microsoft Sans Serif", 7, FontStyle.Regular), new SolidBrush(Color.LightGray), size.Width - size25.Width - 1, y - (size25.Height / 2));

				y = drawAreaHeight + 2;
				g.DrawString("No", new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold), new SolidBrush(Color.Black), 3, y);
				y += sizeString.Height + 1;
				g.DrawString("El", new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular), new SolidBrush(Color.Black), 3, y);
				y += sizeString.Height + 1;
				g.DrawString("Az", new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular), new SolidBrush(Color.Black), 3, y);

				// Column 0 holds the row captions, so satellite columns start at 1.
				int i = 1;
				int width = (int)sizeString.Width;
				foreach (Satellite sat in this.Satellites)
				{
					// Bars grow up from the base line in proportion to strength. Example: strength
					// 40 in 105 pixels puts the top at 63, giving a bar 42 pixels high.
					y = drawAreaHeight * (100 - sat.Strength) / 100;
					g.FillRectangle(new SolidBrush(sat.Color), 1 + (i * width), (int)y, width - 2, drawAreaHeight - (int)y);

					y = drawAreaHeight + 1;
					g.DrawString(sat.Number.ToString().PadLeft(2, '0'), new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold), new SolidBrush(sat.Color), 3 + (i * width), y);
					y += sizeString.Height + 1;
					g.DrawString(sat.Elevation.ToString().PadLeft(2, '0'), new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular), new SolidBrush(sat.Color), 3 + (i * width), y);
					y += sizeString.Height + 1;
					g.DrawString(sat.Azimuth.ToString().PadLeft(3, '0'), new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular), new SolidBrush(sat.Color), 3 + (i * width), y);
					i++;
				}

				g.DrawLine(new Pen(Color.Black), 0, drawAreaHeight, size.Width, drawAreaHeight);

				g.Dispose();
			}

			return bitmap;
		}


		// ================================================================================

		private void Nmea_Stopped(object sender, EventArgs e)
		{
			_isReading = false;

			// Closing the replay reader makes any later ReadData pass return at once.
			if (_emulationReader != null)
			{
				_emulationReader.Close();
				_emulationReader = null;
			}
		}

		/// <summary>
		/// Read NMEA from the GPS.
		/// </summary>
		private void Read()
		{
			try
			{
				while (_isReading && ((this.SerialPort.IsOpen || IsEmulation) && Status != ReceiverStatus.Off))
				{
					ReadData();

					// A FixInterval above 10 is taken as milliseconds, otherwise as seconds.
					// Example: 1 gives a 1000 ms sleep, 500 gives 500 ms.
					if (FixInterval > 10)
					{
						Thread.Sleep(FixInterval);
					}
					else
					{
						Thread.Sleep(FixInterval * 1000);
					}
				}
			}
			catch (ThreadAbortException)
			{
			}
			finally
			{
				_isReading = false;
			}
		}

		/// <summary>
		/// Reads one data piece from the GPS and processes it.
		/// </summary>
		private void ReadData()
		{
			// This resets the Windows CE idle timer on every pass, so the device does not suspend
			// while data is being read.
			SystemIdleTimerReset();

			List<string> nmeaSentences = new List<string>();
			if (IsEmulation)
			{
				if (_emulationReader == null) return;

				// A replay file is read ten lines per pass. At end of file the reader stops.
				for (int i = 0; i < 10; i++)
				{
					string line = _emulationReader.ReadLine();
					if (line == null)
					{
						Stop();
						return;
					}
					nmeaSentences.Add(line);
				}
			}
			else
			{
				// Check for and read all bytes from the port
				byte[] buffer = this.SerialPort.Read();

				if (buffer == null)
				{
					NoDataReceived();
					return;
				}

				string data = Encoding.GetEncoding("ASCII").GetString(buffer, 0, buffer.Length);

				// Little sanity checking. Do the sentences we received anything like NMEA?
				if (data.Length > 0)
				{
					_totalNmea.Append(data);

					// Carriage returns are removed so that the checksum field ends the line with
					// nothing after it.
					_totalNmea.Replace("\r", String.Empty);

					// Check for sentences we may not have read completely last time
					int ind = _totalNmea.ToString().LastIndexOf("\n");
					if (ind != -1)
					{
						// Only complete lines up to the last newline are parsed. The tail after it
						// stays in the buffer and is joined to the next read. Example:
						// "...*4F\n$GPG" keeps "$GPG".
						nmeaSentences.AddRange(_totalNmea.ToString().Substring(0, ind).Split('\n'));

						// Clear out anything we have processed from the buffer
						_totalNmea.Remove(0, ind + 1);
					}
				}
				else
				{
					NoDataReceived();
					return;
				}
			}


			// Parse the sentences
			if (nmeaSentences.Count == 0) return;
			ProcessSentences(nmeaSentences);
		}

		/// <summary>
		/// No data has been received.
		/// </summary>
		private void NoDataReceived()
		{
			// Only after a good fix: if five minutes pass with no new data since the last fix
			// time, reading stops and the user is warned.
			if (Status == ReceiverStatus.OK && _utcTimeOfFix != DateTime.MaxValue)
			{
				// If it has been more than 5 minutes since we got a position then error out.
				if (DateTime.Now > LocalTimeOfFix.AddMinutes(5))
				{
					Stop();
					System.Windows.Forms.MessageBox.Show("No data received from GPS for 5 minutes.\nPlease check GPS connection and restart.", "GPS Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				}
			}
		}

		/// <summary>
		/// Split the lines into the NMEA types and parse each one
		/// </summary>
		private void ProcessSentences(List<string> sentences)
		{
			// Sentence flags
			bool haveDBT = false;
			bool haveGGA = false;
			bool haveGSA = false;
			bool haveHDM = false;
			bool haveRMC = false;
			bool haveMWV = false;
			bool haveRMM = false;
			bool haveVHW = false;
			bool haveVLW = false;
			bool haveVTG = false;

			// Reset the processed GSV flags string - have one for each channel
			_processedGSV = "        ";

			// Clear the satellites and start again (have to stop people iterating over something that is being cleared)
			List<Satellite> newSatellites = new List<Satellite>();

			// Save the previous position and timestamp for speed calcs
			Position previousPosition = new Position(_latitude, _longitude);
			// Captured before parsing, because the parsers overwrite the position and time.
			DateTime previousTimeOfFix = _utcTimeOfFix;

			// These are set by RMC or VTG during the loop. When they stay false, speed and course
			// are derived from the previous and current positions below.
			_haveSpeedOverGround = false;
			_haveCourseOverGround = false;

			// Process the available fixes in reverse order
			for (int i = sentences.Count - 1; i >= 0; i--)
			{
				// Sentences are taken newest first, and each type is parsed at most once per
				// batch, so the latest copy of a sentence wins. Its flag is set even if its parser
				// throws, so an older copy of that type in the same batch is not tried instead.
				string sentence = sentences[i];

				// Just check these three chars as it might be an invalid sentence and cause an exception when we take out the specific type.
				if (sentence.Length < 6) continue;
				// Sentences without a valid checksum are skipped, including those with no "*" at
				// all.
				if (!NMEAIsValid(sentence)) continue;


				switch (sentence.Substring(0, 1))
				{
					case "$":
						// The type is read from characters 3 to 5. A proprietary sentence whose
						// prefix is "$P" plus two letters, such as "$PxxRMM", also lands on RMM.
						switch (sentence.Substring(3, 3))
						{
							case "DBT":
								if (!haveDBT)
								{
									ParseDBT(sentence);
									haveDBT = true;
								}
								break;
							case "GGA":
								if (!haveGGA)
								{
									ParseGGA(sentence);
									haveGGA = true;
								}
								break;
							case "GSA":
								if (!haveGSA)
								{
									ParseGSA(sentence);
									haveGSA = true;
								}
								break;
							case "HDM":
								if (!haveHDM)
								{
									ParseHDM(sentence);
									haveHDM = true;
								}
								break;
							case "RMC":
								if (!haveRMC)
								{
									ParseRMC(sentence);
									haveRMC = true;
								}
								break;
							case "MWV":
								if (!haveMWV)
								{
									ParseMWV(sentence);
									haveMWV = true;
								}
								break;
							case "RMM":
								if (!haveRMM)
								{
									ParseRMM(sentence);
									haveRMM = true;
								}
								break;
							case "VHW":
								if (!haveVHW)
								{
									ParseVHW(sentence);
									haveVHW = true;
								}
								break;
							case "VLW":
								if (!haveVLW)
								{
									ParseVLW(sentence);
									haveVLW = true;
								}
								break;
							case "VTG":
								if (!haveVTG)
								{
									ParseVTG(sentence);
									haveVTG = true;
								}
								break;

							case "GSV":
								// Only parse if we have not done GSV1-4
								if (_processedGSV.IndexOf(" ") != -1)
								{
									ParseGSV(sentence, newSatellites);
								}
								break;
						}
						break;

					case "!":
						// NMEA can also contain AIS sentences
						if (sentence.StartsWith("!AIVDM"))
						{
							// Pass on to the AIS processor and add to the AIS sentence list
							Ais.AddSentence(sentence);

						}
						break;
				}

				// Break if we have all the fixes we need
				if (haveDBT && haveGGA && haveGSA && haveHDM && haveMWV && haveRMC && haveRMM && haveVHW && haveVLW && haveVTG && _processedGSV.IndexOf(" ") == -1)
				{
					// Stops early only when every type has been seen and every GSV message flag is
					// set.
					break;
				}
			}

			// Set the backing fields that were used to build up the new fix
			_haveRMC = haveRMC;
			// A new list replaces the old one in a single assignment, so code enumerating
			// Satellites never sees a list being cleared or half filled.
			_satellites = newSatellites;

			// Sort out the true wind
			if (_boatSpeed == 0)
			{
				// Don't have the boat speed to calculate true wind vector. It is just the apparent.
				_windDirnTrue = _windDirnApparent;
				_windSpeedTrue = _windSpeedApparent;
			}
			else
			{
				// This branch overwrites any true wind parsed from an MWV "T" sentence in the same
				// batch.
				if (_windDirnApparent == 0)
				{
					// Wind is dead ahead, so the boat speed is simply taken off
					_windSpeedTrue = _windSpeedApparent - _boatSpeed;
					// Example: 12 kn apparent with a boat speed of 5 gives 7 kn true. A boat speed
					// of 15 gives -3, which the sign check below turns into 3 kn from 180°.
					_windDirnTrue = 0;
				}
				else
				{
					// Wind angle / direction is at about 90° to direction
					// Wind speed true is sine of wind angle down wind speed apparent

					double radsApparentWindDirn = DegreesToRadians(_windDirnApparent);
					double s1 = _windSpeedApparent / _boatSpeed;
					// True wind comes from taking the boat's speed vector off the apparent wind
					// vector. Example: apparent 90° at 10 kn with boat speed 5: s1 = 2, s2 = 1 /
					// (2 - 0) = 0.5, and s3 = atan(0.5) = 26.57°.
					double s2 = Math.Sin(radsApparentWindDirn) / (s1 - Math.Cos(radsApparentWindDirn));
					double s3 = Math.Atan(s2);
					// Continuing the example: the true direction is 90 + 26.57, truncated to 116.
					_windDirnTrue = (int)RadiansToDegrees(radsApparentWindDirn + s3);

					// Continuing the example: the true speed is sin 90° / sin 26.57° * 5 = 11.18,
					// which matches sqrt(10² + 5²).
					_windSpeedTrue = (Math.Sin(radsApparentWindDirn) / Math.Sin(s3)) * _boatSpeed;
				}

				// A negative speed means the wind vector points the other way, so the sign and
				// direction are both flipped.
				if (_windSpeedTrue < 0)
				{
					_windSpeedTrue *= -1;
					_windDirnTrue += 180;
				}
			}

			// If we don't have the speed from the fixes then get the distance manually and 
			// divide by the time for the speed over ground
			if (!_haveSpeedOverGround && previousTimeOfFix != DateTime.MinValue && _utcTimeOfFix != DateTime.MinValue)
			{
				double dist = Position.Distance(previousPosition, new Position(_latitude, _longitude));
				double time = _utcTimeOfFix.Subtract(previousTimeOfFix).TotalHours;
				if (time > 0)
				{
					// Example: a distance of 0.5 covered in 6 minutes (0.1 h) gives 5 per hour.
					// Equal timestamps leave the previous speed unchanged.
					_speedOverGround = dist / time;
				}
			}

			if (!_haveCourseOverGround)
			{
				// A position of 0,0 is the reset value and is treated as no fix, so no bearing is
				// taken from it or to it.
				if (previousPosition.Latitude != 0 || previousPosition.Longitude != 0)
				{
					if (_latitude != 0 || _longitude != 0)
					{
						_courseMadeGood = Position.Bearing(previousPosition, new Position(_latitude, _longitude));
					}
				}
			}



			// Keep history for graphing here.
			if (_keepHistory)
			{
				// Negative values are not recorded.
				if (_boatSpeed >= 0) AddHistory(HistoryDataTypes.BoatSpeed, _boatSpeed);
				if (_speedOverGround >= 0) AddHistory(HistoryDataTypes.SpeedOverGround, _speedOverGround);
				if (_depth >= 0) AddHistory(HistoryDataTypes.Depth, _depth);
				if (_windSpeedApparent >= 0) AddHistory(HistoryDataTypes.WindSpeedApparent, _windSpeedApparent);
				if (_windSpeedTrue >= 0) AddHistory(HistoryDataTypes.WindSpeedTrue, _windSpeedTrue);
			}


			// Handlers run on the reader thread, not the UI thread. Windows Forms handlers must
			// marshal to the UI thread before touching controls.
			// Raise the event by invoking the delegate
			OnFix(new NmeaEventArgs(sentences));
		}

		/// <summary>
		/// Add a value to the specified history
		/// </summary>
		/// <param name="dataType">The type of data to add to the history</param>
		/// <param name="value">The value to add</param>
		private void AddHistory(HistoryDataTypes dataType, double value)
		{
			// Each queue holds at most 240 values. The oldest value is dropped before a new one is
			// added.
			Queue history = _history[(int)dataType];
			if (history.Count >= 240)
			{
				history.Dequeue();
			}
			history.Enqueue(value);
		}

		/// <summary>
		/// Parse Depth Below Transducer - $--DBT,d.d,f,d.d,M,d.d,F*hh<CR><LF>
		/// </summary>
		/// <param name="DBT">The sentence to parse</param>
		private void ParseDBT(string DBT)
		{
			try
			{
				string[] splits = DBT.Split(',');

				// Field 3 is the depth in metres. Every parser swallows exceptions, so a malformed
				// field leaves the previous value in place.
				_depth = double.Parse(ConvertDecimal(splits[3])); // in metres
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Parse Dilution of Precision and Active Satellites - $--GSA,a,x,x,x,x,x,x,x,x,x,x,x,x,x,p.p,h.h,v.v*hh<CR><LF>
		/// </summary>
		/// <param name="GSA">The sentence to parse</param>
		private void ParseGSA(string GSA)
		{
			try
			{
				string[] splits = GSA.Split(',');

				int fixMode = int.Parse(splits[2]);
				switch (fixMode)
				{
					case 2:
						_fixMode = FixModes.TwoDimensional;
						break;
					case 3:
						_fixMode = FixModes.ThreeDimensional;
						break;
					default:
						_fixMode = FixModes.NotApplicable;
						break;
				}

				// Empty string comes through as NaN
				if (splits[15] == String.Empty)
				{
					// An empty PDOP field is stored as 0, which DOPStatus reports as unknown.
					_dop = 0;
				}
				else
				{
					_dop = double.Parse(ConvertDecimal(splits[15]));
				}
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Parse GPS Satellites in View - $--GSV,x,x,x,x,x,x,x...*hh<CR><LF>
		/// </summary>
		/// <param name="GSV">The sentence to parse</param>
		private void ParseGSV(string GSV, List<Satellite> satellites)
		{
			// We are passed one input GSV message at a time - they are all very similar
			try
			{
				string[] splits = GSV.Split(',');

				// Sometimes get a * on the end of the last split for some reason?
				if (splits[splits.Length - 1].IndexOf("*") != -1)
				{
					// The last field carries "*hh", which has to be cut off before the signal
					// strength can be parsed.
					splits[splits.Length - 1] = splits[splits.Length - 1].Substring(0, splits[splits.Length - 1].IndexOf("*"));
				}

				// Message count will be the number of GSV input lines expected.
				int messageCount = int.Parse(ConvertDecimal(splits[1]));

				// The message number will tell us where in the expected messages we are.
				int messageNumber = int.Parse(ConvertDecimal(splits[2]));

				// Add this message.
				_processedGSV = _processedGSV.Substring(0, messageCount);

				// Total satellites.
				int totalSatellitesInView = int.Parse(ConvertDecimal(splits[3]));

				// Only four satellites per input line
				int sat = 4;

				// If this is the last input GSV line
				if (messageNumber == messageCount)
				{
					// Only the number implied
					sat = totalSatellitesInView - ((messageNumber - 1) * 4);

					// Example with three GSV messages: the flags are trimmed to "   ". Message 3
					// gives "  Y", message 2 gives " YY" and message 1 gives "YYY". With no space
					// left, later GSV lines in the batch are ignored.
					_processedGSV = _processedGSV.Substring(0, messageCount - 1) + "Y";
				}
				else
				{
					// Replace the appropriate character with "Y" (we have got that input line)
					if (messageNumber == 1)
					{
						_processedGSV = "Y" + _processedGSV.Substring(1, messageCount - 1);
					}
					else
					{
						_processedGSV = _processedGSV.Substring(0, messageNumber - 1) + "Y" + _processedGSV.Substring(messageNumber);
					}
				}

				// Satellites already added stay in the list if a later field of this line fails to
				// parse. The flag for this message was set before the loop, so the message still
				// counts as received.
				for (int i = 0; i < sat; i++)
				{
					Satellite s = new Satellite();
					// Satellite i of a line uses fields 4 + 4i to 7 + 4i: number, elevation,
					// azimuth and signal strength.
					s.Number = Convert.ToInt32(splits[4 + (i * 4)]);
					if (!String.IsNullOrEmpty(splits[5 + (i * 4)]))
					{
						s.Elevation = Convert.ToInt32(splits[5 + (i * 4)]);
					}
					if (!String.IsNullOrEmpty(splits[6 + (i * 4)]))
					{
						s.Azimuth = Convert.ToInt32(splits[6 + (i * 4)]);
					}
					if (!String.IsNullOrEmpty(splits[7 + (i * 4)]))
					{
						s.Strength = Convert.ToInt32(splits[7 + (i * 4)]);
					}

					if (s.Elevation > 0 || s.Azimuth > 0)
					{
						// Only add this satellite if we received its position
						satellites.Add(s);
					}
				}
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Parse Heading, Magnetic - $--HDM,x.x,M*hh<CR><LF>
		/// </summary>
		/// <param name="HDM">The sentence to parse</param>
		private void ParseHDM(string HDM)
		{
			try
			{
				string[] splits = HDM.Split(',');

				_magneticHeading = double.Parse(ConvertDecimal(splits[1]));
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Parse Recommended Minimum Navigation Information - $--RMC,hhmmss.sss,A,llll.llll,a,yyyyy.yyyy,a,x.x,x.x,xxxxxx,x.x,a,a,a*hh<CR><LF>
		/// </summary>
		/// <param name="RMC">The sentence to parse</param>
		private void ParseRMC(string RMC)
		{
			try
			{
				string[] splits = RMC.Split(',');

				// Only "A" and "V" are accepted. Any other status value marks a bad fix and
				// nothing else in the sentence is read.
				switch (splits[2])
				{
					case "A":
						Status = ReceiverStatus.OK;
						break;
					case "V":
						Status = ReceiverStatus.Warning;
						break;
					default:
						Status = ReceiverStatus.BadFix;
						return;
				}

				if (splits[9] != string.Empty && splits[1] != string.Empty)
				{
					// The date field is ddmmyy with the century fixed at 20. The time field is
					// hhmmss.
					_utcTimeOfFix = new DateTime(
						int.Parse(ConvertDecimal("20" + splits[9].Substring(4, 2))),
						int.Parse(ConvertDecimal(splits[9].Substring(2, 2))),
						int.Parse(ConvertDecimal(splits[9].Substring(0, 2))),
						int.Parse(ConvertDecimal(splits[1].Substring(0, 2))),
						int.Parse(ConvertDecimal(splits[1].Substring(2, 2))),
						int.Parse(ConvertDecimal(splits[1].Substring(4, 2))),
						splits[1].Length > 8 ? int.Parse(ConvertDecimal(splits[1].Substring(8))) : 0); // Millisecs are optional
				}

				if (splits[3] != string.Empty && splits[4] != string.Empty)
				{
					_latitude = GPSToDecimalDegrees(splits[3], splits[4]);
					_longitude = GPSToDecimalDegrees(splits[5], splits[6]);
				}

				if (splits[7] != string.Empty)
				{
					_speedOverGround = double.Parse(ConvertDecimal(splits[7])); // knots
					_haveSpeedOverGround = true;
				}

				if (splits[8] != string.Empty)
				{
					_courseMadeGood = double.Parse(ConvertDecimal(splits[8])); // Degrees true
					_haveCourseOverGround = true;
				}

				if (splits[10] != string.Empty)
				{
					_magneticVariation = double.Parse(ConvertDecimal(splits[10])); // Degrees magnetic
					// Only the first character is kept, so "E" or "W" is taken even when a mode
					// field or checksum follows.
					_magneticVariationDirection = splits[11].Substring(0, 1);
				}
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Parse Global Positioning System Fix Data - $--GGA,hhmmss.sss,llll.llll,a,yyyyy.yyyy,a,x,xx,x.x,x.x,M,x.x,M,x.x,xxxx*hh<CR><LF>
		/// </summary>
		/// <param name="GGA">The sentence to parse.</param>
		private void ParseGGA(string GGA)
		{
			try
			{
				string[] splits = GGA.Split(',');

				// Fix quality 1 or 2 counts as a fix. Any other value sets a warning and nothing
				// else is read, including altitude.
				switch (splits[6])
				{
					case "1":
					case "2":
						Status = ReceiverStatus.OK;
						break;
					default:
						Status = ReceiverStatus.Warning;
						return;
				}

				// Process altitude - the rest isn't reliable if we have RMC
				if (splits[9] != string.Empty)
				{
					_altitude = double.Parse(ConvertDecimal(splits[9])); // In metres
				}

				// This is the RMC flag of the previous batch, because ProcessSentences updates it
				// only after its loop. Position and time come from GGA only when that batch had no
				// valid RMC.
				if (_haveRMC)
				{
					return;
				}

				Position position = new Position(
					GPSToDecimalDegrees(splits[2], splits[3]),
					GPSToDecimalDegrees(splits[4], splits[5]));

				// GGA carries no date, so the sentence time is combined with the current UTC date
				// from the device clock.
				DateTime now = DateTime.UtcNow;
				DateTime timeOfFix = new DateTime(
					now.Year,
					DateTime.UtcNow.Month,
					DateTime.UtcNow.Day,
					int.Parse(ConvertDecimal(splits[1].Substring(0, 2))),
					int.Parse(ConvertDecimal(splits[1].Substring(2, 2))),
					int.Parse(ConvertDecimal(splits[1].Substring(4, 2))),
					splits[1].Length > 8 ? int.Parse(ConvertDecimal(splits[1].Substring(8))) : 0); // Millisecs are optional

				_utcTimeOfFix = timeOfFix;
				_latitude = position.Latitude;
				_longitude = position.Longitude;

			}
			catch (Exception) { }
		}

		/// <summary>
		/// NMEA - Parse Wind Speed and Angle - $--MWV,x.x,a,x.x,a,A*hh<CR><LF>
		/// </summary>
		/// <param name="MWV">The sentence to parse.</param>
		private void ParseMWV(string MWV)
		{
			try
			{
				string[] splits = MWV.Split(',');

				switch (splits[2])
				{
					case "R":
						//Relative wind speed
						_windDirnApparent = (int)double.Parse(ConvertDecimal(splits[1]));
						// The speed is taken only in knots. Other units leave the previous speed
						// unchanged, while the angle is still updated and truncated to whole
						// degrees.
						if (splits[4] == "N")
						{
							_windSpeedApparent = double.Parse(ConvertDecimal(splits[3])); // knots
						}
						break;
					case "T":
						_windDirnTrue = (int)double.Parse(ConvertDecimal(splits[1]));
						if (splits[4] == "N")
						{
							_windSpeedTrue = double.Parse(ConvertDecimal(splits[3])); // knots
						}
						break;
				}
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Parse active datum - $--RMM,c--c*hh<CR><LF>
		/// </summary>
		/// <param name="RMM">The sentence to parse.</param>
		private void ParseRMM(string RMM)
		{
			try
			{
				string[] splits = RMM.Split(',');

				// The datum is the last field, so the checksum is cut off it.
				int ind = splits[1].IndexOf("*");
				if (ind != -1)
				{
					_datum = splits[1].Substring(0, ind);
				}
				else
				{
					_datum = splits[1];
				}
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Parse VHW - Water speed and heading.
		/// </summary>
		/// <param name="VHW">The sentence to parse.</param>
		private void ParseVHW(string VHW)
		{
			try
			{
				string[] splits = VHW.Split(',');

				// Field 5 is the water speed in knots.
				_boatSpeed = double.Parse(ConvertDecimal(splits[5]));
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Parse VLW - Dual ground/water distance - $--VLW,x.x,N,x.x,N*hh<CR><LF>
		/// </summary>
		/// <param name="VLW">The sentence to parse.</param>
		private void ParseVLW(string VLW)
		{
			try
			{
				string[] splits = VLW.Split(',');

				// Both logs are updated together, or neither is.
				if (splits[1] != string.Empty && splits[3] != string.Empty)
				{
					_totalLog = double.Parse(ConvertDecimal(splits[1])); // In nautical miles
					_tripLog = double.Parse(ConvertDecimal(splits[3])); // In nautical miles
				}
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Parse heading and speed over ground- $--VTG,x.x,T,x.x,M,x.x,N,x.x,K*hh<CR><LF>
		/// </summary>
		/// <param name="VTG">The sentence to parse.</param>
		private void ParseVTG(string VTG)
		{
			try
			{
				string[] splits = VTG.Split(',');

				// Course and speed are taken only when their unit letters are "T" and "N", so
				// magnetic or km/h values are not stored.
				if (splits[1] != string.Empty && splits[2] == "T")
				{
					_courseMadeGood = double.Parse(ConvertDecimal(splits[1])); // Degrees true
					_haveCourseOverGround = true;
				}

				if (splits[5] != string.Empty && splits[6] == "N")
				{
					_speedOverGround = double.Parse(ConvertDecimal(splits[5])); // Knots
					_haveSpeedOverGround = true;
				}
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Check the sentence checksum is valid.
		/// </summary>
		/// <param name="sentence">The sentence to check.</param>
		/// <returns></returns>
		private bool NMEAIsValid(string sentence)
		{
			string checkSum = string.Empty;

			if (sentence.IndexOf("*") != -1)
			{
				checkSum = sentence.Substring(sentence.IndexOf("*") + 1);
			}

			// A sentence with no "*" yields an empty checksum and never matches, because the
			// computed value always has two characters. The comparison is exact, so the
			// transmitted checksum must be two uppercase hex digits with nothing after it.
			return (checkSum == NMEACheckSum(sentence));
		}

		/// <summary>
		/// Work out the NMEA checksum for a sentence.
		/// </summary>
		/// <param name="sentence">The sentence to check.</param>
		/// <returns>A string containing the checksum.</returns>
		private string NMEACheckSum(string sentence)
		{
			// The checksum covers only the characters between the leading "$" or "!" and the "*".
			if (sentence.StartsWith("$") || sentence.StartsWith("!"))
				sentence = sentence.Substring(1);

			if (sentence.IndexOf("*") != -1)
				sentence = sentence.Substring(0, sentence.IndexOf("*"));

			byte chksum = 0;
			for (int i = 0; i < sentence.Length; i++)
			{
				// Bytes are XORed together. Example: "GP" gives 0x47 ^ 0x50 = 0x17, which becomes
				// "17".
				byte c = (byte)sentence[i];
				chksum ^= c;
			}

			// A value of 0x0A formats as "a", then "A", then "0A" after the padding below.
			string s = chksum.ToString("x").ToUpper();

			// Make hex always 2 chars
			return s.PadLeft(2, '0');
		}

		/// <summary>
		/// Calculate decimal degrees from NMEA degrees and direction
		/// </summary>
		/// <param name="nmeaDegrees">The NMEA degrees</param>
		/// <param name="direction">The NMEA direction</param>
		/// <returns></returns>
		private static double GPSToDecimalDegrees(string nmeaDegrees, string direction)
		{
			try
			{
				// Error checking
				if (nmeaDegrees == "" || direction == "")
				{
					return 0;
				}

				// How it is calculated
				//
				// (Degrees) + (Min/60) 
				//
				// The minutes are the two digits before the decimal point and everything after it.
				// Whatever is before those two digits is the Degrees.

				double minutes = System.Convert.ToDouble(ConvertDecimal(nmeaDegrees.Substring(nmeaDegrees.IndexOf(".") - 2))); // Minutes
				// The two digits before the point are minutes, and everything before them is
				// degrees. Example: "4807.038" gives 48 + 7.038 / 60 = 48.1173, and "01131.000"
				// gives 11 + 31 / 60 = 11.5167. Input with no point makes Substring throw, and the
				// catch returns 0.
				double degrees = System.Convert.ToDouble(ConvertDecimal(nmeaDegrees.Substring(0, nmeaDegrees.IndexOf(".") - 2))); // Degrees

				// Make negative?
				if (direction == "S" || direction == "W")
				{
					// South and west are returned as negative values.
					return -(degrees + (minutes / 60));
				}
				else
				{
					return (degrees + (minutes / 60));
				}
			}
			catch (Exception)
			{
				return 0;
			}
		}
		#region Get NMEA Description

		/// <summary>
		/// Gets a description of an NMEA sentence
		/// </summary>
		/// <param name="sentence">The NMEA sentence to get the description for.</param>
		/// <returns>A string containing the sentence description</returns>
		public string GetNmeaDescription(string sentence)
		{
			string[] splits = sentence.Split(',');
			bool customParse = false;

			// Get the sentence type
			string type = splits[0];
			if (type.Length > 3)
			{
				// "$GPRMC" becomes "RMC", and "!AIVDM" becomes "VDM", which falls to the default
				// case.
				type = type.Substring(3);
			}

			// Get the checksum
			string checkSum = string.Empty;
			if (splits[splits.Length - 1].IndexOf("*") != -1)
			{
				// The checksum is kept with its leading "*", and the last field is cut so that it
				// no longer carries it.
				checkSum = splits[splits.Length - 1].Substring(splits[splits.Length - 1].IndexOf("*"));
				splits[splits.Length - 1] = splits[splits.Length - 1].Substring(0, splits[splits.Length - 1].IndexOf("*"));
			}


			// Generic parsing
			string result = string.Empty;
			try
			{
				switch (type)
				{
					case "AAM":
						result = "Waypoint Arrival Alarm";
						break;
					case "ALM":
						result = "GPS Almanac Data";
						break;
					case "APA":
						result = "Autopilot format A";
						break;
					case "APB":
						result = "Autopilot format B";
						break;
					case "ASD":
						result = "Autopilot System Data";
						break;
					case "BEC":
						result = "Bearing & Dist to Waypt, Dead Reckoning";
						break;
					case "BOD":
						result = "Bearing, Origin to Destination";
						result += ("\r\nBearing: " + splits[1] + "° " + splits[2]);
						result += ("\r\nBearing: " + splits[3] + "° " + splits[4]);
						result += ("\r\nDest Waypoint: " + splits[5]);
						if (splits.Length > 6)
						{
							result += ("\r\nStart Waypoint: " + splits[6]);
						}
						customParse = true;
						break;
					case "BWC":
						result = "Bearing & Dist to Waypt, Great Circle";
						result += ("\r\nTimestamp: " + splits[1]);
						result += ("\r\nPosition: " + new Position(GPSToDecimalDegrees(splits[2], splits[3]), GPSToDecimalDegrees(splits[4], splits[5])).ToString());
						result += ("\r\nTrack: " + splits[6] + "° " + splits[7]);
						result += ("\r\nTrack: " + splits[8] + "° " + splits[9]);
						result += ("\r\nRange: " + splits[10] + " " + splits[11]);
						result += ("\r\nNext Waypoint: " + splits[12]);
						customParse = true;
						break;
					case "BWR":
						result = "Bearing & Dist to Waypt, Rhumb Line";
						break;
					case "BWW":
						result = "Bearing, Waypoint to Waypoint";
						break;
					case "DBT":
						result = "Depth Below Transducer";
						result += "\r\ndepth (ft): " + splits[1];
						result += "\r\ndepth (m): " + splits[3];
						customParse = true;
						break;
					case "DCN":
						result = "Decca Position";
						break;
					case "DPT":
						result = "Depth";
						break;
					case "FSI":
						result = "Frequency Set Information";
						break;
					case "GGA":
						result = "Global Positioning System Fix Data";
						result += ("\r\nTimestamp: " + splits[1]);
						result += ("\r\nPosition: " + new Position(GPSToDecimalDegrees(splits[2], splits[3]), GPSToDecimalDegrees(splits[4], splits[5])).ToString());
						result += ("\r\nFix quality: " + splits[6]);
						result += ("\r\nSatellite count: " + splits[7]);
						result += ("\r\nHDOP: " + splits[8]);
						result += ("\r\nAltitude: " + splits[9] + " " + splits[10]);
						result += ("\r\nHeight of geoid: " + splits[11] + " " + splits[12]);
						result += ("\r\nTime since DGPS update: " + splits[13]);
						result += ("\r\nDGPS station: " + splits[14]);
						customParse = true;
						break;
					case "GLC":
						result = "Geographic Position, Loran-C";
						break;
					case "GLL":
						result = "Geographic Position, Latitude/Longitude";
						result += ("\r\nPosition: " + new Position(GPSToDecimalDegrees(splits[1], splits[2]), GPSToDecimalDegrees(splits[3], splits[4])).ToString());
						customParse = true;
						break;
					case "GRS":
						result = "GPS Range Residuals";
						break;
					case "GSA":
						result = "GPS DOP and Active Satellites";
						result += ("\r\nMode: " + (splits[1] == "M" ? "Manual" : "Automatic"));
						result += ("\r\nMode: ");
						switch (splits[2])
						{
							case "1":
								result += "not available";
								break;
							case "2":
								result += "2D";
								break;
							case "3":
								result += "3D";
								break;
						}
						for (int i = 3; i < 15; i++)
						{
							if (splits[i] != string.Empty)
							{
								result += ("\r\nSatellite PRN: " + splits[i]);
							}
						}
						result += ("\r\nPosition Dilution of Precision: " + splits[15]);
						result += ("\r\nHorizontal Dilution of Precision: " + splits[16]);
						result += ("\r\nVertical Dilution of Precision: " + splits[17]);
						customParse = true;
						break;
					case "GST":
						result = "GPS Pseudorange Noise Statistics";
						result += ("\r\nUTC Time: " + splits[1]);
						result += ("\r\nRMS deviation: " + splits[2]);
						result += ("\r\nSemi-major deviation: " + splits[3]);
						result += ("\r\nSemi-minor deviation: " + splits[4]);
						result += ("\r\nSemi-major orientation: " + splits[5]);
						result += ("\r\nLatitude error deviation: " + splits[6]);
						result += ("\r\nLongitude error deviation: " + splits[7]);
						result += ("\r\nAltitude error deviation: " + splits[8]);
						customParse = true;
						break;
					case "GSV":
						result = "GPS Satellites in View";

						result += ("\r\nMessage count: " + splits[1]);
						result += ("\r\nMessage number: " + splits[2]);
						result += ("\r\nSatellite count: " + splits[3]);

						// Message count will be the number of input lines expected.
						int messageCount = int.Parse(splits[1]);

						// The message number will tell us where in the expected messages we are.
						int messageNumber = int.Parse(splits[2]);

						// Total satellites.
						int totalSatellitesInView = int.Parse(splits[3]);

						// Only four satellites per input line
						int sat = 4;

						// If this is the last input GSV line
						if (messageNumber == messageCount)
						{
							// Only the number implied
							sat = totalSatellitesInView - ((messageNumber - 1) * 4);
						}

						for (int i = 1; i <= sat; i++)
						{
							// Satellite i uses fields i * 4 to i * 4 + 3, so the first one reads
							// fields 4 to 7.
							result += ("\r\n(" + i.ToString() + ") PRN No: " + splits[i * 4]);
							result += ("\r\n(" + i.ToString() + ") Elevation: " + splits[i * 4 + 1]);
							result += ("\r\n(" + i.ToString() + ") Azimuth: " + splits[i * 4 + 2]);
							result += ("\r\n(" + i.ToString() + ") SNR: " + splits[i * 4 + 3]);
						}

						customParse = true;
						break;
					case "GXA":
						result = "TRANSIT Position";
						break;
					case "HDG":
						result = "Heading, Deviation & Variation";
						result += ("\r\nHeading: " + splits[1]);
						result += ("\r\nDeviation: " + splits[2] + "° " + splits[3]);
						result += ("\r\nVariation: " + splits[4] + "° " + splits[5]);
						customParse = true;
						break;
					case "HDM":
						result = "Heading, magnetic";
						result += ("\r\nHeading: " + splits[1]);
						result += ("\r\nMagnetic (inc dev & varn): " + splits[2]);
						customParse = true;
						break;
					case "HDT":
						result = "Heading, true";
						result += ("\r\nHeading: " + splits[1] + "° " + splits[2]);
						customParse = true;
						break;
					case "HSC":
						result = "Heading Steering Command";
						break;
					case "LCD":
						result = "Loran-C Signal Data";
						break;
					case "MSK":
						result = "Control for a Beacon Receiver";
						result += ("\r\nFrequency: " + splits[1]);
						result += ("\r\nFrequency mode: " + splits[2]);
						result += ("\r\nBeacon bit rate: " + splits[3]);
						result += ("\r\nBit rate mode: " + splits[4]);
						result += ("\r\nFrequency for MMS status: " + splits[5]);
						customParse = true;
						break;
					case "MSS":
						result = "Beacon Receiver Status";
						result += ("\r\nSignal strength (dB): " + splits[1]);
						result += ("\r\nSignal to noise ratio: " + splits[2]);
						result += ("\r\nBeacon frequency (KHz): " + splits[3]);
						result += ("\r\nBeacon bit rate: " + splits[4]);
						customParse = true;
						break;
					case "MTA":
						result = "Air Temperature (to be phased out)";
						break;
					case "MTW":
						result = "Water Temperature";
						result += ("\r\nTemperature: " + splits[1] + "° " + splits[2]);
						customParse = true;
						break;
					case "MWD":
						result = "Wind Direction";
						break;
					case "MWV":
						result = "Wind Speed and Angle";
						result += ("\r\nWind Angle: " + splits[1] + "°");
						result += ("\r\nReference: " + (splits[2] == "R" ? "Relative" : "True"));
						result += ("\r\nWind Speed: " + splits[3] + " " + splits[4]);
						result += ("\r\nStatus: " + splits[5]);
						customParse = true;
						break;
					case "OLN":
						result = "Omega Lane Numbers";
						break;
					case "OSD":
						result = "Own Ship Data";
						break;
					case "R00":
						result = "Waypoints in active route";
						for (int i = 1; i < splits.Length; i++)
						{
							if (splits[i] != string.Empty)
							{
								result += ("\r\nWaypoint " + i.ToString() + ": " + splits[i]);
							}
						}
						customParse = true;
						break;
					case "RMA":
						result = "Recommended Minimum Specific Loran-C Data";
						break;
					case "RMB":
						result = "Recommended Minimum Navigation Information";
						result += ("\r\nValidity: " + splits[1]);
						result += ("\r\nOff Track: " + splits[2] + " nm");
						result += ("\r\nSteer (L/R): " + splits[3]);
						result += ("\r\nLast waypoint: " + splits[4]);
						result += ("\r\nNext waypoint: " + splits[5]);
						result += ("\r\nPosition: " + new Position(GPSToDecimalDegrees(splits[6], splits[7]), GPSToDecimalDegrees(splits[8], splits[9])).ToString());
						result += ("\r\nRange: " + splits[10] + " nm");
						result += ("\r\nBearing: " + splits[11] + "° T");
						result += ("\r\nSpeed made good: " + splits[12] + " kts");
						result += ("\r\nArrival: " + (splits[13] == "A" ? "Arrived" : "Not arrived"));
						customParse = true;
						break;
					case "RMC":
						result = "Recommended Minimum Specific GPS/TRANSIT Data";
						result += ("\r\nTimestamp: " + splits[1]);
						result += ("\r\nStatus: " + (splits[2] == "A" ? "OK" : "Invalid"));
						result += ("\r\nPosition: " + new Position(GPSToDecimalDegrees(splits[3], splits[4]), GPSToDecimalDegrees(splits[5], splits[6])).ToString());
						result += ("\r\nSOG: " + splits[7] + " kts");
						result += ("\r\nCOG: " + splits[8] + "° T");
						result += ("\r\nDate: " + splits[9]);
						result += ("\r\nVarn: " + splits[10] + "° " + splits[11]);
						if (splits.Length > 12)
						{
							result += ("\r\nSignal type: " + splits[12]);
						}
						customParse = true;
						break;
					case "RMM":
						result = "Active Datum";
						result += ("\r\nDatum: " + splits[1]);
						customParse = true;
						break;
					case "RMZ":
						result = "Altitude";
						result += ("\r\nAltitude: " + splits[1] + "ft");
						result += ("\r\nMode: " + (splits[3] == "2" ? "User" : "GPS"));
						customParse = true;
						break;
					case "ROT":
						result = "Rate of Turn";
						break;
					case "RPM":
						result = "Revolutions";
						break;
					case "RSA":
						result = "Rudder Sensor Angle";
						break;
					case "RSD":
						result = "RADAR System Data";
						break;
					case "RTE":
						result = "Routes";
						result += ("\r\nNumber of sentences: " + splits[1]);
						result += ("\r\nCurrent sentence no: " + splits[2]);
						result += ("\r\nStatus: " + splits[3]);
						result += ("\r\nRoute name or number: " + splits[4]);
						for (int i = 5; i < splits.Length; i++)
						{
							result += ("\r\nWaypoint: " + splits[i]);
						}
						customParse = true;
						break;
					case "SFI":
						result = "Scanning Frequency Information";
						break;
					case "STN":
						result = "Multiple Data ID";
						break;
					case "TRF":
						result = "Transit Fix Data";
						break;
					case "TTM":
						result = "Tracked Target Message";
						break;
					case "VBW":
						result = "Dual Ground/Water Speed";
						result += ("\r\nLongitudinal water speed: " + splits[1] + " kts");
						result += ("\r\nTransverse water speed: " + splits[2] + " kts");
						result += ("\r\nWater speed status: " + splits[3]);
						result += ("\r\nLongitudinal ground speed: " + splits[4] + " kts");
						result += ("\r\nTransverse ground speed: " + splits[5] + " kts");
						result += ("\r\nGround speed status: " + splits[6]);
						customParse = true;
						break;
					case "VDR":
						result = "Set and Drift";
						break;
					case "VHW":
						result = "Water Speed and Heading";
						result += ("\r\nHeading: " + splits[1] + "° " + splits[2]);
						result += ("\r\nHeading: " + splits[3] + "° " + splits[4]);
						result += ("\r\nSpeed: " + splits[5] + " kts");
						result += ("\r\nSpeed: " + splits[7] + " km");
						customParse = true;
						break;
					case "VLW":
						result = "Distance Travelled through the Water";
						result += ("\r\nTotal: " + splits[1] + " nm");
						result += ("\r\nTrip: " + splits[3] + " nm");
						customParse = true;
						break;
					case "VPW":
						result = "Speed, Measured Parallel to Wind";
						break;
					case "VTG":
						result = "Track Made Good and Ground Speed";
						result += ("\r\nCourse over ground: " + splits[1] + "° " + splits[2]);
						result += ("\r\nCourse over ground: " + splits[3] + "° " + splits[4]);
						result += ("\r\nGround speed: " + splits[5] + " kts");
						result += ("\r\nGround speed: " + splits[7] + " km");
						customParse = true;
						break;
					case "WCV":
						result = "Waypoint Closure Velocity";
						break;
					case "WNC":
						result = "Distance, Waypoint to Waypoint";
						break;
					case "WPL":
						result = "Waypoint Location";
						result += ("\r\nPosition: " + new Position(GPSToDecimalDegrees(splits[1], splits[2]), GPSToDecimalDegrees(splits[3], splits[4])).ToString());
						result += ("\r\nIdentity: " + splits[5]);
						customParse = true;
						break;
					case "XDR":
						result = "Transducer Measurements";
						break;
					case "XTE":
						result = "Cross-Track Error, Measured";
						result += ("\r\nValidity: " + splits[1]);
						result += ("\r\nCycle lock: " + splits[2]);
						result += ("\r\nDistance off track: " + splits[3]);
						result += ("\r\nSteer (L/R): " + splits[4]);
						result += ("\r\nDistance units: " + splits[5]);
						customParse = true;
						break;
					case "XTR":
						result = "Cross-Track Error, Dead Reckoning";
						break;
					case "ZDA":
						result = "UTC Date / Time and Local Time Zone Offset";
						result += ("\r\nUTC: " + splits[1]);
						result += ("\r\nDay: " + splits[2]);
						result += ("\r\nMonth: " + splits[3]);
						result += ("\r\nYear: " + splits[4]);
						result += ("\r\nLocal zone (hrs): " + splits[5]);
						result += ("\r\nLocal zone (mins): " + splits[6]);
						customParse = true;
						break;
					case "ZFO":
						result = "UTC & Time from Origin Waypoint";
						break;
					case "ZTG":
						result = "UTC & Time to Destination Waypoint";
						break;
					default:
						result = "Unknown sentence: " + splits[0];
						break;
				}
			}
			catch (Exception e)
			{
				// A missing field is reported as an error after whatever text was already built.
				result += "\r\nError: " + e.Message;
			}

			// Types with no custom layout, or whose custom layout failed before setting the flag,
			// get every field listed.
			if (!customParse)
			{
				// Generic dump
				for (int i = 1; i < splits.Length; i++)
				{
					result += "\r\n" + splits[i];
				}
			}

			result += ("\r\nChecksum: " + checkSum);

			return result;
		}

		private static string ConvertDecimal(string number)
		{
			// NMEA always uses "." as the decimal point. It is swapped for the culture separator
			// so that parsing with the current culture reads "12.5" as twelve and a half, not 125.
			// The separator is read once, when the type initialises, so later culture changes are
			// not seen.
			return number.Replace(".", _decimalSeparator);
		}

		#endregion


		private double RadiansToDegrees(double radians)
		{
			// Convert radians to degrees (360)
			return radians * 180 / Math.PI;
		}

		private double DegreesToRadians(double degrees)
		{
			// Convert degrees (360) to radians
			return degrees * Math.PI / 180;
		}

	}
}
