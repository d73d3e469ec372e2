/*
 * Sends and receives strings over a stream as length-prefixed messages. Each message is two bytes
 * giving the byte count, high byte first, followed by the string encoded as UTF-16 little-endian.
 * Both sides must use this framing.
 */
using System;
using System.IO;
using System.Text;

namespace Telbera.Cloud.General
{
    public class StreamString
    {
        private readonly Stream _ioStream;
        private readonly UnicodeEncoding _streamEncoding;

        public StreamString(Stream ioStream)
        {
            _ioStream = ioStream;
            _streamEncoding = new UnicodeEncoding();
        }

        public string ReadString()
        {
            // For example, prefix bytes 1 and 44 give 1 * 256 + 44 = 300. The loop reads until
            // that many bytes arrive or the stream returns 0, in which case the unfilled tail
            // stays zero.
            var len = _ioStream.ReadByte() * 256;
            len += _ioStream.ReadByte();
            var inBuffer = new byte[len];
            var offset = 0;
            while (offset < len)
            {
                var read = _ioStream.Read(inBuffer, offset, len - offset);
                if (read == 0)
                {
                    break;
                }
                offset += read;
            }

            return _streamEncoding.GetString(inBuffer);
        }

        public int WriteString(string outString)
        {
            if (!string.IsNullOrEmpty(outString))
            {
                byte[] outBuffer = _streamEncoding.GetBytes(outString);
                int len = outBuffer.Length;
                // Two prefix bytes can express at most 65535, so only that many bytes are written.
                // The return value is the full encoded length plus the 2 prefix bytes; empty or
                // null strings write nothing and return 0.
                if (len > UInt16.MaxValue)
                {
                    len = (int)UInt16.MaxValue;
                }

                _ioStream.WriteByte((byte)(len / 256));
                _ioStream.WriteByte((byte)(len & 255));
                _ioStream.Write(outBuffer, 0, len);
                _ioStream.Flush();

                return ((outBuffer.Length + 2));
            }

            return 0;
        }
    }
}
