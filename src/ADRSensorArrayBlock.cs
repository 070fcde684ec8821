/*
 * Treats each byte of a length-prefixed block body as one sensor-array type. The Entries setter
 * keeps the raw Data bytes and the array list in step. ToString lists each array together with the
 * range of flow numbers it covers. The extension methods give the number of flows each array type
 * uses, and a display label for a flow within an array. Flow numbers run on from one array to the
 * next, so both ToString and callers depend on FlowsForArray.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Resources;
using Tormera.Common;

namespace Tormera.Data.Binary
{
    [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
    public class ADRSensorArrayBlock : AdrLengthBlock
	{
		ADRSensorArrayType[] _arrays;

		public ADRSensorArrayBlock()
		{}

		public ADRSensorArrayBlock(Stream input)
			: base(input)
		{
			_arrays = new ADRSensorArrayType[this.Data.GetLength(0)];

			for (int i = this.Data.GetLowerBound(0); i <= this.Data.GetUpperBound(0); i++)
				_arrays[i] = (ADRSensorArrayType)Data[i];
		}

		/// <summary>
		/// Builds numArrays entries that all have the same type. Assigning through Entries also
		/// sets Data and the stored length.
		/// </summary>
		public ADRSensorArrayBlock(int numArrays, ADRSensorArrayType arrayType)
		{
			var entries = new ADRSensorArrayType[numArrays];
			for (int a=0 ; a < entries.Length; a++)
			{
				entries[a] = arrayType;
			}
			Entries = entries;
		}

		public ADRSensorArrayType[] Entries
		{
			get { return _arrays; }
			set
			{
				_arrays = value;
                // Replacing Data also updates the base length, so Write emits one byte per array.
                Data = new byte[_arrays.GetLength(0)];
				for (int i = _arrays.GetLowerBound(0); i <= _arrays.GetUpperBound(0); i++)
					Data[i] = (byte)_arrays[i];
			}
		}

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.IO.StringWriter.WriteLine(System.String,System.Object,System.Object,System.Object)")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override string ToString()
		{
			var rm = new ResourceManager(this.GetType());
			var s = new StringWriter();
			// Flow numbers are one-based and cumulative. For AT_2TUBE followed by AT_1LOOP, the
			// lines show flows 1 to 2 and then 3 to 3.
			int flowNumber = 1;
		    
			s.WriteLine( rm.GetString( "ArrayInfoHeader" ));
			s.WriteLine( rm.GetString( "ArrayInfoHeader2" ) );
		    
			for (int a = _arrays.GetLowerBound(0); a <= _arrays.GetUpperBound(0); a++)
			{
				// An array with zero flows, such as AT_NONE, prints an end number one below its
				// start and does not advance the count. The type name is itself looked up as a
				// resource key.
				s.WriteLine( rm.GetString("ArrayInfoData"), (int)_arrays[a], flowNumber, flowNumber + _arrays[a].FlowsForArray() - 1, rm.GetString(_arrays[a].ToString()));
				flowNumber += _arrays[a].FlowsForArray();
			}
			return s.ToString();
		}
	}

    [SuppressMessage("Microsoft.Design", "CA1052:StaticHolderTypesShouldBeSealed")]
    public static class AdrSensorArrayTypeExtensions
	{
        /// <summary>
        /// Any type not listed here counts as one flow.
        /// </summary>
        public static int FlowsForArray(this ADRSensorArrayType arrayType)
		{
			switch (arrayType)
			{
				case ADRSensorArrayType.AT_NONE :
					return 0;
			    case ADRSensorArrayType.AT_1TUBE:
			    case ADRSensorArrayType.AT_1AX:
			    case ADRSensorArrayType.AT_1LOOP:
			    case ADRSensorArrayType.AT_1WIM:
			        return 1;
			    case ADRSensorArrayType.AT_2TUBE:
			    case ADRSensorArrayType.AT_1TUBE5:
			    case ADRSensorArrayType.AT_BIDIRTUBE:
			    case ADRSensorArrayType.AT_2AX:
			    case ADRSensorArrayType.AT_1AX5:
			    case ADRSensorArrayType.AT_BIDIRAX:
			    case ADRSensorArrayType.AT_2LOOP:
			    case ADRSensorArrayType.AT_3LP2LN:
			    case ADRSensorArrayType.AT_AXLPAX:
			    case ADRSensorArrayType.AT_LPAXLP:
			    case ADRSensorArrayType.AT_WMLPWM:
			    case ADRSensorArrayType.AT_WMLPWMA:
			    case ADRSensorArrayType.AT_WMLPWMW:
			    case ADRSensorArrayType.AT_WMWM:
			    case ADRSensorArrayType.AT_WMWMA:
			    case ADRSensorArrayType.AT_WMWMW:
			    case ADRSensorArrayType.AT_LPWMLP:
			    case ADRSensorArrayType.AT_LPWMLPA:
			    case ADRSensorArrayType.AT_LPWMLPW:
			    case ADRSensorArrayType.AT_TBLPTB:
			    case ADRSensorArrayType.AT_LPTBLP:
                case ADRSensorArrayType.AT_4AX2LP:
			    case ADRSensorArrayType.AT_4WM2LP:
			        return 2;
				case ADRSensorArrayType.AT_4LP3LN :
					return 3;
				case ADRSensorArrayType.AT_4TUBE :
                case ADRSensorArrayType.AT_4AX:
				    return 4;
				default :
					return 1;
			}
		}

		public static string LabelForFlow(this ADRSensorArrayType arrayType, int flowWithinArray)
		{
			// The upper bound is clamped at 0, so a zero-flow type still accepts flow index 0.
			var maxFlowIndex = System.Math.Max(FlowsForArray(arrayType)-1, 0);
			if (flowWithinArray < 0 || flowWithinArray > maxFlowIndex)	
				throw new System.ArgumentOutOfRangeException("flowWithinArray", "The flow within the array must be between 0 and {0}.".FormatWith(maxFlowIndex));
			
			// This one-based default is what the remaining multi-flow types return, such as
			// AT_4TUBE or AT_1TUBE5, for example "Flow 2" for index 1.
			string label = "Flow {0}".FormatWith(flowWithinArray + 1);
			
			switch (arrayType)
			{
				case ADRSensorArrayType.AT_1TUBE :
				case ADRSensorArrayType.AT_1AX :
				case ADRSensorArrayType.AT_1LOOP :
				case ADRSensorArrayType.AT_1WIM :
					// Single-flow arrays need no label, so they return an empty string.
					label = "";
					break;
                case ADRSensorArrayType.AT_2TUBE:
				case ADRSensorArrayType.AT_BIDIRTUBE:
				case ADRSensorArrayType.AT_2AX :
				case ADRSensorArrayType.AT_BIDIRAX :
				case ADRSensorArrayType.AT_2LOOP :
				case ADRSensorArrayType.AT_AXLPAX :
				case ADRSensorArrayType.AT_LPAXLP :
				case ADRSensorArrayType.AT_WMLPWM :
				case ADRSensorArrayType.AT_WMLPWMA :
				case ADRSensorArrayType.AT_WMLPWMW :
				case ADRSensorArrayType.AT_WMWM :
				case ADRSensorArrayType.AT_WMWMA :
				case ADRSensorArrayType.AT_WMWMW :
				case ADRSensorArrayType.AT_LPWMLP :
				case ADRSensorArrayType.AT_LPWMLPA :
				case ADRSensorArrayType.AT_LPWMLPW :
				case ADRSensorArrayType.AT_TBLPTB :
				case ADRSensorArrayType.AT_LPTBLP :
					// These two-flow types use one resource label for flow 0 and another for flow
					// 1.
					label = flowWithinArray == 0 ? Resource.LabelForFlow0OnTwoFlowDirectionalArray : Resource.LabelForFlow1OnTwoFlowDirectionalArray;
					break;
			}

			return label;
		}
	}
}
