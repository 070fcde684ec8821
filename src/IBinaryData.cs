using System.IO;

namespace Tormera.Data.Binary
{
	/// <summary>
	/// A block, entry or field that reads itself from and writes itself to a stream.
	/// </summary>
	public interface IBinaryData
	{
		void Read(Stream iStream);

		bool Write(Stream oStream);
	}
}
