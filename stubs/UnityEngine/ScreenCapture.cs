// Stand-in for the engine's screen capture module (UnityEngine.ScreenCapture).
// Nothing is rendered, so the PNG it writes has the screen's size and blank pixels.
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public static class ScreenCapture
    {
        /// <summary>
        /// The file is written in full before the call returns. Unity's call only queues the
        /// capture, and its file appears once the frame has been rendered.
        /// </summary>
        public static void CaptureScreenshot(string filename)
        {
            MemoryStream raw = new MemoryStream();
            using (DeflateStream deflate = new DeflateStream(raw, CompressionLevel.Fastest, true))
            {
                byte[] row = new byte[1 + Screen.width * 3];
                for (int y = 0; y < Screen.height; y++)
                    deflate.Write(row, 0, row.Length);
            }
            // The zlib stream: header, deflate data, and the Adler-32 of the blank rows (all zero bytes: A stays 1, B
            // counts them).
            MemoryStream zlib = new MemoryStream();
            zlib.WriteByte(0x78);
            zlib.WriteByte(0x01);
            raw.WriteTo(zlib);
            long b = (long)Screen.height * (1 + Screen.width * 3) % 65521;
            WriteInt(zlib, (uint)((b << 16) | 1));

            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            MemoryStream header = new MemoryStream();
            WriteInt(header, (uint)Screen.width);
            WriteInt(header, (uint)Screen.height);
            header.Write(new byte[] { 8, 2, 0, 0, 0 }, 0, 5);
            WriteChunk(png, "IHDR", header.ToArray());
            WriteChunk(png, "IDAT", zlib.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            File.WriteAllBytes(filename, png.ToArray());
        }

        private static void WriteChunk(Stream png, string type, byte[] data)
        {
            WriteInt(png, (uint)data.Length);
            byte[] body = new byte[4 + data.Length];
            System.Text.Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
            data.CopyTo(body, 4);
            png.Write(body, 0, body.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte value in body)
            {
                crc ^= value;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            WriteInt(png, ~crc);
        }

        private static void WriteInt(Stream stream, uint value)
        {
            stream.Write(new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, 4);
        }
    }
}
