/*
 * Holds one sensitivity and deadtime pair, each read as a single byte.
 */
using System.IO;

namespace Tormera.Data.Binary
{
    public class ADRSensitivityEntry
    {
        int mSensitivity;
        int mDeadtime;

        public ADRSensitivityEntry()
        {
        }

        public ADRSensitivityEntry(Stream iStream)
        {
            // ReadByte returns -1 at end of stream, and that value is stored as is.
            mSensitivity = iStream.ReadByte();
            mDeadtime = iStream.ReadByte();
        }

        public int Sensitivity
        {
            get { return mSensitivity; }
        }

        public int Deadtime
        {
            get { return mDeadtime; }
        }
    }
}
