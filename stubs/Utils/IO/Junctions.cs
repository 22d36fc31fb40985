// Stand-in for the maker's Utils library (not available): Junctions, NTFS directory junctions
// (create with mklink /J, read the target from the reparse point, delete).
namespace Utils.IO
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using Microsoft.Win32.SafeHandles;

    public static class Junctions
    {
        private const uint FsctlGetReparsePoint = 0x000900A8;
        private const uint IoReparseTagMountPoint = 0xA0000003;

        /// <summary>Whether the path is an existing folder that is a junction.</summary>
        public static bool Exists(string path)
        {
            if (!Directory.Exists(path))
                return false;
            return (File.GetAttributes(path) & FileAttributes.ReparsePoint) != 0 && GetTarget(path) != null;
        }

        /// <summary>Removes the junction itself; the target folder is left alone.</summary>
        public static void Delete(string path)
        {
            if (Directory.Exists(path))
                Directory.Delete(path, false);
        }

        /// <summary>Creates a junction at <paramref name="junctionPath"/> pointing to <paramref name="targetPath"/>.</summary>
        public static void Create(string junctionPath, string targetPath, bool overwrite)
        {
            if (Directory.Exists(junctionPath))
            {
                if (!overwrite)
                    throw new IOException("Directory already exists: " + junctionPath);
                Directory.Delete(junctionPath, false);
            }
            var info = new ProcessStartInfo("cmd.exe",
                "/c mklink /J \"" + Path.GetFullPath(junctionPath) + "\" \"" + Path.GetFullPath(targetPath) + "\"")
            {
                UseShellExecute = false,
                CreateNoWindow = true,
            };
            using (var process = Process.Start(info))
            {
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new IOException("Unable to create junction " + junctionPath + " -> " + targetPath);
            }
        }

        /// <summary>The folder the junction points to, or null when the path is not a junction.</summary>
        public static string GetTarget(string junctionPath)
        {
            using (var handle = CreateFile(junctionPath, 0x80000000 /* GENERIC_READ */, FileShare.ReadWrite | FileShare.Delete,
                IntPtr.Zero, FileMode.Open, 0x02000000 | 0x00200000 /* BACKUP_SEMANTICS | OPEN_REPARSE_POINT */, IntPtr.Zero))
            {
                if (handle.IsInvalid)
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                var buffer = new byte[16 * 1024];
                int returned;
                if (!DeviceIoControl(handle, FsctlGetReparsePoint, IntPtr.Zero, 0, buffer, buffer.Length, out returned, IntPtr.Zero))
                    return null;
                if (BitConverter.ToUInt32(buffer, 0) != IoReparseTagMountPoint)
                    return null;
                // REPARSE_DATA_BUFFER: tag, length, reserved, then offsets into PathBuffer at byte 16.
                int substituteOffset = BitConverter.ToUInt16(buffer, 8);
                int substituteLength = BitConverter.ToUInt16(buffer, 10);
                var target = Encoding.Unicode.GetString(buffer, 16 + substituteOffset, substituteLength);
                return target.StartsWith(@"\??\") ? target.Substring(4) : target;
            }
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFileHandle CreateFile(string fileName, uint access, FileShare share, IntPtr security,
            FileMode mode, uint flags, IntPtr template);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool DeviceIoControl(SafeFileHandle device, uint code, IntPtr inBuffer, int inSize,
            byte[] outBuffer, int outSize, out int returned, IntPtr overlapped);
    }
}
