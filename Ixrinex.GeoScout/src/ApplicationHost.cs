/*
 * Runs the application and manages the shared GPS session around it. Main sets the framework's
 * product metadata, builds the main form, hooks NmeaRead and NmeaStop to the GPS Fix and Stopped
 * events, and runs the message loop. Afterwards it disposes the form and stops and disposes the
 * GPS. StartGps configures the shared GPS object from settings before starting it, and records two
 * facts for the handlers: the NMEA log path in _nmeaSaveToFile and whether it powered on Bluetooth
 * in _turnBtOff. NmeaRead appends each batch of sentences to that log, and NmeaStop offers to
 * power the radio back off.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Brarira.Framework;
using Ixrinex.Gps;

public static class ApplicationHost
{
    /// <summary>
    /// Holds the raw process arguments, stored before the main form is constructed so code running
    /// during construction can already read them.
    /// </summary>
    public static string[] CommandLineArgs;
    /// <summary>
    /// Built on the first GetImageList call and returned on every later call.
    /// </summary>
    private static ImageList _imageList;
    /// <summary>
    /// An empty string means no NMEA logging. StartGps resets and sets it, and NmeaRead tests it
    /// before each write.
    /// </summary>
    private static string _nmeaSaveToFile;
    /// <summary>
    /// Set to true only after StartGps has switched the radio to Connectable. NmeaStop requires it
    /// before offering to power the radio off, and nothing in this class sets it back to false.
    /// </summary>
    private static bool _turnBtOff;

    private static void Main(string[] args)
    {
        CommandLineArgs = args;
        // These framework values are set before MainForm exists, and Title is the caption of every
        // message box in this class.
        Brarira.Framework.CE.Program.ProductId = 42;
        Brarira.Framework.CE.Program.Company = StringResources.LookupString(-6695369);
        Brarira.Framework.CE.Program.Title = StringResources.LookupString(-6711897);
        Brarira.Framework.CE.Program.RequiresYear = false;
        Brarira.Framework.CE.Program.DisclaimerText = StringResources.LookupString(-6695386);
        // Declared outside the try so the finally block can dispose it. If the MainForm
        // constructor throws, it is still null here and the guarded Dispose call below fails
        // silently.
        MainForm mainForm = null;
        try
        {
            try
            {
                mainForm = new MainForm();
                // Both handlers are subscribed before Application.Run, so every fix and stop
                // during the session reaches them. They are static and are never unsubscribed
                // here.
                Ixrinex.GeoScout.Program.Gps.Fix += new NmeaEventHandler(NmeaRead);
                ((IGps) Ixrinex.GeoScout.Program.Gps).Stopped += new EventHandler(NmeaStop);
                Application.Run(mainForm);
            }
            catch (Ixrinex.GeoScout.InvalidRegistrationException exception)
            {
                // A registration failure is only shown to the user. Unlike other exceptions, it is
                // neither written to the log nor shown in the exception dialog.
                System.Windows.Forms.MessageBox.Show(exception.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }
            catch (Exception ex)
            {
                // Any other exception writes its type, message and stack trace to the log,
                // followed by the same three lines for each inner exception. A blank line ends the
                // entry, and then the exception dialog is shown modally.
                Brarira.Framework.Program.WriteLog(ex.GetType().ToString());
                Brarira.Framework.Program.WriteLog(ex.Message);
                Brarira.Framework.Program.WriteLog(ex.StackTrace);
                // Walks the whole InnerException chain, writing a separator line before each
                // level. For example, an exception wrapping one inner exception writes 3 + 4 lines
                // plus the closing blank line.
                for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
                {
                    Brarira.Framework.Program.WriteLog(StringResources.LookupString(-6696272));
                    Brarira.Framework.Program.WriteLog(inner.GetType().ToString());
                    Brarira.Framework.Program.WriteLog(inner.Message);
                    Brarira.Framework.Program.WriteLog(inner.StackTrace);
                }
                Brarira.Framework.Program.WriteLog(string.Empty);
                using (Brarira.Framework.Forms.Exception dialog = new Brarira.Framework.Forms.Exception(ex))
                {
                    dialog.ShowDialog();
                }
            }
        }
        finally
        {
            // Each cleanup step has its own empty catch, so a failure while disposing the form
            // does not prevent the GPS from being stopped and released.
            try
            {
                mainForm.Dispose();
            }
            catch
            {
            }
            try
            {
                if (Ixrinex.GeoScout.Program.Gps != null)
                {
                    // Stop is called before Dispose, so the device is shut down through its normal
                    // path before its resources are released.
                    Ixrinex.GeoScout.Program.Gps.Stop();
                    ((IGps) Ixrinex.GeoScout.Program.Gps).Dispose();
                }
            }
            catch
            {
            }
            finally
            {
                // The inner finally clears the shared reference even when Stop or Dispose throws.
                Ixrinex.GeoScout.Program.Gps = null;
            }
        }
    }

    /// <summary>
    /// Creates the list once, with an image size of 16×16 scaled by the program's
    /// AutoScaleDimensions, and loads 19 resource images. An image's index is its position in the
    /// add sequence, from 0 to 18, so inserting, removing or reordering a line shifts the index of
    /// every image after it.
    /// </summary>
    internal static ImageList GetImageList()
    {
        if (_imageList == null)
        {
            _imageList = new ImageList();
            _imageList.ImageSize = Brarira.Framework.CE.Program.AutoScaleSize(Ixrinex.GeoScout.Program.AutoScaleDimensions, new System.Drawing.Size(0x10, 0x10));
            _imageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6696295)));
            _imageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6696305)));
            _imageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6696333)));
            _imageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6696360)));
            _imageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6696371)));
            _imageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6696398)));
            _imageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6696424)));
            _imageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6696443)));
            _imageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6695958)));
            _imageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6695979)));
            _imageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6696006)));
            _imageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6696031)));
            _imageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6696041)));
            _imageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6696065)));
            _imageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6696094)));
            _imageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6696115)));
            _imageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6696143)));
            _imageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6696165)));
            _imageList.Images.Add(Brarira.Framework.CE.Program.GetResourceImage(StringResources.LookupString(-6696190)));
        }
        return _imageList;
    }

    /// <summary>
    /// Returns false when no COM port is configured outside emulation, when the user cancels the
    /// log-file dialog, or when configuring or starting the GPS throws. It returns true only once
    /// Gps.Start has returned. The cursor is reset to the default before each dialog and set to the
    /// wait cursor once a log file is chosen.
    /// </summary>
    internal static bool StartGps()
    {
        // A port value of -1 means no port is configured. Emulation needs no port, so it is exempt
        // from this check.
        if ((Ixrinex.GeoScout.Settings.GpsComPort == -1) && !Ixrinex.GeoScout.Program.GpsIsEmulation)
        {
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            System.Windows.Forms.MessageBox.Show(StringResources.LookupString(-6696728), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            return false;
        }
        // Reset on every call, so a file chosen for an earlier session is not written to when
        // logging is now turned off.
        _nmeaSaveToFile = string.Empty;
        if (Ixrinex.GeoScout.Program.GpsWriteNmeaFile)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = StringResources.LookupString(-6696788);
            dialog.FilterIndex = 1;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            _nmeaSaveToFile = dialog.FileName;
            // If the chosen file already exists, answering No deletes it so logging starts from an
            // empty file. Answering Yes keeps it, and NmeaRead appends new sentences after its
            // existing contents.
            if (File.Exists(_nmeaSaveToFile) && (System.Windows.Forms.MessageBox.Show(StringResources.LookupString(-6696847), Brarira.Framework.CE.Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No))
            {
                File.Delete(_nmeaSaveToFile);
            }
        }
        try
        {
            // Emulation skips the port, baud-rate and Bluetooth setup entirely.
            if (Ixrinex.GeoScout.Program.GpsIsEmulation)
            {
                Ixrinex.GeoScout.Program.Gps.IsEmulation = true;
            }
            else
            {
                Ixrinex.GeoScout.Program.Gps.IsEmulation = false;
                ((IGps) Ixrinex.GeoScout.Program.Gps).CommPort = Ixrinex.GeoScout.Settings.GpsComPort;
                ((IGps) Ixrinex.GeoScout.Program.Gps).BaudRate = Ixrinex.GeoScout.Settings.GpsBaudRate;
                // Offers to switch on the radio only when it is below Connectable. _turnBtOff records that
                // this app switched it on, so NmeaStop only offers to switch off a radio this app
                // enabled.
                if (Ixrinex.GeoScout.Settings.GpsIsBluetooth && (Brarira.Framework.CE.Program.BluetoothMode < BluetoothRadioMode.Connectable))
                {
                    if (System.Windows.Forms.MessageBox.Show(StringResources.LookupString(-6696890), Brarira.Framework.CE.Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        // A failure to switch the radio on is reported but does not abort. Start
                        // is still attempted, and _turnBtOff stays unchanged because the
                        // assignment that would set it is skipped.
                        try
                        {
                            Brarira.Framework.CE.Program.BluetoothMode = BluetoothRadioMode.Connectable;
                            _turnBtOff = true;
                        }
                        catch (Exception exception)
                        {
                            System.Windows.Forms.MessageBox.Show(exception.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                        }
                    }
                }
            }
            // Any exception from the setup above or from Start falls into the catch below. The
            // catch reports it with the exception text placed between two resource strings.
            Ixrinex.GeoScout.Program.Gps.Start();
        }
        catch (Exception ex)
        {
            System.Windows.Forms.Cursor.Current = Cursors.Default;
            System.Windows.Forms.MessageBox.Show(StringResources.LookupString(-6696483) + ex.Message + StringResources.LookupString(-6711324), Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Opens the file in append mode for each Fix event, writes one line per sentence, and closes
    /// the file again. Each batch therefore reaches the file before the next fix arrives.
    /// </summary>
    private static void NmeaRead(object sender, NmeaEventArgs e)
    {
        if (_nmeaSaveToFile != string.Empty)
        {
            using (StreamWriter writer = new StreamWriter(_nmeaSaveToFile, true))
            {
                foreach (string sentence in e.NmeaSentences)
                {
                    writer.WriteLine(sentence);
                }
            }
        }
    }

    /// <summary>
    /// Offers to power off the radio only when all four conditions hold: not emulating, the GPS is
    /// set up as Bluetooth, this class turned the radio on, and the radio is not already off.
    /// </summary>
    private static void NmeaStop(object sender, EventArgs e)
    {
        if ((!Ixrinex.GeoScout.Program.Gps.IsEmulation && Ixrinex.GeoScout.Settings.GpsIsBluetooth) && (_turnBtOff && (Brarira.Framework.CE.Program.BluetoothMode != BluetoothRadioMode.PowerOff)))
        {
            if (System.Windows.Forms.MessageBox.Show(StringResources.LookupString(-6696587), Brarira.Framework.CE.Program.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                try
                {
                    Brarira.Framework.CE.Program.BluetoothMode = BluetoothRadioMode.PowerOff;
                }
                catch (ApplicationException exception)
                {
                    System.Windows.Forms.MessageBox.Show(exception.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
            }
        }
    }
}
