/*
 * Base for blocks stored as a length field followed by that many body bytes. Subclasses read
 * through it and then decode Data on their own. The Data setter keeps the length in step with the
 * body. Write emits the length and then the body.
 */
using System.IO;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Tormera.Common;

namespace Tormera.Data.Binary
{
    [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
    public class AdrLengthBlock : IBinaryData
    {
        private ADRData _length;
        private byte[] _data;

        public AdrLengthBlock()
        {
            _length = new ADRData();
            _data = new byte[0];
        }

        public AdrLengthBlock(Stream input)
        {
            // Uses the private InternalRead rather than the virtual Read. As a result, a subclass
            // override does not run while this base constructor is executing.
            InternalRead(input);
        }

        public int DataLength
        {
            get { return _length.Value; }
        }

        [Browsable(false)]
        public byte[] Data
        {
            get { return _data; }
            set
            {
                _data = value;
                // Writes the new length into the existing length field. After the parameterless
                // constructor that field already exists, so assigning Data is enough to prepare a
                // block for Write.
                _length.Value = _data.GetLength(0);
            }
        }

        public override string ToString()
        {
            var sw = new StringWriter();
            sw.WriteLine(string.Format(AdrLengthBlockText.DataLength, _length.Value));
            // Body bytes are listed as two-digit hex separated by commas, for example "0A, FF".
            var s = new System.Text.StringBuilder(AdrLengthBlockText.DataString);
            for (int a = _data.GetLowerBound(0); a <= _data.GetUpperBound(0); a++)
            {
                if (a > _data.GetLowerBound(0)) s.Append(", ");
                s.Append(_data[a].ToString("X2"));
            }
            sw.WriteLine(s.ToString());
            return sw.ToString();
        }

        #region IBinaryData Members

        public virtual void Read(Stream input)
        {
            InternalRead(input);
        }

        private void InternalRead(Stream input)
        {
            _length = new ADRData(input);
            _data = new byte[_length.Value];
            // Reads until the body is in or the stream ends; if it ends early, the unread tail
            // stays zero without any error.
            input.ReadAtLeast(_data, _length.Value, false);
        }

        public virtual bool Write(Stream output)
        {
            _length.Write(output);

            // For a zero length only the length field is written.
            if (_length.Value > 0)
                output.Write(_data, 0, _length.Value);

            return true;
        }

        #endregion
    }

}
