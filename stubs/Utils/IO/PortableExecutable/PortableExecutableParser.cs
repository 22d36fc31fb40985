// Stand-in for the maker's Utils library (not available): reading an exe/dll's bitness and export
// names from its PE header (Bitness, PortableExecutableInfo, PortableExecutableParser).
namespace Utils.IO.PortableExecutable
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    public enum Bitness
    {
        Bitness32 = 32,
        Bitness64 = 64
    }

    public class PortableExecutableInfo
    {
        public ushort Machine { get; internal set; }
        public Bitness Bitness { get; internal set; }
        public bool Is32Bit { get { return Bitness == Bitness.Bitness32; } }
        public bool Is64Bit { get { return Bitness == Bitness.Bitness64; } }

        /// <summary>Names in the export table (empty when the image exports nothing).</summary>
        public IList<string> FunctionNames { get; internal set; }
    }

    public static class PortableExecutableParser
    {
        private const ushort Pe32Magic = 0x10b;
        private const ushort Pe32PlusMagic = 0x20b;

        /// <summary>Bitness from the optional header magic; null if the file is not a PE image.</summary>
        public static Bitness? GetBitness(string path)
        {
            try
            {
                return Parse(path).Bitness;
            }
            catch (BadImageFormatException)
            {
                return null;
            }
        }

        /// <summary>Reads the headers and export names; throws BadImageFormatException for a non-PE file.</summary>
        public static PortableExecutableInfo Parse(string path)
        {
            var data = File.ReadAllBytes(path);
            if (data.Length < 0x40 || data[0] != 'M' || data[1] != 'Z')
                throw new BadImageFormatException("No MZ header.", path);
            int pe = BitConverter.ToInt32(data, 0x3c);
            if (pe < 0 || pe + 24 > data.Length || BitConverter.ToUInt32(data, pe) != 0x00004550)
                throw new BadImageFormatException("No PE signature.", path);

            ushort machine = BitConverter.ToUInt16(data, pe + 4);
            ushort sectionCount = BitConverter.ToUInt16(data, pe + 6);
            ushort optionalSize = BitConverter.ToUInt16(data, pe + 20);
            int optional = pe + 24;
            ushort magic = BitConverter.ToUInt16(data, optional);
            if (magic != Pe32Magic && magic != Pe32PlusMagic)
                throw new BadImageFormatException("Unknown optional header magic.", path);

            var info = new PortableExecutableInfo
            {
                Machine = machine,
                Bitness = magic == Pe32PlusMagic ? Bitness.Bitness64 : Bitness.Bitness32,
                FunctionNames = new List<string>(),
            };

            // Data directory 0 is the export table.
            int directories = optional + (magic == Pe32PlusMagic ? 112 : 96);
            if (optionalSize < directories - optional + 8)
                return info;
            uint exportRva = BitConverter.ToUInt32(data, directories);
            if (exportRva == 0)
                return info;

            int sections = optional + optionalSize;
            Func<uint, int> toOffset = rva =>
            {
                for (int i = 0; i < sectionCount; i++)
                {
                    int s = sections + i * 40;
                    uint virtualSize = BitConverter.ToUInt32(data, s + 8);
                    uint virtualAddress = BitConverter.ToUInt32(data, s + 12);
                    uint rawSize = BitConverter.ToUInt32(data, s + 16);
                    uint rawPointer = BitConverter.ToUInt32(data, s + 20);
                    if (rva >= virtualAddress && rva < virtualAddress + Math.Max(virtualSize, rawSize))
                        return (int)(rva - virtualAddress + rawPointer);
                }
                throw new BadImageFormatException("RVA outside every section.", path);
            };

            int export = toOffset(exportRva);
            uint nameCount = BitConverter.ToUInt32(data, export + 24);
            int names = toOffset(BitConverter.ToUInt32(data, export + 32));
            for (int i = 0; i < nameCount; i++)
            {
                int name = toOffset(BitConverter.ToUInt32(data, names + i * 4));
                int end = Array.IndexOf(data, (byte)0, name);
                info.FunctionNames.Add(Encoding.ASCII.GetString(data, name, (end < 0 ? data.Length : end) - name));
            }
            return info;
        }
    }
}
