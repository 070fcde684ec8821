namespace Tormera.Common.Properties
{
    /// <summary>
    /// The library's settings, in their plainest form: fixed values read through Default.
    /// </summary>
    internal sealed class Settings
    {
        private static readonly Settings defaultInstance = new Settings();

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The date format of ADRLastRebootBlock.ToString.
        /// </summary>
        public string DateFormat
        {
            get { return "dd/MM/yyyy"; }
        }
    }
}
