using System;
using System.Runtime.InteropServices;

namespace Ixrinex.Gps
{
  /// <summary>RS232 hardware C-level API calls.</summary>
  /// <remarks>It's tempting to think that this code doesn't have to 
  /// deal with device securities etc., that the OS will have been set to
  /// access the device correctly.  However in practice this is not so. 
  /// Problems have been experienced with attempts to set for example
  /// 2400 and 9600 (expecting default of 4800).</remarks>
  internal class RS232
  {
    #region Win32 File Manipulation

    internal const uint GENERIC_READ = 0x80000000;
    internal const uint GENERIC_WRITE = 0x40000000;
    internal const int OPEN_EXISTING = 3;
    /// <summary>
    /// CreateFile reports failure with this value in its IntPtr result, so compare the handle's
    /// value with -1.
    /// </summary>
    internal const int INVALID_HANDLE_VALUE = -1;
    /// <summary>
    /// Shares 0x40000000 with GENERIC_WRITE, but the two go to different CreateFile parameters, so
    /// they do not clash.
    /// </summary>
    internal const uint FILE_FLAG_OVERLAPPED = 0x40000000;

    #endregion

    private const string dllFile = "coredll.dll";

    [DllImport("coredll.dll")]
    public static extern bool WriteFile(IntPtr hFile, byte[] lpBuffer,
        uint nNumberOfBytesToWrite, ref int lpNumberOfBytesWritten,
        IntPtr lpOverlapped);

    [DllImport("coredll.dll")]
    public static extern bool ReadFile(IntPtr hFile, byte[] lpBuffer,
        uint nNumberOfBytesToRead, ref int lpNumberOfBytesRead,
        IntPtr lpOverlapped);

    [DllImport("coredll.dll")]
    public static extern IntPtr CreateFile(string lpFileName,
      uint dwDesiredAccess, int dwShareMode, IntPtr lpSecurityAttributes,
      int dwCreationDisposition, IntPtr dwFlagsAndAttributes,
      IntPtr hTemplateFile);

    [DllImport("coredll.dll")]
    public static extern bool CloseHandle(IntPtr hObject);

    [DllImport("coredll.dll")]
    public static extern int GetLastError();

    #region Win32 Serial Port Control

    [DllImport("coredll.dll")]
    public static extern int GetCommState(IntPtr hCommDev, ref DCB lpDCB);

    [DllImport("coredll.dll")]
    public static extern int ClearCommError(IntPtr hFile, ref int lpErrors, int l);

    [DllImport("coredll.dll")]
    public static extern int PurgeComm(IntPtr hFile, int dwFlags);

    /// <summary>
    /// Flags for PurgeComm that can be ORed together: RXClear | TxClear gives 0x000C and empties
    /// both buffers.
    /// </summary>
    public enum PurgeBuffers
    {
      TxAbort = 0x0001,
      RXAbort = 0x0002,
      TxClear = 0x0004,
      RXClear = 0x0008
    }

    [DllImport("coredll.dll")]
    public static extern int BuildCommDCB(String lpDef, ref DCB lpDCB);

    [DllImport("coredll.dll")]
    public static extern int SetCommState(IntPtr hCommDev, ref DCB lpDCB);

    /// <summary>
    /// Field order and sizes mirror the native DCB, so no field may be moved or resized.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct DCB
    {
      /// <summary>
      /// Set this to the struct's byte size before calling GetCommState or SetCommState.
      /// </summary>
      public int DCBlength;
      public int BaudRate;
      /// <summary>
      /// Packs the native flag bit fields, such as binary mode, parity check and flow control, into
      /// one 32-bit value.
      /// </summary>
      public int Bits1;
      public ushort wReserved;
      public ushort XonLim;
      public ushort XoffLim;
      public Byte ByteSize;
      public Byte Parity;
      public Byte StopBits;
      public Byte XonChar;
      public Byte XoffChar;
      public Byte ErrorChar;
      public Byte EofChar;
      public Byte EvtChar;
      public ushort wReserved1;
    };

    #endregion
  }
}
