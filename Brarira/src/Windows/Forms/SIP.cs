namespace Brarira.Windows.Forms
{
	/// <summary>
	/// Soft input panel state passed to the Windows CE SipShowIM call (SIPF_OFF, SIPF_ON).
	/// </summary>
	internal enum SIP
	{
		Off = 0,
		On = 1
	}
}
