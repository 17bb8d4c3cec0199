/*
 * Stand-in for the promo server's images: a blank white PNG, built in code, served for every
 * image the data names.
 */
using System.IO;
using System.IO.Compression;
using System.Text;

namespace PromoServer
{
    public static class PlaceholderPng
    {
        public static byte[] Create(int width, int height)
        {
            var raw = new byte[(width * 3 + 1) * height];
            for (int y = 0; y < height; y++)
            {
                int row = y * (width * 3 + 1);
                raw[row] = 0;
                for (int i = 1; i <= width * 3; i++)
                    raw[row + i] = 255;
            }
            byte[] compressed;
            using (var packed = new MemoryStream())
            {
                using (var zlib = new ZLibStream(packed, CompressionLevel.Optimal))
                    zlib.Write(raw, 0, raw.Length);
                compressed = packed.ToArray();
            }

            var header = new byte[13];
            WriteInt(header, 0, (uint)width);
            WriteInt(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 2;
            header[10] = 0;
            header[11] = 0;
            header[12] = 0;

            using (var png = new MemoryStream())
            {
                png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
                WriteChunk(png, "IHDR", header);
                WriteChunk(png, "IDAT", compressed);
                WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        static void WriteChunk(Stream png, string type, byte[] data)
        {
            var length = new byte[4];
            WriteInt(length, 0, (uint)data.Length);
            png.Write(length, 0, 4);
            byte[] typeBytes = Encoding.ASCII.GetBytes(type);
            png.Write(typeBytes, 0, 4);
            png.Write(data, 0, data.Length);
            uint crc = Crc32(0xFFFFFFFFu, typeBytes);
            crc = Crc32(crc, data) ^ 0xFFFFFFFFu;
            var crcBytes = new byte[4];
            WriteInt(crcBytes, 0, crc);
            png.Write(crcBytes, 0, 4);
        }

        static uint Crc32(uint crc, byte[] data)
        {
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            return crc;
        }

        static void WriteInt(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }
    }
}
