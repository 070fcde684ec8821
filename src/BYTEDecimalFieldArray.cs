/*
 * Groups a fixed number of BYTEDecimalField elements that are read and written back to back in
 * index order. The array subscribes to the OutOfRange event of each element it creates and raises
 * it again as its own. It appends the element's index to the field name so a handler can tell
 * which entry failed.
 */
using System;
using System.IO;

namespace Tormera.Data.Binary
{
	public class BYTEDecimalFieldArray : IBinaryData
	{
		private BYTEDecimalField[] data;

		public event OutOfRangeEventHandler OutOfRange;

		public BYTEDecimalFieldArray()
		{
			// The default form holds one element with the element's default 0 to 25.5 range.
			data = new BYTEDecimalField[1];
			data[0] = new BYTEDecimalField();
			data[0].OutOfRange += new OutOfRangeEventHandler(BYTEDecimalFieldArray_OutOfRange);
		}

		public BYTEDecimalFieldArray(int arraySize, string theName)
		{
			// A size below one is rejected, so every array has at least one entry.
			if (arraySize < 1)
				throw new ArgumentOutOfRangeException("arraySize", arraySize, "Cannot initialize array of less than one element.");

			data = new BYTEDecimalField[arraySize];
			for (int i = data.GetLowerBound(0); i <= data.GetUpperBound(0); i++)
			{
				data[i] = new BYTEDecimalField(theName);
				data[i].OutOfRange += new OutOfRangeEventHandler(BYTEDecimalFieldArray_OutOfRange);
			}
		}

		public BYTEDecimalFieldArray(int arraySize, double minVal, double maxVal, string theName)
		{
			if (arraySize < 1)
				throw new ArgumentOutOfRangeException("arraySize", arraySize, "Cannot initialize array of less than one element.");

			data = new BYTEDecimalField[arraySize];
			for (int i = data.GetLowerBound(0); i <= data.GetUpperBound(0); i++)
			{
				data[i] = new BYTEDecimalField(minVal, maxVal, theName);
				data[i].OutOfRange += new OutOfRangeEventHandler(BYTEDecimalFieldArray_OutOfRange);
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

		public BYTEDecimalField this[int index]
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
				// BYTEDecimalField does not override Equals, so only the same element object
				// matches, and -1 means the sender is not in the array.
				if (data[i].Equals(o))
				   return i;
			}

			return -1;
		}

		private void BYTEDecimalFieldArray_OutOfRange(object sender, OutOfRangeEventArgs e)
		{
			OnOutOfRange(e);
		}

		protected virtual void OnOutOfRange(OutOfRangeEventArgs e)
		{
			if (OutOfRange != null)
			{
				// For element 2 named "Axle", the forwarded name becomes "Axle[2]", and the event
				// args object itself is changed. Without a subscriber nothing is renamed.
				int index = GetObjectIndex(e.DataObject);
				if (index >= 0)
				{
					e.FieldName = string.Format("{0}[{1}]", e.FieldName, index);
				}

				OutOfRange(this, e);
			}
		}
	}
}
