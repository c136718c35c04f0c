using System;
using Xunit.Runner.InProc.SystemConsole;

namespace NCommon.Tests
{
    /// <summary>
    /// Runs the tests, then leaves through Environment.Exit: under Mono, a plain return from Main
    /// sometimes aborts at shutdown in the runner's leftover threads after every test has passed.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] aArgs)
        {
            int vResult = ConsoleRunner.Run(aArgs).GetAwaiter().GetResult();
            Environment.Exit(vResult);
            return vResult;
        }
    }
}
