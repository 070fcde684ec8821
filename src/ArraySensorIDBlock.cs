/*
 * Holds a list of sensor ID bytes stored as a one-byte count followed by that many IDs. Read and
 * Write use this same layout, and ToString joins the IDs with commas.
 */
using System.IO;
using System.ComponentModel;

namespace Tormera.Data.Binary
{
	[TypeConverter(typeof(ArraySensorIDEntryConverter))]
	public class ArraySensorIDBlock : IBinaryData
	{
		private byte[]	_sensorID;

		public ArraySensorIDBlock()
		{
			_sensorID = new byte[0];
		}

		public ArraySensorIDBlock(Stream iStream)
		{
			Read(iStream);
		}

		public byte[] SensorID
		{
			get
			{
				return _sensorID;
			}
			set
			{
                _sensorID = value;
            }
		}

        public override string ToString()
        {
            // IDs 3 and 17 give "3, 17", and an empty list gives an empty string.
            string result = "";

            for (int i = _sensorID.GetLowerBound(0); i <= _sensorID.GetUpperBound(0); i++)
            {
                if (result.Length > 0)
                    result += ", ";
                result += _sensorID[i].ToString();
            }

            return result;
        }

        public void Read(Stream iStream)
        {
            int totSensors = iStream.ReadByte();
            // A count of -1 at end of stream gives an empty list rather than a failure.
            if (totSensors < 0)
            {
                totSensors = 0;
            }
            _sensorID = new byte[totSensors];

            for (int i = _sensorID.GetLowerBound(0); i <= _sensorID.GetUpperBound(0); i++)
            {
                // A missing ID byte reads as -1 and is stored as 255.
                _sensorID[i] = (byte)iStream.ReadByte();
            }
        }

        public bool Write(Stream oStream)
        {
            // The count is cast to byte, so the array must hold at most 255 IDs for Read to get
            // back the same list.
            oStream.WriteByte((byte)_sensorID.Length);

            for (int i = _sensorID.GetLowerBound(0); i <= _sensorID.GetUpperBound(0); i++)
            {
                oStream.WriteByte(_sensorID[i]);
            }

            return true;
        }
	}
}
