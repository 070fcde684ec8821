using System.IO;

namespace Tormera.Data.Binary
{
	/// <summary>
	/// The length field in front of every AdrLengthBlock body.
	/// </summary>
	public class ADRData : WORDField
	{
		public ADRData()
		{
		}

		public ADRData(Stream iStream)
		{
			Read(iStream);
		}
	}
}
