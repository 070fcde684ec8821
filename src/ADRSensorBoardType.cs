namespace Tormera.Data.Binary
{
	/// <summary>
	/// The type byte of a sensor board entry.
	/// No device values are known, so a value prints as its number.
	/// </summary>
	public enum ADRSensorBoardType
	{
	}
}
