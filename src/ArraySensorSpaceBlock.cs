/*
 * Holds sensor spacings stored as a one-byte count followed by one WORDField per spacing. Read and
 * Write use this same layout, while the property exposes the values as longs.
 */
using System.IO;
using System.ComponentModel;

namespace Tormera.Data.Binary
{
	[TypeConverter(typeof(ArraySensorSpaceEntryConverter))]
	public class ArraySensorSpaceBlock : IBinaryData
	{
		private long[]	_sensorSpace;

		public ArraySensorSpaceBlock()
		{
			_sensorSpace = new long[0];
		}

		public ArraySensorSpaceBlock(Stream iStream)
		{
			Read(iStream);
		}

		public long[] SensorSpacing
		{
			get
			{
				return _sensorSpace;
			}
			set
			{
                _sensorSpace = value;
            }
		}

		public void Read(Stream iStream)
		{
			int totSensors = iStream.ReadByte();
            // End of stream while reading the count yields an empty array.
            if (totSensors < 0)
            {
                totSensors = 0;
            }
            _sensorSpace = new long[totSensors];

			for (int i = _sensorSpace.GetLowerBound(0); i <= _sensorSpace.GetUpperBound(0); i++)
			{
				WORDField tmpSpace = new WORDField();
				tmpSpace.Read(iStream);
				_sensorSpace[i] = tmpSpace.Value;
			}
		}

		public bool Write(Stream oStream)
		{
			oStream.WriteByte((byte) _sensorSpace.Length);

			for (int i = _sensorSpace.GetLowerBound(0); i <= _sensorSpace.GetUpperBound(0); i++)
			{
				WORDField tmpSpace = new WORDField();
				// Each long is narrowed to int for the WORDField. The count byte also limits the
				// list to 255 entries if Read is to get the same list back.
				tmpSpace.Value = (int) _sensorSpace[i];
				tmpSpace.Write(oStream);
			}

			return true;
		}
	}
}
