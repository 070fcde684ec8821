using System.IO;

namespace Tormera.Data.Binary
{
	/// <summary>
	/// Reads and writes an unsigned value of up to four bytes, low byte first unless highByteFirst
	/// is set.
	/// </summary>
	internal static class ByteOrder
	{
		public static uint Read(Stream iStream, int size, bool highByteFirst)
		{
			uint value = 0;
			for (int i = 0; i < size; i++)
			{
				int b = iStream.ReadByte();
				if (b < 0)
				{
					throw new EndOfStreamException("End of stream.");
				}
				value |= (uint) b << (8 * (highByteFirst ? size - 1 - i : i));
			}
			return value;
		}

		public static void Write(Stream oStream, uint value, int size, bool highByteFirst)
		{
			for (int i = 0; i < size; i++)
				oStream.WriteByte((byte) (value >> (8 * (highByteFirst ? size - 1 - i : i))));
		}
	}
}
