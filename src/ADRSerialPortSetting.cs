namespace Tormera.Data.Binary
{
	/// <summary>
	/// The hardware type, bits 0-1 of the serial port settings byte.
	/// No device values are known, so a value prints as its number.
	/// </summary>
	public enum ADRSerialPortSetting
	{
	}
}
