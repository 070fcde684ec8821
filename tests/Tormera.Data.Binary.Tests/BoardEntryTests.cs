/*
 * Reads sensor board entries, serial port settings and intelligent board entries from bytes. It
 * checks the decoded fields, the printed text and that writing gives back the input bytes.
 * Intelligent board entries lay out their bytes by board type: media size and wrap flags, serial
 * ports, or both.
 */
using System;
using Tormera.Data.Binary;
using Xunit;
using static Tormera.Data.Binary.Tests.Wire;

namespace Tormera.Data.Binary.Tests
{
    public class BoardEntryTests
    {
        [Fact]
        public void SensorBoardEntryWritesBackTheSlotByteItRead()
        {
            // The slot byte is written exactly as read, including 0x00 and 0xFF, without
            // converting it to the one-based Slot.
            Assert.Equal(new byte[] { 0x00, 0x05 }, Written(new ADRSensorBoardEntry(Bytes(0x00, 0x05))));
            Assert.Equal(new byte[] { 0x0A, 0x02, 0x07 }, Written(new ADRSensorBoardEntry(Bytes(0x0A, 0x02, 0x07), true)));
            Assert.Equal(new byte[] { 0xFF, 0x05 }, Written(new ADRSensorBoardEntry(Bytes(0xFF, 0x05))));
        }

        [Fact]
        public void SerialPortInfoSplitsAndPacksTheSettingsByte()
        {
            // 9600 baud; type 1, operation 2, modem 3.
            var block = new ADRSerialPortInfoBlock(Bytes(0x80, 0x25, 0x00, 0x00, 0x39));

            // 80 25 00 00 is 0x2580, which is 9600. The settings byte 0x39 is 0011 1001: bits 0-1
            // give 1, bits 2-3 give 2 and bits 4-5 give 3.
            Assert.Equal(9600, block.BaudRate);
            Assert.Equal(1, (int)block.HardwareType);
            Assert.Equal(2, (int)block.CommOperation);
            Assert.Equal(3, (int)block.InitModemSetting);
            Assert.Equal(new byte[] { 0x80, 0x25, 0x00, 0x00, 0x39 }, Written(block));
        }

        [Fact]
        public void SerialPortBaudRateIsLimited()
        {
            var block = new ADRSerialPortInfoBlock();
            // 999999 is accepted. 1000000 throws and leaves the previous rate in place.
            block.BaudRate = 999999;

            Assert.Throws<ArgumentOutOfRangeException>(() => block.BaudRate = 1000000);
            Assert.Equal(999999, block.BaudRate);
        }

        [Fact]
        public void MediaBoardWithOnePortRoundTripsAndPrints()
        {
            // Slot 3, CPS_SRAM_Serial, media size 1 MB, wrap PVR and event files, one port.
            var bytes = new byte[] { 3, 0, 0x00, 0x00, 0x10, 0x00, 0x05, 0x00, 0x80, 0x25, 0x00, 0x00, 0x39 };
            // Slot 3 and type 0 are followed by 00 00 10 00, which is 0x00100000 or 1048576. Then
            // come the wrap mask 05 00, with bits 0 and 2 for PVR and event, and one five-byte
            // port.
            var entry = new ADRIntelligentBoardEntry(Bytes(bytes));

            Assert.Equal(1048576, entry.MediaSize);
            Assert.True(entry.WrapPVRFiles);
            Assert.False(entry.WrapBinFiles);
            Assert.True(entry.WrapEventFiles);
            Assert.Single(entry.SerialPorts);
            Assert.Equal(bytes, Written(entry));
            // The wrap mask and the port mask print as two hex digits.
            Assert.Equal("slot: 3 type: 0 media size: 1048576 file wrap mask: 05 CP baud: 9600 CP mask: 39 ",
                new AdrIntelligentBoardEntryOutputTextBuilder(entry).OutputText);
        }

        [Fact]
        public void WrapMaskKeepsTheLowByteAndWritesOnlyTheThreeFlags()
        {
            // PCMCIA: media size and flags, no ports.
            var entry = new ADRIntelligentBoardEntry(Bytes(1, 2, 0, 0, 0, 0, 0xFF, 0x01));

            Assert.Equal(0xFF, entry.FileWrapMask);
            Assert.Empty(entry.SerialPorts);
            Assert.Equal(new byte[] { 1, 2, 0, 0, 0, 0, 0x07, 0x00 }, Written(entry));
        }

        [Fact]
        public void SerialBoardHasTwoPortsAndNoMedia()
        {
            // Type 4 is Serial, which has two five-byte ports and no media size or mask. The
            // second port's 00 C2 01 00 is 0x0001C200, or 115200.
            var bytes = new byte[] { 1, 4, 0x80, 0x25, 0x00, 0x00, 0x39, 0x00, 0xC2, 0x01, 0x00, 0x05 };
            var entry = new ADRIntelligentBoardEntry(Bytes(bytes));

            Assert.Equal(2, entry.SerialPorts.Length);
            Assert.Equal(115200, entry.SerialPorts[1].BaudRate);
            Assert.Equal(bytes, Written(entry));
            Assert.Equal("slot: 1 type: 4 CP baud: 9600 CP mask: 39 CP baud: 115200 CP mask: 05 ",
                new AdrIntelligentBoardEntryOutputTextBuilder(entry).OutputText);
        }
    }
}
