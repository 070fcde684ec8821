/*
 * Checks how AdrRtc turns seven bytes into a date and back. The bytes are seconds, minutes, hour,
 * day, month, a two-digit year and a weekday, where 14 Dec 2026 is 1. The cases cover the round
 * trip, the year pivot, hour 24, the all-ones and all-zeros blank values, and which bad fields
 * throw.
 */
using System;
using Tormera.Data.Binary;
using Xunit;
using static Tormera.Data.Binary.Tests.Wire;

namespace Tormera.Data.Binary.Tests
{
    public class AdrRtcTests
    {
        [Fact]
        public void ReadsAndWritesADate()
        {
            var rtc = new AdrRtc(Bytes(5, 4, 3, 14, 12, 26, 1));

            Assert.Equal(new DateTime(2026, 12, 14, 3, 4, 5), rtc.Date);
            Assert.Equal(new byte[] { 5, 4, 3, 14, 12, 26, 1 }, Written(rtc));
        }

        [Fact]
        public void TwoDigitYearsPivotAt92()
        {
            // Year byte 91 maps to 2091 and 92 maps to 1992, so 92 is the first year of the 1900s.
            Assert.Equal(2091, new AdrRtc(Bytes(0, 0, 0, 1, 1, 91, 1)).Date.Year);
            Assert.Equal(1992, new AdrRtc(Bytes(0, 0, 0, 1, 1, 92, 3)).Date.Year);
        }

        [Fact]
        public void MidnightAs24IsTheNextDayAndWrittenBackAs24()
        {
            var rtc = new AdrRtc(Bytes(0, 0, 24, 14, 12, 26, 1));

            Assert.Equal(new DateTime(2026, 12, 15), rtc.Date);
            Assert.Equal(new byte[] { 0, 0, 24, 14, 12, 26, 1 }, Written(rtc));

            // Setting Date to itself discards the hour-24 form, so the write gives hour 0 on the
            // 15th with weekday 2.
            rtc.Date = rtc.Date;
            Assert.Equal(new byte[] { 0, 0, 0, 15, 12, 26, 2 }, Written(rtc));
        }

        [Fact]
        public void AllOnesOrAllZerosMeanNoTime()
        {
            Assert.Equal(DateTime.MaxValue, new AdrRtc(Bytes(255, 255, 255, 255, 255, 255, 255)).Date);
            Assert.Equal(DateTime.MaxValue, new AdrRtc(Bytes(0, 0, 0, 0, 0, 0, 0)).Date);
        }

        [Fact]
        public void BadFieldsAreRejected()
        {
            // Only the weekday differs from the first case's bytes. Assert.Throws matches the
            // exact type, so this expects ArgumentException itself, not
            // ArgumentOutOfRangeException.
            Assert.Throws<ArgumentException>(() => new AdrRtc(Bytes(5, 4, 3, 14, 12, 26, 2)));
            Assert.Throws<ArgumentOutOfRangeException>(() => new AdrRtc(Bytes(5, 4, 3, 14, 12, 26, 7)));
            Assert.Throws<ArgumentOutOfRangeException>(() => new AdrRtc(Bytes(5, 4, 3, 14, 12, 100, 1)));
            Assert.Throws<ArgumentOutOfRangeException>(() => new AdrRtc(Bytes(5, 4, 3, 14, 13, 26, 1)));
        }
    }
}
