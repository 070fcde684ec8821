/*
 * Takes the payload of a length-prefixed block, drops its first byte, and exposes the remaining
 * bytes as sensor IDs whose count is the array length.
 */
using System.IO;

namespace Tormera.Data.Binary
{
	public class ADRSensorIDBlock : AdrLengthBlock
	{
		private byte [] mSensorId;

        public ADRSensorIDBlock()
        {
        }

        public ADRSensorIDBlock(Stream iStream)
            : base(iStream)
        {
            // The array is sized from DataLength while the loop walks Data, so each Data[i] with i
            // of 1 or more lands in slot i - 1.
            mSensorId = new byte[DataLength - 1];
            for (int i = 1; i <= Data.GetUpperBound(0); i++)
            {

                mSensorId[i - 1] = Data[i];
            }

        }

        public int NumSensors
        {
            get
            {
                return mSensorId.GetLength(0);
            }
        }
        public byte[] SensorID
        {
            get
            {
                return mSensorId;
            }
        }
	}
}
