/*
 * Groups a fixed number of BYTEField elements that are read and written back to back in index
 * order and printed as a comma-separated list. The array subscribes to each element's OutOfRange
 * event when it builds the element. It raises the event again from the array with the element's
 * index appended to the field name.
 */
using System;
using System.IO;
using System.ComponentModel;

namespace Tormera.Data.Binary
{
	public class BYTEFieldArray : IBinaryData
	{
		private BYTEField[] data;
		private string name;

		public event OutOfRangeEventHandler OutOfRange;

		public BYTEFieldArray()
		{
			data = new BYTEField[1];
			// The default form holds one 0 to 255 element named after BYTEField.
			data[0] = new BYTEField();
			data[0].OutOfRange += new OutOfRangeEventHandler(BYTEFieldArray_OutOfRange);
			name = GetType().Name;
		}

		public BYTEFieldArray(int arraySize, string theName)
		{
			// A size below one is rejected, so every array has at least one entry.
			if (arraySize < 1)
				throw new ArgumentOutOfRangeException("arraySize", arraySize, "Cannot initialize array of less than one element.");

			data = new BYTEField[arraySize];
			for (int i = data.GetLowerBound(0); i <= data.GetUpperBound(0); i++)
			{
				data[i] = new BYTEField(theName);
				data[i].OutOfRange += new OutOfRangeEventHandler(BYTEFieldArray_OutOfRange);
			}
		}

		public BYTEFieldArray(int arraySize, byte minVal, byte maxVal, string theName)
		{
			if (arraySize < 1)
				throw new ArgumentOutOfRangeException("arraySize", arraySize, "Cannot initialize array of less than one element.");

			data = new BYTEField[arraySize];
			for (int i = data.GetLowerBound(0); i <= data.GetUpperBound(0); i++)
			{
				// Every element gets the same range and name, and the index is added only when an
				// event is forwarded.
				data[i] = new BYTEField(minVal, maxVal, theName);
				data[i].OutOfRange += new OutOfRangeEventHandler(BYTEFieldArray_OutOfRange);
			}
		}

		public void Read(Stream iStream)
		{
			for (int i = data.GetLowerBound(0); i <= data.GetUpperBound(0); i++)
				data[i].Read(iStream);
		}
		
		public bool Write(Stream oStream)
		{
			for (int i = data.GetLowerBound(0); i <= data.GetUpperBound(0); i++)
				data[i].Write(oStream);

			return true;
		}

		public BYTEField this[int index]
		{
			get
			{
				return data[index];
			}
			set
			{
				// An element assigned here is not subscribed, so this array does not forward its
				// OutOfRange events.
				data[index] = value;
			}
		}

		public int ArrayLowerBound
		{
			get
			{
				return data.GetLowerBound(0);
			}
		}

		public int ArrayUpperBound
		{
			get
			{
				return data.GetUpperBound(0);
			}
		}

        private int GetObjectIndex(object o)
        {
            for (int i = data.GetLowerBound(0); i <= data.GetUpperBound(0); i++)
            {
                // BYTEField does not override Equals, so only the same element object matches, and
                // -1 means the sender is not in the array.
                if (data[i].Equals(o))
                   return i;
            }

            return -1;
        }

		private void BYTEFieldArray_OutOfRange(object sender, OutOfRangeEventArgs e)
		{
			OnOutOfRange(e);
		}

        protected virtual void OnOutOfRange(OutOfRangeEventArgs e)
        {
            if (OutOfRange != null)
            {
                int index = GetObjectIndex(e.DataObject);
                if (index >= 0)
                {
                    // For element 1 named "Gain", the handler sees "Gain[1]", and the same event
                    // args object is changed in place. Without a subscriber nothing is renamed.
                    e.FieldName = string.Format("{0}[{1}]", e.FieldName, index);
                }

                OutOfRange(this, e);
            }
        }

        public override string ToString()
        {
            string result = "";

            for (int i = data.GetLowerBound(0); i <= data.GetUpperBound(0); i++)
            {
                result += data[i].ToString();
                // The separator is skipped after the last element, so values 4, 0 and 9 give "4,
                // 0, 9".
                if (i < data.GetUpperBound(0))
                {
                    result += ", ";
                }
            }

            return result;
        }
	}
}
