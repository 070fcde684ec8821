namespace Tormera.Data.Binary
{
	/// <summary>
	/// The operation, bits 2-3 of the serial port settings byte.
	/// No device values are known, so a value prints as its number.
	/// </summary>
	public enum ADRSerialPortOperation
	{
	}
}
