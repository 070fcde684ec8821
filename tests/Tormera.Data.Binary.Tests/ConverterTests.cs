/*
 * Checks what property editors see through TypeDescriptor. Each listed type must get an
 * ExpandableObjectConverter that converts to itself and lists the named property. Hidden
 * properties are left out, and LastReboot is expandable.
 */
using System;
using System.ComponentModel;
using Tormera.Data.Binary;
using Xunit;

namespace Tormera.Data.Binary.Tests
{
    public class ConverterTests
    {
        [Theory]
        [InlineData(typeof(ADRSerialPortInfoBlock), "BaudRate")]
        [InlineData(typeof(ArraySensorIDBlock), "SensorID")]
        [InlineData(typeof(ArraySensorSpaceBlock), "SensorSpacing")]
        [InlineData(typeof(ADRSensorBoardEntry), "Slot")]
        [InlineData(typeof(ADRIntelligentBoardEntry), "MediaSize")]
        public void EditorsGetAnExpandableConverterWithTheProperties(Type type, string property)
        {
            var converter = TypeDescriptor.GetConverter(type);

            Assert.IsAssignableFrom<ExpandableObjectConverter>(converter);
            Assert.True(converter.CanConvertTo(type));
            // Activator.CreateInstance needs a public parameterless constructor on each listed
            // type.
            Assert.NotNull(converter.GetProperties(Activator.CreateInstance(type))[property]);
        }

        [Fact]
        public void HiddenAndNestedPropertiesFollowTheirAttributes()
        {
            var entry = new ADRSensorBoardEntry();
            // ExtendedFormat is absent from the converter's property list.
            Assert.Null(TypeDescriptor.GetConverter(entry).GetProperties(entry)["ExtendedFormat"]);

            var reboot = TypeDescriptor.GetProperties(typeof(ADRLastRebootBlock))["LastReboot"];
            // IsType matches exactly, so the converter must be ExpandableObjectConverter itself,
            // not a subclass.
            Assert.IsType<ExpandableObjectConverter>(reboot.Converter);
        }
    }
}
