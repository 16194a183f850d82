namespace Brarira.Framework
{
	/// <summary>
	/// Summary description for BluetoothRadioMode.
	/// </summary>
	public enum BluetoothRadioMode
	{
		/// <summary>
		/// The numbers are fixed explicitly, so the order of the members can be changed without
		/// changing their values.
		/// </summary>
		PowerOff = 0,
		Connectable = 1,
		Discoverable = 2
	}
}
