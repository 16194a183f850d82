using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;
using Ixrinex.GeoScout;
using Brarira.Framework;
using Ixrinex.Gps;

namespace Ixrinex.GeoScout
{
	#region FavouriteLocation
    /// <summary>
    /// Favourite location class for getting and saving FavouriteLocation objects.
    /// </summary>
    public class FavouriteLocation
    {
        private int _id;
        private string _name;
        private Position _position;
        private bool _isDefault;
        private bool _isActive;

        /// <summary>
        /// Constructor for an empty FavouriteLocation.
        /// </summary>
        public FavouriteLocation()
        {
            BlankProperties();
        }

        /// <summary>
        /// Constructor which gets FavouriteLocation from Id.
        /// </summary>
        /// <param name="id"></param>
        public FavouriteLocation(int id)
        {
            BlankProperties();

            // An id of -1 is the "not saved" marker, so it produces a blank object without
            // touching the database. Save relies on the same -1 to choose insert over update.
            if (id == -1)
                return;

            Data data = Program.GetProgramData();
            using (DbCommand cmd = data.SQLCommand(SQL.GetFavouriteLocation()))
            {
                data.AddParameter(cmd, SQLVar.Id, id);
                // Both parameters are always supplied. The one not used for the lookup is passed
                // as DBNull.
                data.AddParameter(cmd, SQLVar.Name, DBNull.Value);

                DbDataReader rdr = data.ExecuteSPReader(cmd);

                // When no row matches, the fields are blanked again and DataNotFoundException is
                // thrown. The reader is closed first because the throw skips the close below.
                if (!rdr.Read())
                {
                    rdr.Close();
                    rdr.Dispose();

                    BlankProperties();
                    throw new DataNotFoundException(SQLVar.Error.Text.RecordNotFound);
                }

                GetDBValues(rdr);

                rdr.Close();
                rdr.Dispose();
            }
        }

        /// <summary>
        /// GeoScout FavouriteLocation constructor. Gets a FavouriteLocation object from its name.
        /// </summary>
        /// <param name="name"></param>
        public FavouriteLocation(string name)
        {
            BlankProperties();

            Data data = Program.GetProgramData();
            using (DbCommand cmd = data.SQLCommand(SQL.GetFavouriteLocation()))
            {
                data.AddParameter(cmd, SQLVar.Id, DBNull.Value);
                data.AddParameter(cmd, SQLVar.Name, name);

                DbDataReader rdr = data.ExecuteSPReader(cmd);

                if (!rdr.Read())
                {
                    rdr.Close();
                    rdr.Dispose();

                    BlankProperties();
                    throw new DataNotFoundException(SQLVar.Error.Text.RecordNotFound);
                }

                GetDBValues(rdr);

                rdr.Close();
                rdr.Dispose();
            }
        }

        /// <summary>
        /// GeoScout FavouriteLocation constructor. Gets a FavouriteLocation object using data reader.
        /// </summary>
        /// <param name="reader">Data reader result from a get FavouriteLocations query.</param>
        internal FavouriteLocation(DbDataReader reader)
        {
            // Blanking first means any field that GetDBValues does not set keeps its default. The
            // reader must already be positioned on a row.
            BlankProperties();
            GetDBValues(reader);

        }

        /// <summary>
        /// Clears the properties of the class.
        /// </summary>
        private void BlankProperties()
        {
            _id = -1;
            _name = string.Empty;
            // A new blank location takes the current GPS fix when it is valid, so a location
            // created in the field defaults to where the user is standing. Otherwise it gets an
            // empty Position.
            if (Program.Gps.Position.IsValid)
            {
                _position = Program.Gps.Position;
            }
            else
            {
                _position = new Position();
            }
            _isDefault = false;
            // New locations start active and not default.
            _isActive = true;
        }

        /// <summary>
        ///  Sets property values from a result from the database.
        /// </summary>
        /// <param name="reader"></param>
        private void GetDBValues(DbDataReader reader)
        {
            _id = Data.DBIdentity(reader[SQLVar.Column.Id]);
            _name = Data.DBString(reader[SQLVar.Column.Name]);
            _position = new Position(Data.DBDouble(reader[SQLVar.Column.Latitude]), (Data.DBDouble(reader[SQLVar.Column.Longitude])));
            _isDefault = Data.DBBool(reader[SQLVar.Column.Default]);
            _isActive = Data.DBBool(reader[SQLVar.Column.Active]);
        }

        /// <summary>
        /// Returns the id of the Favourite Location.
        /// </summary>
        public int Id
        {
            get { return _id; }
        }

        /// <summary>
        /// Returns or sets the name of the FavouriteLocation.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Returns or sets the position of the Favourite Location.
        /// </summary>
        public Position Position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// Returns or sets the default value of the FavouriteLocation.
        /// </summary>
        public bool IsDefault
        {
            get { return _isDefault; }
            set { _isDefault = value; }
        }

        /// <summary>
        /// Returns or sets the active value of the Favourite Location.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        /// <summary>
        /// Saves a FavouriteLocation object to the database, creating a new record if the Id is -1 or otherwise updating
        /// the existing record.
        /// </summary>
        public void Save()
        {
            Data data = Program.GetProgramData();
            // The same -1 test picks the create or update statement, and also decides whether the
            // Id parameter is added.
            using (DbCommand cmd = data.SQLCommand(_id == -1 ? SQL.CreateFavouriteLocation() : SQL.UpdateFavouriteLocation()))
            {
                if (_id != -1)
                    data.AddParameter(cmd, SQLVar.Id, _id);
				data.AddParameter(cmd, SQLVar.Name, _name);
				data.AddParameter(cmd, SQLVar.Telemetry.Latitude, Position.Latitude);
				data.AddParameter(cmd, SQLVar.Telemetry.Longitude, Position.Longitude);
				data.AddParameter(cmd, SQLVar.Default, _isDefault);
				data.AddParameter(cmd, SQLVar.Active, _isActive);


                try
                {
                    data.ExecuteSPNonQuery(cmd);
                    if (_id == -1)
                    {
                        // The new identity is read straight after the insert so that the
                        // default-location call below can use the real id instead of -1.
                        _id = data.NewId();
                    }
                }
                catch (DataWarningException ex)
                {
                    // Database warnings are turned into WarningException, so callers only need to
                    // handle the application's warning type.
                    throw new WarningException(ex.Message);
                }
            }
            // A default location also becomes the home position. The home position is set before
            // the SetDefault call, so it stays changed even if that call throws.
            if (IsDefault)
            {
                Settings.HomePosition = Position;

                using (DbCommand cmd = data.SQLCommand(SQL.SetDefaultFavouriteLocation()))
                {
					data.AddParameter(cmd, SQLVar.Id, _id);
                    try
                    {
                        data.ExecuteSPNonQuery(cmd);
                    }
                    catch (DataWarningException ex)
                    {
                        throw new WarningException(ex.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Deletes a FavouriteLocation object from the database.
        /// </summary>
        public void Delete()
        {
            Data data = Program.GetProgramData();
            using (DbCommand cmd = data.SQLCommand(SQL.DeleteFavouriteLocation()))
            {
				// Deleting an unsaved object sends an id of -1. The object's fields, including Id,
				// are left unchanged after the delete.
				data.AddParameter(cmd, SQLVar.Id, Id);
				
                try
                {
                    data.ExecuteSPNonQuery(cmd);
                }
                catch (DataWarningException ex)
                {
                    throw new WarningException(ex.Message);
                }
            }
        }

        /// <summary>
        /// Gets all favourite locations from the database and returns them in a collection.
        /// </summary>
        /// <returns>List of FavouriteLocation</returns>
        public static List<FavouriteLocation> GetFavouriteLocations()
        {
            List<FavouriteLocation> favouriteLocations = new List<FavouriteLocation>();

            Data data = Program.GetProgramData();
            using (DbCommand cmd = data.SQLCommand(SQL.GetFavouriteLocations()))
            {
				// This list always includes inactive locations. Use GetFavouriteLocationDS to
				// choose whether inactive ones are included.
				data.AddParameter(cmd, SQLVar.WithInActive, true);
                DbDataReader rdr = data.ExecuteSPReader(cmd);
                while (rdr.Read())
                {
                    favouriteLocations.Add(new FavouriteLocation(rdr));
                }
                rdr.Close();
                rdr.Dispose();
            }
            return favouriteLocations;
        }
		
		/// <summary>
		/// Returns the rows as a DataSet table named by SQLVar.TableActive, for data binding.
		/// Inactive rows are included only when includeInActive is true.
		/// </summary>
		public static DataSet GetFavouriteLocationDS(bool includeInActive)
		{
			Data data = Program.GetProgramData();
			DbCommand cmd = data.SQLCommand(SQL.GetFavouriteLocations());
			data.AddParameter(cmd, SQLVar.WithInActive, includeInActive);
			DataSet ds = new DataSet();
			data.FillTable(ds, cmd, SQLVar.TableActive);
			cmd.Dispose();
			return ds;
		}
    }
    #endregion

    #region HTCCompass

    /// <summary>
    /// Compass Control for HTC / Qtek
    /// </summary>
    public class HTCCompass : ICompass
    {
       [DllImport("coredll.dll", SetLastError=true, CharSet=CharSet.Unicode)]
       public static extern IntPtr LocalAlloc(int uFlags, int uBytes);

       [DllImport("coredll.dll", SetLastError=true, CharSet=CharSet.Unicode)]
       public static extern IntPtr LocalFree(IntPtr hMem);
       
       [DllImport("coredll.dll", SetLastError=true, CharSet=CharSet.Unicode)]
	   public static extern int RegisterService(string lpszType, int dwIndex, 
                string lpszLib, int dwInfo);
                
       [DllImport("coredll.dll", SetLastError=true, CharSet=CharSet.Unicode)]
       public static extern IntPtr CreateFile(string lpFileName, [In]int dwDesiredAccess,
                [In]int dwShareMode, IntPtr lpSecurityAttributes, [In]int dwCreationDisposition,
                [In]int dwFlagsAndAttributes, IntPtr hTemplateFile);
                
       [DllImport("coredll.dll", SetLastError=true, CharSet=CharSet.Unicode)]
       public static extern int DeviceIoControl([In]IntPtr hDevice, 
          [In]int dwIoControlCode, [In]IntPtr lpInputBuffer,
          [In]int nInBufferSize, [Out]IntPtr lpOutBuffer, [In]int nOutBufferSize, 
          out int lpBytesReturned, [In]IntPtr lpOverlapped); 

       [DllImport("coredll.dll", SetLastError=true)]
       private static extern bool CloseHandle(IntPtr hObject);

       private IntPtr LComp;      // retval from CreateFile
       private int SvcRetval;     // retval from RegisterService
       private bool Valid = false;
       public short[] buffer = new short[5];

      /// <summary>
      /// Constructor
      /// </summary>
       public HTCCompass() {
       }
       
       // compass angle in degrees from the device API
       /// <summary>
       /// Returns the compass angle.
       /// </summary>
       public double Angle {
         get {
           // The compass opens lazily on the first read, so Angle can be used without calling
           // Start first. A failed open is retried on every later read.
           if (! Valid) {
               Valid = initCompass();
           }
           if ((Valid) && (updateData())) {
               // Only the fourth of the five shorts is reported as the angle. The others appear
               // only in ToString.
               return buffer[3];
           } else {
               // -1 means that opening or reading the compass failed. Callers must treat a
               // negative angle as "no reading" rather than a heading.
               return -1;
           }
         }
       }
       
       /// <summary>
       /// Returns whether the compass control is valid or not.
       /// </summary>
       public bool IsValid {
           get {
               return Valid;
           }
       }
       
       /// <summary>
       /// Restarts the compass control.
       /// </summary>
       public void Start() {
           Valid = initCompass();
       }
       
       /// <summary>
       /// Stops the Compass control.
       /// </summary>
       public void Stop() {
           shutdownCompass();
           // Valid is cleared even when shutdownCompass reports failure.
           Valid = false;
       }
       
       /// <summary>
       /// Resets the compass control.
       /// </summary>
       public void Reset() {
           Stop();
           Start();
       }
       
       /// <summary>
       /// Starts the compass.
       /// </summary>
       /// <returns>bool</returns>
       public bool initCompass() {
              int BytesReturned = 0;
              // An existing handle counts as started, and the start control code is not sent
              // again. Start after Start therefore does nothing until Stop clears LComp.
              if (LComp != System.IntPtr.Zero) {
                  return true;
              }
               LComp = CreateFile("COP1:",
                          0,    // must be zero
                          0,    // must be zero
                          System.IntPtr.Zero,      // must be NULL
                          3,      // must be OPEN_EXISTING
                          0x80,   // must be FILE_ATTRIBUTE_NORMAL
                          System.IntPtr.Zero);      // must be NULL
               // Both -1 and zero count as a failed open here. Either way, LComp is reset to zero
               // so that later checks see the compass as closed.
               if ((LComp.ToInt32()==-1) || (LComp.ToInt32()==0)) {
                   LComp = System.IntPtr.Zero;
                   // If the device cannot be opened, the driver is registered and the open is
                   // tried once more. A zero result from RegisterService means registration
                   // failed, and no second open is attempted.
                   SvcRetval = RegisterService("COP",       // driver name
                                    0,        // device index
                                    "Compass.dll", // driver dll
                                    1); // exec to start
                   if (SvcRetval==0) {
                       return false;
                   }
               LComp = CreateFile("COP1:",
                          0,    // must be zero
                          0,    // must be zero
                          System.IntPtr.Zero,      // must be NULL
                          3,      // must be OPEN_EXISTING
                          0x80,   // must be FILE_ATTRIBUTE_NORMAL
                          System.IntPtr.Zero);      // must be NULL
                   if ((LComp.ToInt32()==-1) || (LComp.ToInt32()==0)) {
                       LComp = System.IntPtr.Zero;
                       return false;
                   }
               }
              // Opening the device is not enough. This control call must also succeed, otherwise
              // initCompass returns false even though LComp holds an open handle.
              int RetVal = DeviceIoControl(LComp,
                           0x3000001, // magic num
                           System.IntPtr.Zero,
                           0,
                           System.IntPtr.Zero,
                           0, out BytesReturned,
                           System.IntPtr.Zero);
              if (RetVal==0) {
                  return false;
              }
           return true;
       }
       
       /// <summary>
       /// Stops the compass.
       /// </summary>
       /// <returns>bool</returns>
       public bool shutdownCompass() {
           if (LComp != System.IntPtr.Zero) {
              int BytesReturned = 0;
              int RetVal = DeviceIoControl(LComp,
                       0x3000002,
                       System.IntPtr.Zero, 0,
                       System.IntPtr.Zero,
                       0,
                       out BytesReturned,
                       System.IntPtr.Zero);
              if (RetVal==0) {
                  return false;
              }
              // The handle is cleared only after the stop call succeeds. If stopping fails, LComp
              // keeps its value, and a later initCompass returns true without reopening.
              CloseHandle(LComp);
              LComp = System.IntPtr.Zero;
           }
           return true;
       }
       
       /// <summary>
       /// ToString()
       /// </summary>
       /// <returns>str</returns>
       public override string ToString()
       {
           return "<B1:" + buffer[0] + " B2:" + buffer[1] + 
                  " B3:" + buffer[2] + " A:" + buffer[3] + " B5:" + 
                      buffer[4] + ">";
       }

       /// <summary>
       /// Gets the data from the Control.
       /// </summary>
       /// <returns>bool</returns>
       public bool updateData() {
           int RetVal;
           byte[] bufferArray = new byte[10];
           int BytesReturned;
           IntPtr intPtr;
           intPtr = new IntPtr(0);
           
           if ((LComp==System.IntPtr.Zero)||
               (LComp == System.IntPtr.Zero)) {
                   return false;
           }
           // Unmanaged memory is needed because DeviceIoControl writes into a native pointer. The
           // block is freed right after its contents are copied back, before the result is
           // checked, so it is released on both success and failure.
           intPtr = LocalAlloc(0x0040, bufferArray.Length);
           System.Runtime.InteropServices.Marshal.Copy(bufferArray, 0,
               intPtr, bufferArray.Length);
           // The output size passed in is bufferArray.Length (10). The driver's reply is copied
           // back whatever BytesReturned says.
           RetVal = DeviceIoControl(LComp, 0x3000003, // magic num
               System.IntPtr.Zero, 0,
               intPtr, 
               bufferArray.Length, out BytesReturned,
               System.IntPtr.Zero);           
           System.Runtime.InteropServices.Marshal.Copy(intPtr, bufferArray, 0,
               bufferArray.Length); 
           if (intPtr != System.IntPtr.Zero) {
               LocalFree(intPtr);               
           }
           
           if (RetVal == 0) {
               return false;
           }
           // buffer holds 5 shorts when it's all done
           Buffer.BlockCopy(bufferArray, 0, buffer, 0, bufferArray.Length);

           return true;
       }
        
    }
    #endregion // HTCCompass
}
