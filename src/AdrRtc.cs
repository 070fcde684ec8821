/*
 * Converts the device's seven-byte real-time-clock record to a DateTime and back. The record holds
 * second, minute, hour, day, month, a two-digit year and a day of week, where 0 is Sunday. Read
 * expands the year, validates the day of week and maps two all-zero or all-0xFF patterns to
 * DateTime.MaxValue. A stored 24:00:00 time is read as midnight of the next day. A flag remembers
 * this case so that Write can restore the original form.
 */
using System;
using System.IO;
using Tormera.Common;

namespace Tormera.Data.Binary
{
    public class AdrRtc : IBinaryData
    {
        /// <summary>
        /// Two-digit years below 92 become 20xx and the rest become 19xx, so 91 becomes 2091 and 92
        /// becomes 1992.
        /// </summary>
        const int PIVOT_YEAR = 92;

        DateTime mDate;
        bool _dayCompatibilityFlag;

        public AdrRtc()
        {
        }

        public AdrRtc(Stream istream)
        {
            Read(istream);
        }

        public DateTime Date
        {
            get { return mDate; }
            set
            {
                mDate = value;
                // A date set directly is always written in the normal form, even if the old value
                // came from a 24:00 record.
                _dayCompatibilityFlag = false;
            }
        }

        #region IBinaryData Members

        public void Read(Stream iStream)
        {
            int iSecond = iStream.ReadByte();
            int iMinute = iStream.ReadByte();
            int iHour = iStream.ReadByte();
            int iDay = iStream.ReadByte();
            int iMonth = iStream.ReadByte();
            int iYear = iStream.ReadByte();
            int iDayOfWeek = iStream.ReadByte();

            _dayCompatibilityFlag = false;

            if (iYear >= 0 && iYear <= 99)
            {
				if(iYear < PIVOT_YEAR)
					iYear += 2000;
				else
					iYear += 1900;
                
                // This check runs before the try block, so a bad day of week is never turned into
                // the sentinel value.
                if (iDayOfWeek < 0 || iDayOfWeek > 6)
                    throw new ArgumentOutOfRangeException("DayOfWeek", iDayOfWeek, "Day of Week part for ADR RTC structure must be in the range 0 to 6 inclusive.");

                try
                {
                    // Example: 24:00:00 on 31 December, year byte 99, is read as 1 January 2000 at
                    // 00:00. A stored Friday (5) becomes Saturday (6), which matches that date.
                    if (iHour == 24 && iMinute == 0 && iSecond == 0)
                    {
                        mDate = new DateTime(iYear, iMonth, iDay, 0, 0, 0, 0, System.Globalization.CultureInfo.InvariantCulture.Calendar)
                            + TimeSpan.FromDays(1);
                        iDayOfWeek = (iDayOfWeek + 1) % 7;
                        _dayCompatibilityFlag = true;
                    }
                    else
                    {
                        mDate = new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSecond, 0, System.Globalization.CultureInfo.InvariantCulture.Calendar);
                    }

                    // The mismatch raises ArgumentException rather than the out-of-range type, so
                    // the catch below does not handle it.
                    if (iDayOfWeek != (int)mDate.DayOfWeek)
                    {
                        throw new ArgumentException("Day of week does not match date in ADR RTC structure. (Expected {0} - {1}, saw {2})".FormatWith((int)mDate.DayOfWeek, mDate.DayOfWeek, iDayOfWeek));
                    }
                }
                catch (ArgumentOutOfRangeException)
                {
                    // iYear has already been expanded, so this matches a raw record of all zeros.
                    // Month 0 makes the DateTime constructor throw, and that case is mapped to
                    // DateTime.MaxValue. Any other invalid date is rethrown.
                    if (iYear == 2000 &&
                        iMonth == 0 &&
                        iDay == 0 &&
                        iHour == 0 &&
                        iMinute == 0 &&
                        iSecond == 0)
                    { mDate = DateTime.MaxValue; }
                    else
                        throw;
                }
            }
            else if (iYear == 255
                    && iMonth == 255
                    && iDay == 255
                    && iHour == 255
                    && iMinute == 255
                    && iSecond == 255)
                mDate = DateTime.MaxValue;
            else
                throw new ArgumentOutOfRangeException("Year", iYear, "Year part for ADR RTC structure must be in the range 0 to 99 inclusive.");
        }

        public bool Write(Stream oStream)
        {
            if (_dayCompatibilityFlag)
            {
                // Writes the day before with hour 24 and zero minutes and seconds, so a record
                // read as 24:00 is stored again in that form.
                var prevDay = mDate.AddDays(-1);
                oStream.WriteByte(0);
                oStream.WriteByte(0);
                oStream.WriteByte(24);
                oStream.WriteByte((byte)prevDay.Day);
                oStream.WriteByte((byte)prevDay.Month);
                oStream.WriteByte((byte)(prevDay.Year % 100));
                oStream.WriteByte((byte)prevDay.DayOfWeek);
            }
            else
            {
                oStream.WriteByte((byte)mDate.Second);
                oStream.WriteByte((byte)mDate.Minute);
                oStream.WriteByte((byte)mDate.Hour);
                oStream.WriteByte((byte)mDate.Day);
                oStream.WriteByte((byte)mDate.Month);
                oStream.WriteByte((byte)(mDate.Year % 100));
                oStream.WriteByte((byte)mDate.DayOfWeek);
            }
            return true;
        }

        #endregion
    }
}
