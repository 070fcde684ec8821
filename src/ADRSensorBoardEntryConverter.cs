using System;
using System.ComponentModel;

namespace Tormera.Data.Binary
{
	public class ADRSensorBoardEntryConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// Allows conversion to this entry type, so editors treat it as expandable.
			if (destinationType == typeof(ADRSensorBoardEntry))
				return true;

			return base.CanConvertTo(context, destinationType);
		}
	}
}
