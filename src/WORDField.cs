/*
 * Holds a two-byte value, read and written low byte first through ByteOrder, with no range check.
 */
using System.IO;

namespace Tormera.Data.Binary
{
	/// <summary>
	/// Two bytes, low byte first.
	/// </summary>
	public class WORDField : IBinaryData
	{
		private int data;

		public WORDField()
		{
			data = 0;
		}

		public virtual int Value
		{
			get
			{
				return data;
			}
			set
			{
				data = value;
			}
		}

		public virtual void Read(Stream iStream)
		{
			data = (int) ByteOrder.Read(iStream, 2, false);
		}

		public virtual bool Write(Stream oStream)
		{
			// Only the low 16 bits are written, so a Value set outside 0 to 65535 comes back
			// different after a write and read.
			ByteOrder.Write(oStream, (uint) data, 2, false);
			return true;
		}
	}
}
