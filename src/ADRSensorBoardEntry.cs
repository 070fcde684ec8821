/*
 * Reads and writes one sensor-board record: a slot byte, a board-type byte and, in the extended
 * format only, a firmware revision byte. Slots are shown one-based in memory but stored
 * zero-based. Read and Write both rely on the ExtendedFormat flag, so it must be set before
 * reading.
 */
using System.ComponentModel;
using System.IO;
using Tormera.Common;

namespace Tormera.Data.Binary
{
    [TypeConverter(typeof(ADRSensorBoardEntryConverter))]
    public class ADRSensorBoardEntry : IBinaryData
    {
        int m_Slot;
        ADRSensorBoardType m_BoardType;
        bool m_Extended;
        byte m_RevNumber;

        #region Constants

        /// <summary>
        /// These two marker values lie outside the converted slot range, so they pass through Read
        /// and Write unchanged.
        /// </summary>
        public const int INVALID_SENSOR_BOARD_SLOT = 0xFF;
        public const int NO_SENSOR_BOARD_SLOT = 0xFE;

        #endregion

        public ADRSensorBoardEntry()
        {
            m_Extended = false;
        }

        public ADRSensorBoardEntry(Stream iStream)
        {
            // This path leaves ExtendedFormat false, so no revision byte is read.
            this.Read(iStream);
        }

        public ADRSensorBoardEntry(Stream iStream, bool extendedInfo)
        {
            // Set before Read, because the flag decides whether a third byte is consumed.
            m_Extended = extendedInfo;
            this.Read(iStream);
        }

        public ADRSensorBoardType BoardType
        {
            get { return m_BoardType; }
            set { m_BoardType = value; }
        }

        public int Slot
        {
            get { return m_Slot; }
            set { m_Slot = value; }
        }

        public int FirmwareRevisionNumber
        {
            get { return m_RevNumber; }
            set { m_RevNumber = (byte)value; }
        }

        [Browsable(false)]
        public bool ExtendedFormat
        {
            get { return m_Extended; }
            set { m_Extended = value; }
        }

        #region IBinaryData Members

        public void Read(Stream iStream)
        {
            m_Slot = iStream.ReadByte();
            // Raw slots 0 to 10 become 1 to 11, so raw 3 is exposed as 4. Values of 11 or more,
            // and -1 at end of stream, are kept as they are.
            if (m_Slot >= 0x00 && m_Slot <= 0x0A)
                m_Slot++;	// Transform into 1 based slot numbering
            m_BoardType = (ADRSensorBoardType)iStream.ReadByte();
            if (m_Extended)
                m_RevNumber = (byte)iStream.ReadByte();
        }

        public bool Write(Stream oStream)
        {
            // This reverses the Read mapping: slot 4 is written as 3, while 0xFE and 0xFF are
            // written unchanged.
            oStream.WriteByte((byte)(m_Slot >= 0x01 && m_Slot <= 0x0B ? m_Slot - 1 : m_Slot));	// Back to 0 based slot numbering
            oStream.WriteByte((byte)m_BoardType);
            if (m_Extended)
                oStream.WriteByte(m_RevNumber);
            
            return true;
        }

        #endregion
    }
}
