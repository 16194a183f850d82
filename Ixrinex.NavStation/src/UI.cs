/*
 * Serves as the application's static entry point and shared dialog host. Main sets the framework's
 * application settings, builds the main form and hands it to the framework's StartUp, then
 * releases the cached dialogs and GPS link once StartUp returns. Each Select method creates one
 * picker form for its kind on first use and reuses it afterwards, returning the chosen item only
 * when the dialog closes with Yes. The two GPS upload methods first call StartGarminGps, which
 * checks registration, receiver type and user confirmation and puts a new Garmin receiver in the
 * shared _gps field; each upload then casts _gps to Garmin, sends its data and clears the field.
 */
using System;
using System.Collections;
using Brarira.Framework;
using Brarira.Framework.Forms;
using WinForms = System.Windows.Forms;
using Ixrinex.NavStation.Forms;
using Ixrinex.Gps;

namespace Ixrinex.NavStation
{
	public class UI
	{
		//Global Forms
		private static Ixrinex.NavStation.Forms.Main _main;
		/// <summary>
		/// Each picker is created by its Select method on first use and kept for later calls;
		/// Dispose releases whichever were created.
		/// </summary>
		private static Forms.Select _selectPort;
		private static Forms.Select _selectWaypoint;
		private static Forms.Select _selectRoute;
		private static Forms.Select _selectChart;
		private static Forms.Calendar _selectDate;
		/// <summary>
		/// Shared receiver, set through the Gps property or replaced by StartGarminGps; both upload
		/// methods set it to null after every send attempt.
		/// </summary>
		private static IGps _gps;
		
		public static void Main()
		{
			Brarira.Framework.Application.ProductId = 15;
			Brarira.Framework.Application.Company = "Ixrinex";
			Brarira.Framework.Application.Title = "NavStation";
			Brarira.Framework.Application.DatabasePassword = "<database-password>";
			Brarira.Framework.Application.RequiresYear = true;

			Brarira.Framework.Application.Disclaimer = 
				"This product is intended to be used as a passage planning and secondary navigation " +
				"aid.  It is not intended as a replacement for paper charts and/or " +
				"tide tables.  \r\n\r\n" +

				"The computations are derived from published constants and predicted " +
				"astronomical orbits, and the results are to be considered approximate.  \r\n\r\n" +

				"It is the user's responsibility to validate the results of any computation " +
				"produced by this product before making use of such results. \r\n\r\n" +

				"The authors and distributors accept no responsibility or liability whatsoever " +
				"from the use of this product.\r\n\r\n" +

				"Unauthorised copying or distribution of this program or any parts thereof " +
				"(including the data contained within it) is strictly prohibited under U.K. and international " +
				"law and WILL result in criminal proceedings to the maximum permitted under such law.  \r\n\r\n" +

				"Tidal information for U.K. ports is reproduced with the permission of the Hydrographic Office of the " +
				"United Kingdom and the Controller of Her Majesty's Stationary Office, under " +
				"license number HO1227, © Crown Copyright\r\n" +
				"Tidal information for Dutch ports is reproduced with the permission of Rijkswaterstaat, Netherlands " +
				"(analysis timespan 1995 - 1998).\r\n\r\n" +
				"WARNING: No National Hydrographic Office has verified the information in " +
				"this product and none accept liability for the accuracy of the reproduction or any " +
				"modifications made thereafter.  No National Hydrographic Office warrants that this " +
				"product satisfies national or international regulations regarding the use of the " +
				"appropriate products for navigation.\r\n\r\n" +
				"© Alan Merrow 2002-4.\r\n" +
				"website: \t" + "www.tideplanner.example" + "\r\n" +
				"email: \t" + "support@tideplanner.example";
			
			
			// Kept in a field because every Select method reaches its InputPanel.
			_main = new Ixrinex.NavStation.Forms.Main();

			Brarira.Framework.Application.StartUp(_main);
			
			// Called once StartUp returns, so the cached forms and any GPS link are released at
			// the end of Main.
			Dispose();
		}

		/// <summary>
		/// Each form is null-checked because only dialogs that were actually opened exist. The
		/// receiver is stopped before it is disposed, and the field is cleared so a second call
		/// skips it.
		/// </summary>
		public static void Dispose()
		{
			if(_selectDate != null)
				_selectDate.Dispose();
			
			if(_selectPort != null)
				_selectPort.Dispose();
    			
			if(_selectWaypoint != null)
				_selectWaypoint.Dispose();			

			if(_selectRoute != null)
				_selectRoute.Dispose();

			if(_selectChart != null)
				_selectChart.Dispose();

			if(_gps != null)
			{
				_gps.Stop();
				_gps.Dispose();
				_gps = null;
			}
		}
		
		public static DateTime SelectDate()
		{
			if(_selectDate == null)
				_selectDate = new Calendar();
			
			// Only Yes counts as a choice; any other result returns DateTime.MinValue, which
			// callers must read as no date picked.
			if(_selectDate.ShowDialog() == WinForms.DialogResult.Yes)
				return _selectDate.Date;
			else
				return DateTime.MinValue;
		}
		
		public static Port SelectPort()
		{
			// The parameterless overloads pass true, so adding new entries is allowed by default.
			return SelectPort(true);
		}
		
		public static Port SelectPort(bool allowNew)
		{
			WinForms.Cursor.Current = WinForms.Cursors.WaitCursor;
			// Uses _main, so the pickers may only be called after Main has created the main form;
			// before that _main is null and this line throws.
			_main.InputPanel.Enabled = false;
			if(_selectPort == null)
				_selectPort = new Select(Function.Ports);
			
			// Set on every call because the reused form would otherwise keep the value from the
			// previous call.
			_selectPort.AllowNew = allowNew;
			// Any result other than Yes gives null; Item is cast to Port to match the
			// Function.Ports list the form was built with.
			if(_selectPort.ShowDialog() == WinForms.DialogResult.Yes)
				return (Port)_selectPort.Item;
			else
				return null;						
		}
		public static Waypoint SelectWaypoint()
		{
			return SelectWaypoint(true);
		}

		public static Waypoint SelectWaypoint(bool allowNew)
		{
			WinForms.Cursor.Current = WinForms.Cursors.WaitCursor;
			_main.InputPanel.Enabled = false;
			if (_selectWaypoint == null)
				_selectWaypoint	= new Select(Function.Waypoints);

			// Reset each time for the same reason as in SelectPort.
			_selectWaypoint.AllowNew = allowNew;
			if (_selectWaypoint.ShowDialog() == WinForms.DialogResult.Yes)
				return (Waypoint)_selectWaypoint.Item;
			else
				return null;
		}

		public static Route SelectRoute()
		{
			return SelectRoute(true);
		}

		public static Route SelectRoute(bool allowNew)
		{
			WinForms.Cursor.Current = WinForms.Cursors.WaitCursor;
			_main.InputPanel.Enabled = false;
			if (_selectRoute == null)
				_selectRoute = new Select(Function.Routes);
			
			_selectRoute.AllowNew = allowNew;
			// Returns null unless the dialog closes with Yes.
			if(_selectRoute.ShowDialog() == WinForms.DialogResult.Yes)
				return (Route)_selectRoute.Item;
			else
				return null;
		}

		public static Chart SelectChart()
		{
			return SelectChart(true);
		}
        
		public static Chart SelectChart(bool allowNew)
		{
			WinForms.Cursor.Current = WinForms.Cursors.WaitCursor;
			_main.InputPanel.Enabled = false;
			if (_selectChart == null)
				_selectChart = new Select(Function.Charts);

			_selectChart.AllowNew = allowNew;
			// Item is cast to Chart, matching the Function.Charts list given to the form.
			if (_selectChart.ShowDialog() == WinForms.DialogResult.Yes)
				return (Chart)_selectChart.Item;
			else
				return null;
		}

		public static IGps Gps
		{
			get
			{
				return UI._gps;
			}
			set
			{
				UI._gps = value;
			}
		}
        
		public static void SendWaypointToGps(Waypoint waypoint)
		{
			//check for Garmin GPS
			if (!StartGarminGps()) return;
			
			WinForms.Cursor.Current = WinForms.Cursors.WaitCursor;
			
			// The application's waypoint is copied field by field into the GPS library's own
			// Waypoint type, with IconType converted to int.
			Ixrinex.Gps.Waypoint wp = new Ixrinex.Gps.Waypoint();
			wp.Code = waypoint.Code;
			wp.Latitude = waypoint.Position.Latitude;
			wp.Longitude = waypoint.Position.Longitude;
			wp.Name = waypoint.Name;
			wp.IconType = (int)waypoint.IconType;
			try
			{
				// SendWaypoints takes a list, so the single waypoint goes into a one-item
				// ArrayList.
				ArrayList wps = new ArrayList();
				wps.Add(wp);
				((Garmin)_gps).SendWaypoints(wps);
			}
			catch(ApplicationException ex)
			{
				// Only ApplicationException is caught and shown as a warning; any other exception
				// type reaches the caller after the finally block runs.
				WinForms.MessageBox.Show(
					ex.Message,
					Brarira.Framework.Application.Title, 
					WinForms.MessageBoxButtons.OK, 
					WinForms.MessageBoxIcon.Warning, 
					WinForms.MessageBoxDefaultButton.Button1);
			}
			finally
			{
				// Runs whether or not the send succeeded, so each upload gets a fresh receiver
				// from StartGarminGps.
				_gps = null;
			}							

			WinForms.Cursor.Current = WinForms.Cursors.Default;
		}

		public static void SendRouteToGps(Route route)
		{
			//check for Garmin GPS
			if (!StartGarminGps()) return;

			WinForms.Cursor.Current = WinForms.Cursors.WaitCursor;
			
			// SendRoutes takes a list of routes; here it holds just this one.
			ArrayList routes = new ArrayList();
			Ixrinex.Gps.Route r = new Ixrinex.Gps.Route();
			r.Number = route.Number;
			r.Name = route.Name;

			routes.Add(r);

			Ixrinex.Gps.Waypoint wp;
			// Each route waypoint copies code, position and name; unlike SendWaypointToGps, no
			// icon type is copied.
			foreach (Waypoint w in route.Waypoints)
			{
				wp = new Ixrinex.Gps.Waypoint();
				wp.Code = w.Code;
				wp.Latitude = w.Position.Latitude;
				wp.Longitude = w.Position.Longitude;
				wp.Name = w.Name;
				r.Waypoints.Add(wp);
			}

			try
			{
				((Garmin)_gps).SendRoutes(routes);
			}
			catch (ApplicationException ex)
			{
				WinForms.MessageBox.Show(
					ex.Message,
					Brarira.Framework.Application.Title, 
					WinForms.MessageBoxButtons.OK, 
					WinForms.MessageBoxIcon.Warning, 
					WinForms.MessageBoxDefaultButton.Button1);
			}
			finally
			{
				_gps = null;
			}							

			WinForms.Cursor.Current = WinForms.Cursors.Default;
		}

		/// <summary>
		/// Runs four checks in order: registration, configured receiver type, the user's
		/// confirmation of the interface setting, and permission to stop a running connection. It
		/// returns false at the first that fails, after that check's own message box. Only when all
		/// pass does it replace _gps with a new Garmin on the configured port.
		/// </summary>
		public static bool StartGarminGps()
		{
			if (!Brarira.Framework.Application.IsNavStationRegistered(NavStationProduct.Gps))
			{
				WinForms.MessageBox.Show(
					"You must have registered the GPS module to use this function.",
					Brarira.Framework.Application.Title, 
					WinForms.MessageBoxButtons.OK, 
					WinForms.MessageBoxIcon.Warning, 
					WinForms.MessageBoxDefaultButton.Button1);
				return false;
			}

			if (Settings.GpsType != NavStation.GpsType.Garmin)
			{
				WinForms.MessageBox.Show(
					"You must have a Garmin GPS to use this function.",
					Brarira.Framework.Application.Title, 
					WinForms.MessageBoxButtons.OK, 
					WinForms.MessageBoxIcon.Warning, 
					WinForms.MessageBoxDefaultButton.Button1);
				return false;
			}

			if (WinForms.MessageBox.Show(
				"Please confirm that the GPS interface is set to GRMN/GRMN.",
					Brarira.Framework.Application.Title, 
					WinForms.MessageBoxButtons.OKCancel, 
					WinForms.MessageBoxIcon.Warning, 
					WinForms.MessageBoxDefaultButton.Button1) ==
					WinForms.DialogResult.Cancel)
			{
				return false;
			}

			// The prompt appears only for a receiver that exists and is not Off; if the user
			// agrees, it is stopped and then replaced below.
			if (_gps != null && _gps.Status != ReceiverStatus.Off)
			{
				if (WinForms.MessageBox.Show(
					"The existing GPS connection will be stopped." +
					"\nDo you want to continue?",
					Brarira.Framework.Application.Title, 
					WinForms.MessageBoxButtons.OKCancel, 
					WinForms.MessageBoxIcon.Question, 
					WinForms.MessageBoxDefaultButton.Button1) ==
					WinForms.DialogResult.Cancel)
				{
					return false;
				}
				_gps.Stop();
			}

			// The new receiver is given only its CommPort here; this method calls nothing to start
			// it.
			_gps = new Garmin();
			_gps.CommPort = Settings.GpsCommPort;

			return true;
		}
	}
}
