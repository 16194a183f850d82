using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Ixrinex.Gps;
using Xunit;

/// <summary>
/// Jobs that rest on the Windows CE platform: Ixrinex.Gps on a serial port. The
/// port COMn: is the pseudo-terminal that the environment variable COMn names; the test plays
/// the receiver at its other end.
/// </summary>
public class CePlatformTests
{
	[DllImport("libc")] static extern int posix_openpt(int flags);
	[DllImport("libc")] static extern int grantpt(int fd);
	[DllImport("libc")] static extern int unlockpt(int fd);
	[DllImport("libc")] static extern IntPtr ptsname(int fd);
	[DllImport("libc")] static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
	[DllImport("libc")] static extern int close(int fd);

	/// <summary>Opens a pseudo-terminal, points COMn at it and returns its receiver end.</summary>
	static int OpenReceiver(int port)
	{
		int receiver = posix_openpt(0x102); // O_RDWR | O_NOCTTY
		grantpt(receiver);
		unlockpt(receiver);
		Environment.SetEnvironmentVariable("COM" + port, Marshal.PtrToStringAnsi(ptsname(receiver)));
		return receiver;
	}

	[Fact]
	public void NmeaReadsTheFixThatTheReceiverSendsOnTheComPort()
	{
		int receiver = OpenReceiver(7);
		Nmea gps = new Nmea();
		gps.CommPort = 7;
		gps.FixInterval = 100;
		ManualResetEvent gotFix = new ManualResetEvent(false);
		gps.Fix += delegate { if (gps.Latitude != 0) gotFix.Set(); };
		gps.Start();
		try
		{
			byte[] gga = Encoding.ASCII.GetBytes(
				"$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47\r\n" +
				"$GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,*47\r\n");
			write(receiver, gga, (IntPtr)gga.Length);
			Assert.True(gotFix.WaitOne(5000));
			Assert.Equal(48.1173, gps.Latitude, 4);
		}
		finally
		{
			gps.Stop();
			close(receiver);
		}
	}

	[Fact]
	public void GarminGivesItsOwnErrorWhenNothingAnswersOnThePort()
	{
		int receiver = OpenReceiver(8);
		try
		{
			Garmin garmin = new Garmin();
			garmin.CommPort = 8;
			ApplicationException e = Assert.Throws<ApplicationException>(() => garmin.GetWaypoints());
			Assert.Equal("No response from GPS", e.Message);
		}
		finally
		{
			close(receiver);
		}
	}
}
