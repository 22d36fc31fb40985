// Stand-in for the maker's Utils library (not available): MemoryUtils, which trims the process
// working set and reads the machine's physical memory.
namespace Utils
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;

    public static class MemoryUtils
    {
        /// <summary>Collects garbage and lets Windows page out what the process does not use.</summary>
        public static void MinimizeMemoryWorkingSet()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            using (var process = Process.GetCurrentProcess())
                SetProcessWorkingSetSize(process.Handle, (IntPtr)(-1), (IntPtr)(-1));
        }

        /// <summary>Removes as many pages as possible from the working set.</summary>
        public static void EmptyMemoryWorkingSet()
        {
            using (var process = Process.GetCurrentProcess())
                EmptyWorkingSet(process.Handle);
        }

        /// <summary>Total physical memory in megabytes, or null if it cannot be read.</summary>
        public static long? GetTotalMemory()
        {
            try
            {
                var status = new MemoryStatusEx { Length = (uint)Marshal.SizeOf(typeof(MemoryStatusEx)) };
                if (!GlobalMemoryStatusEx(ref status))
                    return null;
                return (long)(status.TotalPhys / (1024 * 1024));
            }
            catch (Exception)
            {
                return null;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MemoryStatusEx
        {
            public uint Length;
            public uint MemoryLoad;
            public ulong TotalPhys;
            public ulong AvailPhys;
            public ulong TotalPageFile;
            public ulong AvailPageFile;
            public ulong TotalVirtual;
            public ulong AvailVirtual;
            public ulong AvailExtendedVirtual;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool GlobalMemoryStatusEx(ref MemoryStatusEx buffer);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetProcessWorkingSetSize(IntPtr process, IntPtr minimum, IntPtr maximum);

        [DllImport("psapi.dll", SetLastError = true)]
        private static extern bool EmptyWorkingSet(IntPtr process);
    }
}
