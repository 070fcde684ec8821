/*
 * Parses a length-prefixed block into a reboot record: the kind of the last reboot, when it
 * happened, and how many reboots have occurred. Read first lets AdrLengthBlock load the raw body.
 * It then decodes that body in order: one reboot-type byte, a seven-byte AdrRtc time stamp, and a
 * word holding the count. ToString formats these values as two lines of text.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Tormera.Common;
using Tormera.Common.Properties;

namespace Tormera.Data.Binary
{
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
	public class ADRLastRebootBlock : AdrLengthBlock
    {
		AdrRebootType _rebootType;
		AdrRtc _lastReboot;
		WORDField _numReboots;

		public ADRLastRebootBlock()
		{
		}

		/// <summary>
		/// Runs the overriding Read. The interpreted properties are filled only after Read, and
		/// after the parameterless constructor they are unset.
		/// </summary>
		public ADRLastRebootBlock(Stream iStream)
		{
			this.Read(iStream);
		}
	
		public override void Read(Stream input)
		{
			//first read in the length and bytes from the base class
			base.Read(input);

			//now interpret the standard block data
			MemoryStream ms = new MemoryStream(this.Data);

			//Reboot Type
			_rebootType = (AdrRebootType) ms.ReadByte();
			
			//Last Reboot Time
			_lastReboot = new AdrRtc(ms);
			
			//Num Reboots
			_numReboots = new WORDField();
			_numReboots.Read(ms);
		}

		//Interpreted Data
		public AdrRebootType RebootType
		{
			get { return _rebootType; }
		}

		[TypeConverter(typeof(ExpandableObjectConverter))]
		public AdrRtc LastReboot
		{
			get { return _lastReboot; }
		}

		public int NumberOfReboots
		{
			get { return _numReboots.Value; }
		}
      
		public override string ToString()
		{
			var s = new StringWriter();
			s.WriteLine( "{0}, ", ADRLastRebootBlockText.HeaderTitle );
			// The reboot type is printed by its enum name in upper case. The time follows as
			// HH:mm:ss, and the date uses the format from the application settings.
			s.Write("{0}: {1} ", ADRLastRebootBlockText.LastRebootAttribute, RebootType.ToString("G").ToUpper());
			s.Write("{0} {1:HH:mm:ss} ", ADRLastRebootBlockText.AtAttribute, LastReboot.Date);
			s.Write("{0} {1} ", ADRLastRebootBlockText.OnAttribute, LastReboot.Date.ToString(Settings.Default.DateFormat));
			s.WriteLine("{0}: {1} ", ADRLastRebootBlockText.NumRebootsAttribute, NumberOfReboots);
			return s.ToString();
		}
		
	}
}
