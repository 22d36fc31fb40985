// Stand-in for the maker's Utils library (not available): UnitConverter.Bytes, byte count
// conversions.
namespace Utils
{
    public static class UnitConverter
    {
        public static ByteConverter Bytes { get; } = new ByteConverter();

        public sealed class ByteConverter
        {
            internal ByteConverter()
            {
            }

            /// <summary>Binary megabytes: 1 MB = 1024 * 1024 bytes.</summary>
            public double BytesToMegabytes(double bytes)
            {
                return bytes / (1024.0 * 1024.0);
            }
        }
    }
}
