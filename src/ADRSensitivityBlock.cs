/*
 * Splits a length-prefixed block body into two-byte sensitivity entries.
 */
using System.IO;


namespace Tormera.Data.Binary
{
    public class ADRSensitivityBlock : AdrLengthBlock
    {
        ADRSensitivityEntry[] mEntries;

        public ADRSensitivityBlock()
        {
        }

        public ADRSensitivityBlock(Stream iStream)
            : base(iStream)
        { 
            MemoryStream ms = new MemoryStream(this.Data);
            // Each entry uses two bytes, so an odd trailing byte is ignored. A 7-byte body gives 3
            // entries.
            int iNumEntries = this.Data.GetLength(0) / 2;
            mEntries = new ADRSensitivityEntry[iNumEntries];

            for (int a = 0; a < iNumEntries; a++)
                mEntries[a] = new ADRSensitivityEntry(ms);
        }

        public ADRSensitivityEntry[] Entries
        {
            get { return mEntries; }
        }
    }
}
