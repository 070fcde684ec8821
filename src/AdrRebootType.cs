namespace Tormera.Data.Binary
{
	/// <summary>
	/// The type byte of the last reboot block.
	/// No device values are known, so a value prints as its number.
	/// </summary>
	public enum AdrRebootType
	{
	}
}
