/*
 * Maps a small fixed set of process exit codes to symbolic names.
 */
using System.Collections.Generic;

namespace Launcher.Reporting
{
    public class SpecificExceptionCodes
    {
        private static readonly IDictionary<uint, string> Names = new Dictionary<uint, string>()
        {
            {1, "UNABLE_TO_INIT_DXGI"},
            {0xCFFFFFFF, "STATUS_APPLICATION_HANG"},
            {0xE06D7363, "STATUS_CPP_EH_EXCEPTION"},
            {0xE0434F4D, "STATUS_CLR_EXCEPTION"},
            {0xBADDC0DE, "BAD_CODE"},
            {0xBADDC0FE, "BAD_COFE"},
        };

        /// <summary>
        /// Unknown codes return null instead of throwing, so callers must handle a missing name;
        /// known codes are looked up twice, once for the membership test and once for the read.
        /// </summary>
        public static string GetErrorCodeName(uint errorCode)
        {
            if (!Names.ContainsKey(errorCode))
                return null;

            return Names[errorCode];
        }
    }
}
