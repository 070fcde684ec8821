namespace Tormera.Data.Binary
{
	/// <summary>
	/// The opto output operation, the high nibble of the violation settings byte.
	/// </summary>
	public enum ADRViolationOptoOperation
	{
		OFF = 0,
		SameAsCom1,
		OnForAlarms,
		AlwaysOn
	}
}
