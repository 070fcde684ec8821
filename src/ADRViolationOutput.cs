namespace Tormera.Data.Binary
{
	/// <summary>
	/// The outputs a violation is tested against.
	/// </summary>
	public enum ADRViolationOutput
	{
		Serial,
		Opto,
		SerialAndOpto,
		SerialOrOpto
	}
}
