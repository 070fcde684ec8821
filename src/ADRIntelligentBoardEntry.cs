/*
 * Reads, writes and formats one intelligent-board record. The record holds a slot byte and a type
 * byte, then fields that depend on the type. Read and Write decide which fields are present using
 * the same board-type tests. Storage types carry a 32-bit media size and a word of file-wrap
 * flags. Serial-capable types carry one or two serial-port blocks after that.
 * AdrIntelligentBoardEntryOutputTextBuilder turns a finished entry into a single line of "name:
 * value " pairs, and its type lists mirror those same presence rules.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;
using Tormera.Common;

namespace Tormera.Data.Binary
{
    [TypeConverter(typeof(ADRIntelligentBoardEntryConverter))]
    public class ADRIntelligentBoardEntry : IBinaryData
	{
		int						_boardSlot;
		ADRIntelligentBoardType _boardType;
		/// <summary>
		/// Holds a size only for the four storage board types. For every other type Read replaces
		/// it with a fresh empty field.
		/// </summary>
		DWORDField				_mediaSize;
		bool					_wrapPVR;
		bool					_wrapBin;
		bool					_wrapEvent;
		ADRSerialPortInfoBlock[] _serialPorts;
        /// <summary>
        /// Set only by Read, from the flag word it decodes. Changing the WrapPVRFiles, WrapBinFiles
        /// or WrapEventFiles properties afterwards does not update this mask.
        /// </summary>
        int						_fileWrapMask;

		public ADRIntelligentBoardEntry()
        {
            _mediaSize = new DWORDField();
            _serialPorts = new ADRSerialPortInfoBlock[0];
        }

        public ADRIntelligentBoardEntry(Stream iStream)
        {
            Read(iStream);
        }

        public int BoardSlot
        {
            get { return _boardSlot; }
            set 
            {
                // Only the setter enforces the 0 to 9 range. Read stores whatever slot byte the
                // stream holds, and at end of stream that is -1.
                if (value < 0 || value > 9)
                    throw new ArgumentOutOfRangeException("BoardSlot");

                _boardSlot = value;  
            }
        }

        public ADRIntelligentBoardType BoardType
        {
            get { return _boardType; }
            set { _boardType = value; }
        }

        public long MediaSize
        {
            get { return _mediaSize.Value; }
            // The long is cast to uint in an unchecked context, so only its low 32 bits are kept.
            // For example, 4294967297 is stored as 1.
            set { _mediaSize.Value = (uint)value; }
        }

        public bool WrapPVRFiles
        {
            get { return _wrapPVR; }
            set { _wrapPVR = value; }
        }

        public bool WrapBinFiles
        {
            get { return _wrapBin; }
            set { _wrapBin = value; }
        }

        public bool WrapEventFiles
        {
            get { return _wrapEvent; }
            set { _wrapEvent = value; }
        }

        public ADRSerialPortInfoBlock[] SerialPorts
        {
            get { return _serialPorts; }
            set { _serialPorts = value; }
        }

        /// <summary>
        /// Read-only and filled only by Read. It comes from the same flags word as the three wrap
        /// booleans.
        /// </summary>
        public int FileWrapMask
        {
            get { return _fileWrapMask; }
        }

        #region IBinaryData Members

        public void Read(Stream iStream)
        {
            _boardSlot = iStream.ReadByte();
            _boardType = (ADRIntelligentBoardType)iStream.ReadByte();

            // The media size and the wrap-flag word are present only for these four types. Write
            // tests the same four, so a record read here is written back with the same layout.
            if (_boardType == ADRIntelligentBoardType.CPS_SRAM_Serial ||
                _boardType == ADRIntelligentBoardType.SRAM_2MB ||
                _boardType == ADRIntelligentBoardType.PCMCIA ||
				_boardType == ADRIntelligentBoardType.SDCard)
            {
				_mediaSize = new DWORDField(iStream);
				// One word-sized flag field. Bits 0, 1 and 2 map to PVR, bin and event file
				// wrapping.
				BYTEFlagsFieldArray wrapFlags = new BYTEFlagsFieldArray(1, FlagSize.FlagsWORD, false);
				wrapFlags.Read(iStream);
				_wrapPVR = wrapFlags.GetFlag(0, 0);
				_wrapBin = wrapFlags.GetFlag(0, 1);
				_wrapEvent = wrapFlags.GetFlag(0, 2);
				_fileWrapMask = wrapFlags.GetFieldByteValue(0, 0);
            }
            else
            {
                // Types without storage get default values here, so no values linger from an
                // earlier Read on the same instance.
                _mediaSize = new DWORDField();
				_wrapPVR = false;
				_wrapBin = false;
				_wrapEvent = false;
				_fileWrapMask = 0;
            }
			// The number of port blocks that follow is fixed by the board type: 2 for Serial, 1
			// for CPS_SRAM_Serial and SDCard, and 0 otherwise.
			int nPorts = 0;
            switch (_boardType)
            {
				case ADRIntelligentBoardType.Serial:
					nPorts = 2;
				    break;
                case ADRIntelligentBoardType.CPS_SRAM_Serial:
		        case ADRIntelligentBoardType.SDCard:
					nPorts = 1;
			        break;
				default:
					nPorts = 0;
					break;
            }
    
            // The port blocks are read in order after any media fields. For zero ports the loop
            // body never runs and the array stays empty.
            _serialPorts = new ADRSerialPortInfoBlock[nPorts];
            for (int a = _serialPorts.GetLowerBound(0); a <= _serialPorts.GetUpperBound(0); a++)
                _serialPorts[a] = new ADRSerialPortInfoBlock(iStream);
        }

        public bool Write(Stream oStream)
        {
            oStream.WriteByte((byte)_boardSlot);
            oStream.WriteByte((byte)_boardType);

            if (_boardType == ADRIntelligentBoardType.CPS_SRAM_Serial ||
                _boardType == ADRIntelligentBoardType.SRAM_2MB ||
				_boardType == ADRIntelligentBoardType.PCMCIA ||
				_boardType == ADRIntelligentBoardType.SDCard)
            {
                _mediaSize.Write(oStream);
				// The word is rebuilt from the three booleans alone. Every bit other than 0, 1 and
				// 2 comes from a freshly made field, and FileWrapMask is not written.
				BYTEFlagsFieldArray wrapFlags = new BYTEFlagsFieldArray(1, FlagSize.FlagsWORD, false);
				wrapFlags.SetFlag(0, 0, _wrapPVR);
				wrapFlags.SetFlag(0, 1, _wrapBin);
				wrapFlags.SetFlag(0, 2, _wrapEvent);
				wrapFlags.Write(oStream);
            }

            // Writes as many port blocks as the array holds. For the output to read back
            // correctly, SerialPorts must hold exactly the count Read derives from BoardType.
            for (int a = _serialPorts.GetLowerBound(0); a <= _serialPorts.GetUpperBound(0); a++)
                _serialPorts[a].Write(oStream);

            return true;
        }

        #endregion
    }


	/// <summary>
	/// Builds the text once, in the constructor. OutputText then returns that same string, even if
	/// the entry changes afterwards.
	/// </summary>
	public class AdrIntelligentBoardEntryOutputTextBuilder
	{
		private string _outputText;

	    /// <summary>
	    /// These four lists follow the board-type rules that Read uses. A field is printed only
	    /// when the entry's type carries it.
	    /// </summary>
	    private static  List<ADRIntelligentBoardType> MEDIASIZEVALIDTYPES = new List<ADRIntelligentBoardType>
	                        {ADRIntelligentBoardType.CPS_SRAM_Serial, ADRIntelligentBoardType.SRAM_2MB, ADRIntelligentBoardType.PCMCIA, ADRIntelligentBoardType.SDCard};
        private static  List<ADRIntelligentBoardType> FILEWRAPVALIDTYPES = new List<ADRIntelligentBoardType>
	                        {ADRIntelligentBoardType.CPS_SRAM_Serial, ADRIntelligentBoardType.SRAM_2MB, ADRIntelligentBoardType.PCMCIA, ADRIntelligentBoardType.SDCard};
        private static  List<ADRIntelligentBoardType> SERIALPORT1VALIDTYPES = new List<ADRIntelligentBoardType>
                            {ADRIntelligentBoardType.CPS_SRAM_Serial, ADRIntelligentBoardType.Serial, ADRIntelligentBoardType.SDCard};
        private static  List<ADRIntelligentBoardType> SERIALPORT2VALIDTYPES = new List<ADRIntelligentBoardType> 
                            {ADRIntelligentBoardType.Serial};

		public AdrIntelligentBoardEntryOutputTextBuilder(ADRIntelligentBoardEntry entry)
	    {
	        ProcessOutputText(entry);
	    }

        private void ProcessOutputText(ADRIntelligentBoardEntry entry)
        {
            var outputText = new StringWriter();
	        
            // The slot is printed in hex without padding and the type as its number, so slot 3 of
            // type 5 gives "3" and "5".
            outputText.Write("{0}: {1:x} ", ADREquipmentInfoBlockText.SlotAttribute, entry.BoardSlot);
            outputText.Write("{0}: {1} ", ADREquipmentInfoBlockText.TypeAttribute, entry.BoardType.ToString("D"));

            if (MEDIASIZEVALIDTYPES.Contains(entry.BoardType))
                outputText.Write("{0}: {1} ", ADREquipmentInfoBlockText.MediaSizeAttribute, entry.MediaSize);

            if (FILEWRAPVALIDTYPES.Contains(entry.BoardType))
                outputText.Write("{0}: {1:x2} ", ADREquipmentInfoBlockText.FileWrapMaskAttribute, entry.FileWrapMask);

            // Types listed here have at least one port after Read, so index 0 exists. An entry
            // built with the parameterless constructor has an empty array, and indexing it throws.
            if (SERIALPORT1VALIDTYPES.Contains(entry.BoardType))
            {
                outputText.Write("{0}: {1} ", ADREquipmentInfoBlockText.CPBaudAttribute, (entry.BoardType == ADRIntelligentBoardType.Other) ? 57600 : entry.SerialPorts[0].BaudRate);
                outputText.Write("{0}: {1:x2} ", ADREquipmentInfoBlockText.CPMaskAttribute, entry.SerialPorts[0].CPMask);
            }

            // Only Serial reaches this block, and Read gives it two ports, so index 1 exists. Both
            // ports are printed under the same attribute names.
            if (SERIALPORT2VALIDTYPES.Contains(entry.BoardType))
            {
                outputText.Write("{0}: {1} ", ADREquipmentInfoBlockText.CPBaudAttribute, entry.SerialPorts[1].BaudRate);
                outputText.Write("{0}: {1:x2} ", ADREquipmentInfoBlockText.CPMaskAttribute, entry.SerialPorts[1].CPMask);
            }

	        _outputText = outputText.ToString();
        }

        public string OutputText
		{
			get { return _outputText; }
		}
	}
}
