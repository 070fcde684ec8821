namespace Tormera.Data.Binary
{
	/// <summary>
	/// The serial output operation, the low nibble of the violation settings byte.
	/// </summary>
	public enum ADRViolationSerialOperation
	{
		OFF = 0,
		OnForAlarms,
		OnForVehicleMonitor
	}
}
