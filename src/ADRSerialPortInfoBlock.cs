/*
 * Holds a serial port's baud rate plus one settings byte that packs hardware type, operation mode
 * and modem-init choice into two-bit groups. Read takes a DWORDField for the baud rate and then
 * the settings byte, which it splits into the three settings. Write emits the same two items in
 * the same order and rebuilds the byte from those settings. The raw byte is also kept as CPMask,
 * which has no setter and is not used by Write.
 */
using System.IO;
using System.ComponentModel;

namespace Tormera.Data.Binary
{
	[TypeConverter(typeof(ADRSerialPortInfoBlockConverter))]
	public class ADRSerialPortInfoBlock : IBinaryData
	{
		private DWORDField		_baudRate;
		private ADRSerialPortSetting	_portSetting;
		private ADRSerialPortOperation	_portOperation;
		private ADRInitModemSetting _initModem;
		private byte			_cpMask;

        public ADRSerialPortInfoBlock()
        {
            // Only this constructor creates the baud field from fixed arguments; the stream
            // constructor builds it from the stream in Read instead.
            _baudRate = new DWORDField(0, 999999, false);
        }

		public ADRSerialPortInfoBlock(Stream iStream)
		{
			Read(iStream);
        }

        public long BaudRate
        {
            get
            {
                return _baudRate.Value;
            }
            set
            {
                _baudRate.Value = (uint)value;
            }
        }
        
        public ADRSerialPortSetting HardwareType
        {
            get
            {
                return _portSetting;
            }
            set
            {
                _portSetting = value;
            }
        }

        public ADRSerialPortOperation CommOperation
        {
            get
            {
                return _portOperation;
            }
            set
            {
                _portOperation = value;
            }
        }

        public ADRInitModemSetting InitModemSetting
        {
            get
            {
                return _initModem;
            }
            set
            {
                _initModem = value;
            }
        }

        public byte CPMask
        {
            get
            {
                return _cpMask;
            }
        }

		
        public void Read(Stream iStream)
        {
            _baudRate = new DWORDField(iStream);

            // At end of stream ReadByte returns -1, which this cast turns into 0xFF.
            byte setting = (byte)iStream.ReadByte();
            _cpMask = setting;
            // Bits 0-1, 2-3 and 4-5 give the three settings: for 0x26 that is 2, 1 and 2.
            _portSetting = (ADRSerialPortSetting)(setting & 3);
			_portOperation = (ADRSerialPortOperation)((setting & 0xC) >> 2);
            _initModem = (ADRInitModemSetting)((setting & 0x30) >> 4);
        }

        public bool Write(Stream oStream)
        {
            _baudRate.Write(oStream);

            // Each setting is shifted back to its two-bit slot, so bits 6-7 come out 0 as long as
            // every setting stays within 0 to 3.
            byte setting = (byte)((byte)_portSetting + ((byte)_portOperation << 2) + ((byte)_initModem << 4));
            oStream.WriteByte(setting);

            return true;
        }
	}
}
