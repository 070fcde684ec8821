/*
 * Holds an unsigned 32-bit value that reads and writes itself as four bytes through ByteOrder. The
 * range check lives only in the Value setter, so Read stores whatever four bytes it meets without
 * checking them. The parameterless constructor allows the whole uint range and uses low-byte-first
 * order.
 */
using System;
using System.IO;

namespace Tormera.Data.Binary
{
	/// <summary>
	/// Four bytes, low byte first unless highByteFirst is set; setting Value outside min to max
	/// throws.
	/// </summary>
	public class DWORDField : IBinaryData
	{
		private uint data;
		private uint min;
		private uint max;
		private bool highByteFirst;

		public DWORDField()
		{
			data = 0;
			min = uint.MinValue;
			max = uint.MaxValue;
		}

		public DWORDField(Stream iStream)
			: this()
		{
			Read(iStream);
		}

		public DWORDField(uint minVal, uint maxVal, bool highByteFirst)
		{
			min = minVal;
			max = maxVal;
			this.highByteFirst = highByteFirst;
		}

		public virtual uint Value
		{
			get
			{
				return data;
			}
			set
			{
				// Both bounds are inclusive. For example, with min 1 and max 10, setting 10 is
				// stored, while setting 11 throws and leaves data unchanged.
				if (value < min || value > max)
				{
					throw new ArgumentOutOfRangeException("value", value, string.Format("Value out of range. Valid range = {0} to {1}.", min, max));
				}
				data = value;
			}
		}

		public virtual void Read(Stream iStream)
		{
			data = ByteOrder.Read(iStream, 4, highByteFirst);
		}

		public virtual bool Write(Stream oStream)
		{
			ByteOrder.Write(oStream, data, 4, highByteFirst);
			return true;
		}
	}
}
