/*
 * Keeps one checked decimal between a minimum and a maximum that must both lie in 0 to 25.5.
 * Values set through Val or the constructors throw when they fall outside the range. Values read
 * from a stream are stored anyway and reported through the OutOfRange event.
 */
using System;
using System.IO;

namespace Tormera.Data.Binary
{
	/// <summary>
	/// BYTEDecimalField stores a decimal value as a BYTE.  The value is initially loaded into the BYTEDecimalField
	/// object at 1/10 resolution.  It is then multiplied by 10 before storing it as a BYTE.  When it is read
	/// it is then divided by 10.
	/// </summary>
	public class BYTEDecimalField : IBinaryData
	{
		private double					data;
		private double					min;
		private double					max;
		private string		name;

		public event OutOfRangeEventHandler OutOfRange;

		public BYTEDecimalField()
		{
			data = 0;
			min = 0;
			// 25.5 is 255 tenths, the largest value a byte can hold after scaling.
			max = 25.5;
			name = "BYTEDecimalField";
		}

		public BYTEDecimalField(string theName)
		{
			data = 0;
			min = 0;
			max = 25.5;
			name = theName;
		}

		public BYTEDecimalField(double minVal, double maxVal, string theName)
		{
			ValidateRange(minVal, maxVal);
			min = minVal;
			max = maxVal;
			name = theName;
		}

		public BYTEDecimalField(double minVal, double maxVal, double dataVal, string theName)
		{
			ValidateRange(minVal, maxVal);
			min = minVal;
			max = maxVal;
			
			// The value is checked against the new range, so min and max must be assigned first.
			ValidateValue(dataVal, true);
			data = dataVal;
			name = theName;
		}

		public virtual double Val
		{
			get
			{
				return data;
			}
			set
			{
				ValidateValue(value, true);
				data = value;
			}
		}

		public virtual string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public virtual void Read(Stream iStream)
		{
			// ReadByte returns -1 at end of stream, and that is turned into EndOfStreamException
			// before any scaling.
			double value = iStream.ReadByte();
			if (value < 0)
			{
				throw new EndOfStreamException("End of stream.");
			}

			value /= 10;
			// With max 15, a byte of 200 reads as 20.0, which raises OutOfRange and is still
			// stored.
			ValidateValue(value, false);
			data = value;
		}

		public virtual bool Write(Stream oStream)
		{
			// Rounded to the nearest tenth: 1.27 becomes 13.
			oStream.WriteByte((byte) Math.Round(data * 10, MidpointRounding.AwayFromZero));

			return true;
		}

		private void ValidateRange(double newMin, double newMax)
		{
			// Both ends must lie within what Write can encode in one byte, and min must not exceed
			// max.
			if (newMin < 0 || newMin > 25.5)
				throw new ArgumentOutOfRangeException("newMin", newMin, "Valid range for minimum is 0 to 25.5.");

			if (newMax < 0 || newMax > 25.5)
				throw new ArgumentOutOfRangeException("newMax", newMax, "Valid range for maximum is 0 to 25.5.");

			if (newMin > newMax)
				throw new ArgumentException("Invalid range, min cannot be greater than max.");
		}

		private void ValidateValue(double newVal, bool throwException)
		{
            // The Val setter and the constructors pass true and throw, while Read passes false and
            // only raises the event.
            if (newVal < min || newVal > max)
            {
                if (throwException)
                    throw new ArgumentOutOfRangeException("newVal", newVal, "Value out of range. Valid range = " + this.min.ToString() + " to " + this.max.ToString() + ".");
                else
                    OnOutOfRange(new OutOfRangeEventArgs(name, newVal, min, max, this));
            }
        }

		public virtual double MinimumVal
		{
			get
			{
				return min;
			}
		}

		public virtual double MaximumVal
		{
			get
			{
				return max;
			}
		}

		protected virtual void OnOutOfRange(OutOfRangeEventArgs e)
		{
			// With no subscriber, an out-of-range read passes silently.
			if (OutOfRange != null)
			{
				OutOfRange(this, e);
			}
		}
	}
}
