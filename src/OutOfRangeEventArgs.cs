/*
 * Carries an out-of-range read to handlers of OutOfRangeEventHandler: the field's name, the value
 * read, a message and one more object. The second constructor builds the message from the range.
 * For example, 1 to 10 gives "Value out of range. Valid range = 1 to 10."
 */
using System;

namespace Tormera.Data.Binary
{
	public delegate void OutOfRangeEventHandler(object sender, OutOfRangeEventArgs e);

	/// <summary>
	/// Tells a handler which field read a value out of its range, the value, and why.
	/// </summary>
	public class OutOfRangeEventArgs : EventArgs
	{
		private string fieldName;
		private object data;
		private string message;
		private object dataObject;

		public OutOfRangeEventArgs(string theFieldName, object theValue, string theMessage, object theDataObject)
		{
			fieldName = theFieldName;
			data = theValue;
			message = theMessage;
			dataObject = theDataObject;
		}

		/// <summary>
		/// Value is boxed as a double here, so a handler must compare it with a double rather than
		/// the field's own type.
		/// </summary>
		public OutOfRangeEventArgs(string theFieldName, double theValue, double minVal, double maxVal, object theDataObject)
			: this(theFieldName, theValue, string.Format("Value out of range. Valid range = {0} to {1}.", minVal, maxVal), theDataObject)
		{
		}

		/// <summary>
		/// FieldName is the only property with a setter, so it can be renamed after construction.
		/// </summary>
		public string FieldName
		{
			get
			{
				return fieldName;
			}
			set
			{
				fieldName = value;
			}
		}

		public object Value
		{
			get
			{
				return data;
			}
		}

		public string Message
		{
			get
			{
				return message;
			}
		}

		public object DataObject
		{
			get
			{
				return dataObject;
			}
		}
	}
}
