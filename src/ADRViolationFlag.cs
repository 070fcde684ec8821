namespace Tormera.Data.Binary
{
	/// <summary>
	/// A violation; the value is its bit in the serial and opto masks.
	/// </summary>
	public enum ADRViolationFlag
	{
		MaxWheelWeight = 0,
		MaxAxleWeight,
		MaxGroupWeight,
		MaxGrossWeight,
		BridgeFormula,
		MaxSpeed,
		MinSpeed,
		OverAccelerated,
		OverDecelerated
	}
}
