namespace Tormera.Data.Binary
{
	/// <summary>
	/// The modem init, bits 4-5 of the serial port settings byte.
	/// No device values are known, so a value prints as its number.
	/// </summary>
	public enum ADRInitModemSetting
	{
	}
}
