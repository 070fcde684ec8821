/*
 * Reads each block type from hand-built bytes, then checks the fields, the bytes written back and
 * the printed text. Most blocks start with a two-byte length, low byte first, and their body
 * follows it. The flow cases check FlowsForArray and LabelForFlow directly on ADRSensorArrayType.
 * The violation cases share AlarmsBlock, whose masks decide which limits are read.
 */
using System;
using System.IO;
using System.Linq;
using Tormera.Data.Binary;
using Xunit;
using static Tormera.Data.Binary.Tests.Wire;

namespace Tormera.Data.Binary.Tests
{
    public class BlockTests
    {
        /// <summary>
        /// The expected text is built with the platform's line ending, so it matches what ToString
        /// produces.
        /// </summary>
        static readonly string NL = Environment.NewLine;

        // Serial and opto on for alarms; serial mask wheel and axle, opto mask wheel and gross.
        static readonly byte[] AlarmsBlock = { 0x0D, 0x00, 0x21, 0x03, 0x00, 0x09, 0x00,
            0x88, 0x13, 0x10, 0x27, 0x40, 0x9C, 0x00, 0x00 };

        [Fact]
        public void LengthBlockReadsWritesAndPrintsEachBodyInTurn()
        {
            // Both blocks read from the same stream, so the second starts where the first stopped.
            // 03 00 gives length 3 and body 0A 0B FF, then 01 00 gives length 1 and body 07.
            var input = Bytes(0x03, 0x00, 0x0A, 0x0B, 0xFF, 0x01, 0x00, 0x07);
            var first = new AdrLengthBlock(input);
            var second = new AdrLengthBlock(input);

            Assert.Equal(new byte[] { 0x0A, 0x0B, 0xFF }, first.Data);
            Assert.Equal(new byte[] { 0x07 }, second.Data);
            // The written bytes put the length back in front of the body.
            Assert.Equal(new byte[] { 0x03, 0x00, 0x0A, 0x0B, 0xFF }, Written(first));
            Assert.Equal("Data length: 3" + NL + "Data: 0A, 0B, FF" + NL, first.ToString());
        }

        [Fact]
        public void LengthIsLowByteFirstAndZeroWritesOnlyTheLength()
        {
            var body = new byte[256];
            // 00 01 read low byte first is 0x0100, which is 256.
            var block = new AdrLengthBlock(Bytes(new byte[] { 0x00, 0x01 }.Concat(body).ToArray()));
            Assert.Equal(256, block.DataLength);

            // A length of 0 reads no body, so 0x05 is left unread and the write holds only the two
            // length bytes.
            Assert.Equal(new byte[] { 0x00, 0x00 }, Written(new AdrLengthBlock(Bytes(0x00, 0x00, 0x05))));
            // One byte cannot complete the two-byte length, so the read throws
            // EndOfStreamException.
            Assert.Throws<EndOfStreamException>(() => new AdrLengthBlock(Bytes(0x01)));
        }

        [Fact]
        public void SensitivityBlockPairsSensitivityAndDeadtime()
        {
            // The body 10 20 30 40 99 forms two sensitivity and deadtime pairs. The odd trailing
            // 99 makes no entry.
            var block = new ADRSensitivityBlock(Bytes(0x05, 0x00, 10, 20, 30, 40, 99));

            Assert.Equal(2, block.Entries.Length);
            Assert.Equal(10, block.Entries[0].Sensitivity);
            Assert.Equal(20, block.Entries[0].Deadtime);
            Assert.Equal(30, block.Entries[1].Sensitivity);
            Assert.Equal(40, block.Entries[1].Deadtime);
        }

        [Fact]
        public void SensorBoardBlockReadsCountedEntriesWithOneBasedSlots()
        {
            // The body starts with a count of 2, then two-byte entries. Slot byte 0x00 becomes
            // slot 1, and 0xFE becomes NO_SENSOR_BOARD_SLOT.
            var block = new ADRSensorBoardBlock(Bytes(0x05, 0x00, 2, 0x00, 3, 0xFE, 1));

            Assert.Equal(2, block.Entries.Length);
            Assert.Equal(1, block.Entries[0].Slot);
            Assert.Equal(3, (int)block.Entries[0].BoardType);
            Assert.Equal(ADRSensorBoardEntry.NO_SENSOR_BOARD_SLOT, block.Entries[1].Slot);
            // A zero-length block leaves Entries null, not an empty array.
            Assert.Null(new ADRSensorBoardBlock(Bytes(0x00, 0x00)).Entries);

            // The extended form has a third byte for the firmware revision. Slot byte 0x0A becomes
            // slot 11.
            var extended = new ADRSensorBoardEntry(Bytes(0x0A, 2, 7), true);
            Assert.Equal(11, extended.Slot);
            Assert.Equal(7, extended.FirmwareRevisionNumber);
        }

        [Fact]
        public void SensorIdBlockSkipsTheFirstBodyByte()
        {
            // In the body 9 11 12 13, the 9 is not part of SensorID, and NumSensors counts the
            // three that remain.
            var block = new ADRSensorIDBlock(Bytes(0x04, 0x00, 9, 11, 12, 13));

            Assert.Equal(new byte[] { 11, 12, 13 }, block.SensorID);
            Assert.Equal(3, block.NumSensors);
        }

        [Fact]
        public void ArraySensorIdBlockReadsWritesAndPrints()
        {
            // This block has no two-byte length: a count byte of 3 is followed by three IDs, and
            // ToString joins them with ", ".
            var block = new ArraySensorIDBlock(Bytes(3, 1, 2, 3));

            Assert.Equal(new byte[] { 3, 1, 2, 3 }, Written(block));
            Assert.Equal("1, 2, 3", block.ToString());
        }

        [Fact]
        public void ArraySensorIdBlockAtStreamEnd()
        {
            // An empty stream gives no IDs. With a count of 2 and only one ID present, the missing
            // one comes back as 255 rather than throwing.
            Assert.Empty(new ArraySensorIDBlock(Bytes()).SensorID);
            Assert.Equal(new byte[] { 5, 255 }, new ArraySensorIDBlock(Bytes(2, 5)).SensorID);
        }

        [Fact]
        public void ArraySensorSpaceBlockReadsAndWritesWords()
        {
            // After the count of 2, 34 12 gives 0x1234 and FF 00 gives 0xFF. Unlike the ID block,
            // a missing byte here throws.
            var block = new ArraySensorSpaceBlock(Bytes(2, 0x34, 0x12, 0xFF, 0x00));

            Assert.Equal(new long[] { 0x1234, 0xFF }, block.SensorSpacing);
            Assert.Equal(new byte[] { 2, 0x34, 0x12, 0xFF, 0x00 }, Written(block));
            Assert.Throws<EndOfStreamException>(() => new ArraySensorSpaceBlock(Bytes(1, 0x34)));
        }

        [Fact]
        public void LastRebootBlockReadsTypeTimeAndCount()
        {
            // After length 10 come the type byte 2, the seven clock bytes and the reboot count 2C
            // 01, which is 0x012C or 300.
            var block = new ADRLastRebootBlock(Bytes(0x0A, 0x00, 2, 5, 4, 3, 14, 12, 26, 1, 0x2C, 0x01));

            Assert.Equal(2, (int)block.RebootType);
            Assert.Equal(new DateTime(2026, 12, 14, 3, 4, 5), block.LastReboot.Date);
            Assert.Equal(300, block.NumberOfReboots);
            // The date prints as dd/MM/yyyy, the Settings DateFormat, giving 14/12/2026.
            Assert.Equal("Last Reboot Block, " + NL + "last reboot: 2 at 03:04:05 on 14/12/2026 number of reboots: 300 " + NL, block.ToString());
        }

        [Fact]
        public void LastRebootBlockShortBodyThrows()
        {
            // A length of 8 covers the type and clock but not the two count bytes, so the read
            // runs out and throws.
            Assert.Throws<EndOfStreamException>(() => new ADRLastRebootBlock(Bytes(0x08, 0x00, 2, 5, 4, 3, 14, 12, 26, 1)));
        }

        [Fact]
        public void SensorArrayBlockReadsBuildsWritesAndPrintsFlowsAcrossArrays()
        {
            // Each body byte is one array type: 5 is AT_2TUBE, 1 is AT_1TUBE and 0 is AT_NONE.
            var block = new ADRSensorArrayBlock(Bytes(0x03, 0x00, 5, 1, 0));
            Assert.Equal(new[] { ADRSensorArrayType.AT_2TUBE, ADRSensorArrayType.AT_1TUBE, ADRSensorArrayType.AT_NONE }, block.Entries);

            // The first two lines are skipped, and each remaining row is split on spaces.
            var rows = block.ToString().Split(NL).Skip(2).Select(r => r.Split(' ', StringSplitOptions.RemoveEmptyEntries)).ToArray();
            // The second and third columns run as first and last flow numbers. They are 1 to 2 for
            // the two-flow array, 3 to 3 for the one-flow array, and 4 to 3 for AT_NONE, which has
            // none.
            Assert.Equal(new[] { "5", "1", "2", "two", "tubes" }, rows[0]);
            Assert.Equal(new[] { "1", "3", "3", "one", "tube" }, rows[1]);
            Assert.Equal(new[] { "0", "4", "3", "no", "array" }, rows[2]);

            // The length written is the array count 2, followed by one byte per array, and 29 is
            // AT_4TUBE's value.
            var built = new ADRSensorArrayBlock(2, ADRSensorArrayType.AT_4TUBE);
            Assert.Equal(new byte[] { 0x02, 0x00, 29, 29 }, Written(built));
        }

        [Fact]
        public void FlowsForArrayCountsFlowsOfEachType()
        {
            Assert.Equal(0, ADRSensorArrayType.AT_NONE.FlowsForArray());
            Assert.Equal(1, ADRSensorArrayType.AT_1WIM.FlowsForArray());
            Assert.Equal(2, ADRSensorArrayType.AT_4WM2LP.FlowsForArray());
            Assert.Equal(3, ADRSensorArrayType.AT_4LP3LN.FlowsForArray());
            Assert.Equal(4, ADRSensorArrayType.AT_4AX.FlowsForArray());
            // A value outside the enum counts as one flow.
            Assert.Equal(1, ((ADRSensorArrayType)99).FlowsForArray());
        }

        [Fact]
        public void LabelForFlowNamesDirectionalFlowsAndRejectsFlowsPastTheLast()
        {
            Assert.Equal("Direction A", ADRSensorArrayType.AT_2TUBE.LabelForFlow(0));
            Assert.Equal("Direction B", ADRSensorArrayType.AT_2TUBE.LabelForFlow(1));
            Assert.Equal("Flow 2", ADRSensorArrayType.AT_1TUBE5.LabelForFlow(1));
            // The flow index is zero-based and the text one-based, so index 1 of AT_1TUBE5 prints
            // "Flow 2". A single-flow AT_1TUBE gives an empty label.
            Assert.Equal("", ADRSensorArrayType.AT_1TUBE.LabelForFlow(0));
            Assert.Equal("Flow 1", ADRSensorArrayType.AT_NONE.LabelForFlow(0));
            // AT_2TUBE has flows 0 and 1, so indexes 2 and -1 both throw.
            Assert.Throws<ArgumentOutOfRangeException>(() => ADRSensorArrayType.AT_2TUBE.LabelForFlow(2));
            Assert.Throws<ArgumentOutOfRangeException>(() => ADRSensorArrayType.AT_2TUBE.LabelForFlow(-1));
        }

        [Fact]
        public void ViolationBlockReadsTheLimitsItsMasksSelect()
        {
            // The settings byte 0x21 splits into low nibble 1 for serial OnForAlarms and high
            // nibble 2 for opto OnForAlarms. The serial mask 03 00 sets wheel and axle. The opto
            // mask 09 00 sets wheel and gross. Limits follow in flag order only for flags set in
            // either mask: 88 13 gives 5000, 10 27 gives 10000 and 40 9C gives 40000, while group
            // stays 0.
            var block = new ADRViolationBlock(Bytes(AlarmsBlock));

            Assert.Equal(5000, block.MaxWheelWeight);
            Assert.Equal(10000, block.MaxAxleWeight);
            Assert.Equal(0, block.MaxGroupWeight);
            Assert.Equal(40000, block.MaxGrossWeight);
            // The text lists only the limits in use, so the group weight is left out.
            Assert.Equal("Violation Block, " + NL + "serialOutputOperation: On for alarms optoOutputOperation: On for alarms "
                + "max wheel weight: 5000 max axle weight: 10000 max gross weight: 40000 " + NL, block.ToString());
        }

        /// <summary>
        /// Wheel is in both masks, axle only in serial and gross only in opto. SerialAndOpto needs
        /// both masks and SerialOrOpto needs either.
        /// </summary>
        [Theory]
        [InlineData(ADRViolationFlag.MaxWheelWeight, true, true, true, true)]
        [InlineData(ADRViolationFlag.MaxAxleWeight, true, false, false, true)]
        [InlineData(ADRViolationFlag.MaxGrossWeight, false, true, false, true)]
        public void ViolationInUseForEachOutput(ADRViolationFlag flag, bool serial, bool opto, bool both, bool either)
        {
            var block = new ADRViolationBlock(Bytes(AlarmsBlock));

            Assert.Equal(serial, block.ViolationInUse(flag, ADRViolationOutput.Serial));
            Assert.Equal(opto, block.ViolationInUse(flag, ADRViolationOutput.Opto));
            Assert.Equal(both, block.ViolationInUse(flag, ADRViolationOutput.SerialAndOpto));
            Assert.Equal(either, block.ViolationInUse(flag, ADRViolationOutput.SerialOrOpto));
        }

        [Fact]
        public void ViolationBlockWithoutAlarmsHasNoMasksOrLimits()
        {
            // With 0x30, serial is OFF and opto is AlwaysOn. No mask is read, so 88 13 is not
            // taken as the wheel limit.
            var block = new ADRViolationBlock(Bytes(0x03, 0x00, 0x30, 0x88, 0x13));

            Assert.Equal(ADRViolationSerialOperation.OFF, block.SerialOutOperation);
            Assert.Equal(ADRViolationOptoOperation.AlwaysOn, block.OptoOutOperation);
            Assert.False(block.ViolationInUse(ADRViolationFlag.MaxWheelWeight, ADRViolationOutput.SerialOrOpto));
            Assert.Equal(0, block.MaxWheelWeight);
            Assert.Equal("Violation Block, " + NL + "serialOutputOperation: Off optoOutputOperation: Always on " + NL, block.ToString());
            // A zero-length block reads no settings byte, so both outputs print as Off.
            Assert.Equal("Violation Block, " + NL + "serialOutputOperation: Off optoOutputOperation: Off " + NL, new ADRViolationBlock(Bytes(0x00, 0x00)).ToString());
        }
    }
}
