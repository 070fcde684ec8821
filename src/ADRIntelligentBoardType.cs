namespace Tormera.Data.Binary
{
	/// <summary>
	/// The type byte of an intelligent board entry.
	/// </summary>
	public enum ADRIntelligentBoardType
	{
		CPS_SRAM_Serial = 0,
		SRAM_2MB,
		PCMCIA,
		SDCard,
		Serial,
		Other
	}
}
