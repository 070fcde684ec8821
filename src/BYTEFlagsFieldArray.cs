using System.IO;

namespace Tormera.Data.Binary
{
	/// <summary>
	/// The number of bytes in each flags field.
	/// </summary>
	public enum FlagSize
	{
		FlagsWORD = 2
	}

	/// <summary>
	/// A fixed number of flags fields read and written in order, low byte first unless
	/// highByteFirst is set; byte 0 of a field is its low byte.
	/// </summary>
	public class BYTEFlagsFieldArray : IBinaryData
	{
		private uint[] data;
		private FlagSize size;
		private bool highByteFirst;

		public BYTEFlagsFieldArray(int arraySize, FlagSize flagSize, bool highByteFirst)
		{
			data = new uint[arraySize];
			size = flagSize;
			this.highByteFirst = highByteFirst;
		}

		public bool GetFlag(int field, int bit)
		{
			return (data[field] & (1u << bit)) != 0;
		}

		public void SetFlag(int field, int bit, bool value)
		{
			if (value)
				data[field] |= 1u << bit;
			else
				data[field] &= ~(1u << bit);
		}

		public byte GetFieldByteValue(int field, int byteIndex)
		{
			return (byte) (data[field] >> (8 * byteIndex));
		}

		public void Read(Stream iStream)
		{
			for (int i = data.GetLowerBound(0); i <= data.GetUpperBound(0); i++)
				data[i] = ByteOrder.Read(iStream, (int) size, highByteFirst);
		}

		public bool Write(Stream oStream)
		{
			for (int i = data.GetLowerBound(0); i <= data.GetUpperBound(0); i++)
				ByteOrder.Write(oStream, data[i], (int) size, highByteFirst);

			return true;
		}
	}
}
