using System;
using System.IO;
using Tormera.Data.Binary;

namespace Tormera.Data.Binary.Example
{
    /// <summary>
    /// Reads a last reboot, a sensor array and a violation block, one after the other, from the
    /// file named on the command line and prints the text of each.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var input = File.OpenRead(args[0]))
            {
                Console.WriteLine(new ADRLastRebootBlock(input));
                Console.WriteLine(new ADRSensorArrayBlock(input));
                Console.WriteLine(new ADRViolationBlock(input));
            }
        }
    }
}
