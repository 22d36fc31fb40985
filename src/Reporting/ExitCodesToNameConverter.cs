/*
 * Turns an exit code into a name by trying two code lookups in order.
 */
using System;
using System.Linq;

namespace Launcher.Reporting
{
    /// <summary>
    /// Helper class for exit codes
    /// </summary>
    public class ExitCodesToNameConverter
    {
        public static string GetErrorCodeName(uint errorCode)
        {
            Func<uint, string>[] funcs = new Func<uint, string>[]
            {
                SpecificExceptionCodes.GetErrorCodeName,
                NtStatusCodes.GetErrorCodeName
            };

            // Select is lazy, so NtStatusCodes is queried only when SpecificExceptionCodes returns
            // null; the result is null if neither recognizes the code.
            return funcs.Select(tt => tt(errorCode))
                .FirstOrDefault(code => code != null);
        }
    }
}
