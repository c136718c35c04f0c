using System;
using NCommon;

namespace Example
{
    /// <summary>
    /// Prints, for each file named on the command line, whether the player supports it.
    /// </summary>
    public class Program
    {
        public static void Main(string[] aArgs)
        {
            foreach (string vFilename in aArgs)
            {
                Console.WriteLine(vFilename + ": " + (CCommon.IsFileSupported(vFilename) ? "supported" : "not supported"));
            }
        }
    }
}
