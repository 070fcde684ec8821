using System;
using System.ComponentModel;

namespace Tormera.Data.Binary
{
	public class ADRIntelligentBoardEntryConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// Allows conversion to this entry type, so editors treat it as expandable.
			if (destinationType == typeof(ADRIntelligentBoardEntry))
				return true;

			return base.CanConvertTo(context, destinationType);
		}
	}
}
