/*
 * A static table from 32-bit status values to constant names. GetErrorCodeName returns null for
 * any value not listed, so callers must supply their own fallback text.
 */
using System.Collections.Generic;

namespace Launcher.Reporting
{
    /// <summary>
    /// Maps Windows NT status codes that a crashed process may exit with to their constant names.
    /// </summary>
    public class NtStatusCodes
    {
        /// <summary>
        /// The keys are unsigned, so a signed exit code has to be cast to uint before lookup, or it
        /// will never match.
        /// </summary>
        private static readonly IDictionary<uint, string> Names = new Dictionary<uint, string>()
        {
            {0x80000003, "STATUS_BREAKPOINT"},
            {0xC0000005, "STATUS_ACCESS_VIOLATION"},
            {0xC0000017, "STATUS_NO_MEMORY"},
            {0xC000001D, "STATUS_ILLEGAL_INSTRUCTION"},
            {0xC0000094, "STATUS_INTEGER_DIVIDE_BY_ZERO"},
            {0xC00000FD, "STATUS_STACK_OVERFLOW"},
            {0xC0000135, "STATUS_DLL_NOT_FOUND"},
            {0xC0000139, "STATUS_ENTRYPOINT_NOT_FOUND"},
            {0xC000013A, "STATUS_CONTROL_C_EXIT"},
            {0xC0000142, "STATUS_DLL_INIT_FAILED"},
            {0xC0000374, "STATUS_HEAP_CORRUPTION"},
            {0xC0000409, "STATUS_STACK_BUFFER_OVERRUN"},
        };

        public static string GetErrorCodeName(uint errorCode)
        {
            string name;
            return Names.TryGetValue(errorCode, out name) ? name : null;
        }
    }
}
