/*
 * Checks the byte fields and field arrays. Setting a value out of range throws. Reading an
 * out-of-range byte raises OutOfRange but keeps the value. Bad ranges or sizes throw in the
 * constructor. Decimal fields hold tenths, one per byte step.
 */
using System;
using System.IO;
using Tormera.Data.Binary;
using Xunit;
using static Tormera.Data.Binary.Tests.Wire;

namespace Tormera.Data.Binary.Tests
{
    public class FieldTests
    {
        [Fact]
        public void ByteFieldThrowsOnSetAndRaisesOutOfRangeOnRead()
        {
            var field = new BYTEField(1, 10, "Speed");
            Assert.Throws<ArgumentOutOfRangeException>(() => field.Val = 11);

            OutOfRangeEventArgs raised = null;
            field.OutOfRange += (sender, e) => raised = e;
            // Reading 20 against the range 1 to 10 raises the event with the name, value and
            // message, and Val still becomes 20.
            field.Read(Bytes(20));

            Assert.Equal("Speed", raised.FieldName);
            Assert.Equal((byte)20, raised.Value);
            Assert.Equal("Value out of range. Valid range = 1 to 10.", raised.Message);
            Assert.Equal(20, field.Val);
            // With no byte left, the read throws rather than keeping the old value.
            Assert.Throws<EndOfStreamException>(() => field.Read(Bytes()));
        }

        [Fact]
        public void ByteFieldArrayNamesTheElementOutOfRange()
        {
            // The event's sender is the array, and the name carries the element index, so the
            // second element reports "Speed[1]".
            var array = new BYTEFieldArray(2, 1, 10, "Speed");
            object source = null;
            OutOfRangeEventArgs raised = null;
            array.OutOfRange += (sender, e) => { source = sender; raised = e; };

            array.Read(Bytes(5, 20));

            Assert.Same(array, source);
            Assert.Equal("Speed[1]", raised.FieldName);
            Assert.Equal(new byte[] { 5, 20 }, Written(array));
        }

        [Fact]
        public void ByteRangesAndSizesAreChecked()
        {
            // A minimum above the maximum throws ArgumentException, and a size of 0 throws
            // ArgumentOutOfRangeException.
            Assert.Throws<ArgumentException>(() => new BYTEField(10, 1, "Speed"));
            Assert.Throws<ArgumentOutOfRangeException>(() => new BYTEFieldArray(0, "Speed"));
            // A maximum of 25.6 is one tenth past the 255 tenths a byte can hold, so it throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => new BYTEDecimalField(0, 25.6, "Gap"));
            Assert.Throws<ArgumentException>(() => new BYTEDecimalField(2, 1, "Gap"));
            Assert.Throws<ArgumentOutOfRangeException>(() => new BYTEDecimalFieldArray(0, "Gap"));
        }

        [Fact]
        public void DecimalFieldReadsTenthsAndWritesTheByteBack()
        {
            var field = new BYTEDecimalField();
            field.Read(Bytes(123));

            Assert.Equal(12.3, field.Val);
            Assert.Equal(new byte[] { 123 }, Written(field));
            // 0.3 - 0.1 is 0.19999999999999998 as a double. Writing 2 shows the tenths are
            // rounded, where cutting off would give 1.
            field.Val = 0.3 - 0.1;
            Assert.Equal(new byte[] { 2 }, Written(field));
        }

        [Fact]
        public void DecimalFieldAndArrayReportOutOfRange()
        {
            var field = new BYTEDecimalField(0, 10, "Gap");
            Assert.Throws<ArgumentOutOfRangeException>(() => field.Val = 10.5);

            var array = new BYTEDecimalFieldArray(3, 0, 10, "Gap");
            OutOfRangeEventArgs raised = null;
            array.OutOfRange += (sender, e) => raised = e;
            // Byte 200 reads as 20.0, which is past 10, so element 2 reports "Gap[2]" with the
            // double 20.0 and still keeps it.
            array.Read(Bytes(1, 2, 200));

            Assert.Equal("Gap[2]", raised.FieldName);
            Assert.Equal(20.0, raised.Value);
            Assert.Equal("Value out of range. Valid range = 0 to 10.", raised.Message);
            Assert.Equal(20.0, array[2].Val);
        }
    }
}
