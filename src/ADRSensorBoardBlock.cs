/*
 * Reads a length-prefixed block whose first body byte is an entry count, followed by that many
 * sensor-board entries in the short two-byte format.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;


namespace Tormera.Data.Binary
{
    [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
    public class ADRSensorBoardBlock : AdrLengthBlock
    {
        ADRSensorBoardEntry[] m_Entries;

        public ADRSensorBoardBlock()
        {
        }

        public ADRSensorBoardBlock(Stream iStream)
            : base(iStream)
        { 
            MemoryStream ms = new MemoryStream(this.Data);
            int iNumEntries = ms.ReadByte();

            // An empty body makes ReadByte return -1, and in that case Entries stays null.
            if (iNumEntries >= 0)
            {
                m_Entries = new ADRSensorBoardEntry[iNumEntries];

                for (int a = m_Entries.GetLowerBound(0); a <= m_Entries.GetUpperBound(0); a++)
                    m_Entries[a] = new ADRSensorBoardEntry(ms);
            }
        }

        public ADRSensorBoardEntry[] Entries
        {
            get { return m_Entries; }
            set { m_Entries = value; }
        }
    }
}
