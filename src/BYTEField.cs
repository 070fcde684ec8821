/*
 * Holds one byte with its own minimum and maximum, read and written as a single byte. Values set
 * through Val or the constructors throw when they fall outside the range. A byte read from a
 * stream is stored regardless and reported through the OutOfRange event with a message giving the
 * range.
 */
using System;
using System.IO;
using System.ComponentModel;

namespace Tormera.Data.Binary
{
	[DefaultProperty("Value")]
	public class BYTEField : IBinaryData
	{
		private byte					data;
		private byte					min;
		private byte					max;
		private string		name;

		public event OutOfRangeEventHandler OutOfRange;

		public BYTEField()
		{
			data = 0;
			min = 0x00;
			max = 0xFF;
			// GetType gives the runtime type, so a derived class is named after itself.
			name = GetType().Name;
		}

		public BYTEField(string theName)
		{
			data = 0;
			min = 0x00;
			max = 0xFF;
			name = theName;
		}

		public BYTEField(byte minVal, byte maxVal, string theName)
		{
			// Any byte pair is allowed as long as min does not exceed max.
			ValidateRange(minVal, maxVal);
			min = minVal;
			max = maxVal;
			name = theName;
		}

		public BYTEField(byte minVal, byte maxVal, byte dataVal, string theName)
		{
			ValidateRange(minVal, maxVal);
			min = minVal;
			max = maxVal;
			
			ValidateValue(dataVal, true);
			data = dataVal;
			name = theName;
		}

		public virtual byte Val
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
			int value = iStream.ReadByte();
			// -1 means end of stream and throws here instead of being cast to 255.
			if (value < 0)
			{
				throw new EndOfStreamException("End of stream.");
			}

			// With a range of 10 to 20, reading 25 raises OutOfRange and still stores 25.
			ValidateValue((byte) value, false);
			data = (byte) value;
		}

		public virtual bool Write(Stream oStream)
		{
			oStream.WriteByte(data);
			return true;
		}

		private void ValidateRange(byte newMin, byte newMax)
		{
			if (newMin > newMax)
			{
				throw new ArgumentException("Invalid range, min cannot be greater than max.");
			}
		}

		private void ValidateValue(byte newVal, bool throwException)
		{
            if (newVal < min || newVal > max)
            {
                string exceptionString = string.Format("Value out of range. Valid range = {0} to {1}.", min, max);

                if (throwException)
                {
                    throw new ArgumentOutOfRangeException("newVal", newVal, exceptionString);
                }
                else
                {
                    OnOutOfRange(new OutOfRangeEventArgs(name, newVal, exceptionString, this));
                }
            }
        }

		public virtual byte MinimumVal
		{
			get
			{
				return min;
			}
		}

		public virtual byte MaximumVal
		{
			get
			{
				return max;
			}
		}

        public override string ToString()
        {
            return data.ToString();
        }

		protected virtual void OnOutOfRange(OutOfRangeEventArgs e)
		{
			if (OutOfRange != null)
			{
				OutOfRange(this, e);
			}
		}
	}
}
