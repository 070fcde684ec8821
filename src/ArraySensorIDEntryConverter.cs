/*
 * Lets a property grid expand an ArraySensorIDBlock, reporting conversion to that type and leaving
 * other destinations to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;

namespace Tormera.Data.Binary
{
	public class ArraySensorIDEntryConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(ArraySensorIDBlock))
				return true;

			return base.CanConvertTo(context, destinationType);
		}
	}
}
