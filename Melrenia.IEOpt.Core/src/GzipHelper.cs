/*
 * Compresses and decompresses whole byte arrays with GZip, entirely in memory. SerializeHelper
 * compresses its serialized bytes with Compress and restores them with DeCompress, so the two
 * methods must keep producing and reading the same format.
 */
using System.IO;
using System.IO.Compression;

namespace Melrenia.IEOpt.Core
{
    public class GzipHelper
    {
        public static byte[] Compress(byte[] data)
        {
            using (MemoryStream outMs = new MemoryStream())
            {
                using (GZipStream tinyStream = new GZipStream(outMs, CompressionMode.Compress))
                {
                    tinyStream.Write(data, 0, data.Length);
                    // Closing the gzip stream writes the last compressed block and the trailer
                    // into outMs. ToArray is read only after that, so the returned bytes are
                    // complete; ToArray still works on the closed MemoryStream.
                    tinyStream.Close();
                    return outMs.ToArray();
                }
            }
            
        }

        public static byte[] DeCompress(byte[] data)
        {
            using (MemoryStream outMs = new MemoryStream())
            {
                    using (MemoryStream inMs = new MemoryStream(data))
                    {
                        using (GZipStream gzip = new GZipStream(inMs,CompressionMode.Decompress))
                        {
                            byte[] buffer = new byte[40960];
                            int n;
                            // Reads in 40960-byte chunks until Read returns 0, so output of any
                            // size builds up in outMs.
                            while ((n = gzip.Read(buffer, 0, buffer.Length)) != 0)
                            {
                                outMs.Write(buffer, 0, n);
                            }
                            gzip.Close();
                            return outMs.ToArray();
                        }
                    }
            }                    
        }
    }
}
