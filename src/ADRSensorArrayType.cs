namespace Tormera.Data.Binary
{
	/// <summary>
	/// The type byte of a sensor array; AT_NONE is an unused array.
	/// </summary>
	public enum ADRSensorArrayType
	{
		AT_NONE = 0,
		AT_1TUBE,
		AT_1AX,
		AT_1LOOP,
		AT_1WIM,
		AT_2TUBE,
		AT_1TUBE5,
		AT_BIDIRTUBE,
		AT_2AX,
		AT_1AX5,
		AT_BIDIRAX,
		AT_2LOOP,
		AT_3LP2LN,
		AT_AXLPAX,
		AT_LPAXLP,
		AT_WMLPWM,
		AT_WMLPWMA,
		AT_WMLPWMW,
		AT_WMWM,
		AT_WMWMA,
		AT_WMWMW,
		AT_LPWMLP,
		AT_LPWMLPA,
		AT_LPWMLPW,
		AT_TBLPTB,
		AT_LPTBLP,
		AT_4AX2LP,
		AT_4WM2LP,
		AT_4LP3LN,
		AT_4TUBE,
		AT_4AX
	}
}
