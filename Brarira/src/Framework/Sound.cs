/*
 * Plays a sound asynchronously through PlaySound in CoreDll, from either a file name or a byte
 * buffer. The constructor that is used sets the source. Play uses the file name when one was given
 * and otherwise the bytes, pinning the buffer on the first play. The finalizer releases that pin.
 */
namespace Brarira.Framework
{
    using System;
    using System.Runtime.InteropServices;
    using System.IO;

    public class Sound
	{
		/// <summary>
		/// Flag bits for PlaySound's last argument, combined with | in Play.
		/// </summary>
		private const int SND_ASYNC = 0x0001;
		private const int SND_MEMORY = 0x0004;
		private const int SND_FILENAME = 0x00020000;

		// Win32 API calls.
		[DllImport("CoreDll.DLL", SetLastError=true)]
		static extern Int32 PlaySound(string pszSound, IntPtr hmod, Int32 fdwSound);

		[DllImport("CoreDll.DLL", SetLastError=true)]
		static extern Int32 PlaySound(byte[] szSound, IntPtr hmod, Int32 Flags);

		private byte[] byteSound;
		private string fileName;
		// Asynchronous playback reads the bytes after PlaySound returns, so they stay pinned
		// until this sound is collected.
		private GCHandle pinnedSound;

		public Sound(string fileName)
		{
			this.fileName = fileName;
		}

		public Sound(Stream stream)
		{
			// The buffer is sized from stream.Length, so the stream must report its length.
			byteSound = new byte[stream.Length];
			stream.Read(byteSound, 0, (int) stream.Length);
		}

		public Sound(byte[] soundBytes)
		{
			byteSound = soundBytes;
		}

		public void Play()
		{
			if (fileName != null)
				PlaySound(fileName, IntPtr.Zero, 
					SND_ASYNC | SND_FILENAME);
			else
			{
				// The buffer is pinned only once, and the same handle serves every later Play.
				if (!pinnedSound.IsAllocated)
					pinnedSound = GCHandle.Alloc(byteSound, GCHandleType.Pinned);
                PlaySound(byteSound, IntPtr.Zero,
                    SND_ASYNC | SND_MEMORY);
			}
		}

		~Sound()
		{
			if (pinnedSound.IsAllocated)
				pinnedSound.Free();
		}
	}
}
