/*
 * Decodes a violation-alarm configuration block whose payload holds only the limits that some
 * output reports. Read lets the base class load the payload, then parses it in a fixed order.
 * First comes a settings byte with the serial and opto operations, then each output's violation
 * bit mask when that output is on for alarms. After that comes one value for each violation whose
 * bit is set in either mask. ViolationInUse does those bit tests for Read, ToString and callers,
 * and the value properties return whatever each field holds.
 */
using System;
using System.IO;

namespace Tormera.Data.Binary
{
	public class ADRViolationBlock : AdrLengthBlock
	{
		/// <summary>
		/// ToString indexes these arrays with the operation enum values, so their order has to
		/// follow those values.
		/// </summary>
		private readonly static string[] ADRViolationSerialOperationDescs = { Resource.OFF, Resource.OnForAlarms, Resource.OnForVehicleMonitor };
		private readonly static string[] ADRViolationOptoOperationDescs = { Resource.OFF, Resource.SameAsCom1, Resource.OnForAlarms, Resource.AlwaysOn };

        private WORDField _serialMask;
        private WORDField _optoMask;

		private ADRViolationSerialOperation _serialOperation;
		private ADRViolationOptoOperation	_optoOperation;
		
		private WORDField _maxWheelWeight;
		private WORDField _maxAxleWeight;
		private WORDField _maxGroupWeight;
		private DWORDField _maxGrossWeight;
		private WORDField _bridgeFormula;
		private WORDField _maxSpeed;
		private WORDField _minSpeed;
		private WORDField _overAccelerated;
		private WORDField _overDecelerated;

        public ADRViolationBlock()
        {
            // InitVariables must run before Read, since Read calls Read on these field objects,
            // which would otherwise be null.
            InitVariables();
        }

		public ADRViolationBlock(Stream iStream)
        {
            InitVariables();
			Read(iStream);
        }

		public override void Read(Stream input)
		{
			base.Read(input);

			// The rest of the parse reads from Data through this separate stream rather than from
			// input.
			MemoryStream stream = new MemoryStream(Data);

			// An empty payload reads as both operations off.
			byte VSetting = (byte) Math.Max(stream.ReadByte(), 0);
			// The low nibble is the serial operation and the high nibble is the opto operation, so
			// 0x21 gives serial 1 and opto 2.
			_serialOperation = (ADRViolationSerialOperation)(VSetting & 0xF);
			_optoOperation = (ADRViolationOptoOperation)((VSetting & 0xF0) >> 4);

            // A mask is present in the payload only when its output is on for alarms. Otherwise it
            // is set to 0, which turns off every violation for that output.
            if (_serialOperation == ADRViolationSerialOperation.OnForAlarms)
            {
                _serialMask.Read(stream);
            }
            else
            {
                _serialMask.Value = 0;
            }
            if (_optoOperation == ADRViolationOptoOperation.OnForAlarms)
            {
                _optoMask.Read(stream);
            }
            else
            {
                _optoMask.Value = 0;
            }

			// These reads must stay in this order, since each value follows the previous one in
			// the payload with nothing to mark which ones are present. A violation with no bit in
			// either mask is skipped, and its field keeps whatever value it held before this call.
			if (ViolationInUse(ADRViolationFlag.MaxWheelWeight, ADRViolationOutput.SerialOrOpto))
				_maxWheelWeight.Read(stream);

			if (ViolationInUse(ADRViolationFlag.MaxAxleWeight, ADRViolationOutput.SerialOrOpto))
				_maxAxleWeight.Read(stream);

			if (ViolationInUse(ADRViolationFlag.MaxGroupWeight, ADRViolationOutput.SerialOrOpto))
				_maxGroupWeight.Read(stream);

			// Gross weight is the one DWORDField here, so it takes that field's width in the
			// payload rather than a WORDField's.
			if (ViolationInUse(ADRViolationFlag.MaxGrossWeight, ADRViolationOutput.SerialOrOpto))
				_maxGrossWeight.Read(stream);

			if (ViolationInUse(ADRViolationFlag.BridgeFormula, ADRViolationOutput.SerialOrOpto))
				_bridgeFormula.Read(stream);

			if (ViolationInUse(ADRViolationFlag.MaxSpeed, ADRViolationOutput.SerialOrOpto))
				_maxSpeed.Read(stream);

			if (ViolationInUse(ADRViolationFlag.MinSpeed, ADRViolationOutput.SerialOrOpto))
				_minSpeed.Read(stream);

			if (ViolationInUse(ADRViolationFlag.OverAccelerated, ADRViolationOutput.SerialOrOpto))
				_overAccelerated.Read(stream);

			if (ViolationInUse(ADRViolationFlag.OverDecelerated, ADRViolationOutput.SerialOrOpto))
				_overDecelerated.Read(stream);
		}

		/// <summary>
		/// Creates every field object, so the fields of violations absent from the masks still hold
		/// these initial values after the first Read.
		/// </summary>
		private void InitVariables()
		{
            _serialMask = new WORDField();
            _optoMask = new WORDField();
			_maxWheelWeight = new WORDField();
			_maxAxleWeight = new WORDField();
			_maxGroupWeight = new WORDField();
			_maxGrossWeight = new DWORDField();
			_bridgeFormula = new WORDField();
			_maxSpeed = new WORDField();
			_minSpeed = new WORDField();
			_overAccelerated = new WORDField();
			_overDecelerated = new WORDField();
        }

		public bool ViolationInUse(ADRViolationFlag violationType, ADRViolationOutput outputSelection)
		{
            // Each flag selects one bit, so a flag value of 3 gives mask 0x0008. The result is
            // cast to ushort, so flag values of 16 or more give 0 and never report in use.
            var mask = (ushort)(1 << (int)violationType);
			bool violationInUse = false;

			// A selection outside the four cases matches no case and returns false.
			switch(outputSelection)
			{
				case ADRViolationOutput.Serial:
                    if ((_serialMask.Value & mask) > 0)
                    {
                        violationInUse = true;
                    }

					break;

				case ADRViolationOutput.Opto:
                    if ((_optoMask.Value & mask) > 0)
                    {
                        violationInUse = true;
                    }
					break;

				// SerialAndOpto needs the bit in both masks and SerialOrOpto in either; Read and
				// ToString use the latter.
				case ADRViolationOutput.SerialAndOpto:
                    if ((_serialMask.Value & mask) > 0 && (_optoMask.Value & mask) > 0)
                    {
                        violationInUse = true;
                    }
					break;

				case ADRViolationOutput.SerialOrOpto:
                    if ((_serialMask.Value & mask) > 0 || (_optoMask.Value & mask) > 0)
                    {
                        violationInUse = true;
                    }
                    break;
			}

			return violationInUse;
		}

		public ADRViolationSerialOperation SerialOutOperation
		{
			get
			{
				return _serialOperation;
			}
		}

		public ADRViolationOptoOperation OptoOutOperation
		{
			get
			{
				return _optoOperation;
			}
		}

		/// <summary>
		/// Each value property returns its field whatever the masks say, so check ViolationInUse to
		/// know whether the value was parsed.
		/// </summary>
		public int MaxWheelWeight
		{
			get
			{
				return _maxWheelWeight.Value;
			}
		}
		public int MaxAxleWeight
		{
			get
			{
				return _maxAxleWeight.Value;
			}
		}
		public int MaxGroupWeight
		{
			get
			{
				return _maxGroupWeight.Value;
			}
		}

		public long MaxGrossWeight
		{
			get
			{
				return _maxGrossWeight.Value;
			}
		}

		public int	BridgeFormula
		{
			get
			{
				return _bridgeFormula.Value;
			}
		}

		public int MaxSpeed
		{
			get
			{
				return _maxSpeed.Value;
			}
		}

		public int MinSpeed
		{
			get
			{
				return _minSpeed.Value;
			}
		}

		public int OverAccelerated
		{
			get
			{
				return _overAccelerated.Value;
			}
		}

		public int OverDecelerated
		{
			get
			{
				return _overDecelerated.Value;
			}
		}

        /// <summary>
        /// Writes a header line, then one line that lists both operations and each in-use value as
        /// label: value pairs, each followed by a space.
        /// </summary>
        public override string ToString()
        {
            StringWriter writer = new StringWriter();

            writer.WriteLine("{0}, ", ADRViolationBlockText.HeaderTitle);
			// The operation values index the description arrays, so serial must be 0 to 2 and opto
			// 0 to 3, or this throws IndexOutOfRangeException.
			writer.Write("{0}: {1} ", ADRViolationBlockText.VSerialAttribute, ADRViolationSerialOperationDescs[(int) SerialOutOperation]);
            writer.Write("{0}: {1} ", ADRViolationBlockText.VOptoAttribute, ADRViolationOptoOperationDescs[(int)OptoOutOperation]);

            // These use the same SerialOrOpto test and order as Read, so only values that were
            // parsed are printed.
            if (ViolationInUse(ADRViolationFlag.MaxWheelWeight, ADRViolationOutput.SerialOrOpto))
                writer.Write("{0}: {1} ", ADRViolationBlockText.MaxWheelWeightAttribute, MaxWheelWeight);

            if (ViolationInUse(ADRViolationFlag.MaxAxleWeight, ADRViolationOutput.SerialOrOpto))
                writer.Write("{0}: {1} ", ADRViolationBlockText.MaxAxleWeightAttribute, MaxAxleWeight);

            if (ViolationInUse(ADRViolationFlag.MaxGroupWeight, ADRViolationOutput.SerialOrOpto))
                writer.Write("{0}: {1} ", ADRViolationBlockText.MaxGroupWeightAttribute, MaxGroupWeight);

            if (ViolationInUse(ADRViolationFlag.MaxGrossWeight, ADRViolationOutput.SerialOrOpto))
                writer.Write("{0}: {1} ", ADRViolationBlockText.MaxGrossWeightAttribute, MaxGrossWeight);

            if (ViolationInUse(ADRViolationFlag.BridgeFormula, ADRViolationOutput.SerialOrOpto))
                writer.Write("{0}: {1} ", ADRViolationBlockText.BridgeFormulaAttribute, BridgeFormula);

            if (ViolationInUse(ADRViolationFlag.MaxSpeed, ADRViolationOutput.SerialOrOpto))
                writer.Write("{0}: {1} ", ADRViolationBlockText.MaxSpeedAttribute, MaxSpeed);

            if (ViolationInUse(ADRViolationFlag.MinSpeed, ADRViolationOutput.SerialOrOpto))
                writer.Write("{0}: {1} ", ADRViolationBlockText.MinSpeedAttribute, MinSpeed);

            if (ViolationInUse(ADRViolationFlag.OverAccelerated, ADRViolationOutput.SerialOrOpto))
                writer.Write("{0}: {1} ", ADRViolationBlockText.OverAcceleratedAttribute, OverAccelerated);

            if (ViolationInUse(ADRViolationFlag.OverDecelerated, ADRViolationOutput.SerialOrOpto))
                writer.Write("{0}: {1} ", ADRViolationBlockText.OverDeceleratedAttribute, OverDecelerated);

            writer.WriteLine("");

            return writer.ToString();
        }
    }
}
