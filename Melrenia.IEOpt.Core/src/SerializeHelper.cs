/*
 * Turns objects into compressed bytes and back. SerializeObject runs BinaryFormatter and then
 * GzipHelper.Compress, and DeserializeObject undoes both steps in reverse order. For that reason
 * only bytes produced by SerializeObject are valid input to DeserializeObject.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Melrenia.IEOpt.Core
{
    public class SerializeHelper
    {/// <summary>
        /// 将一个对象序列化为二进制流
        /// </summary>  
        /// <param name="pObj">需要序列化的对象</param>  
        /// <returns>byte[]</returns>
        public static byte[] SerializeObject(object pObj)
        {
            if (pObj == null)
            {
                // A null object gives null, not an empty array.
                return null;
            }

            MemoryStream pMemoryStream = new MemoryStream();
            BinaryFormatter pBFormatter = new BinaryFormatter();
            pBFormatter.Serialize(pMemoryStream, pObj);
            // Rewinds to the start so that all pMemoryStream.Length serialized bytes are copied
            // into the array.
            pMemoryStream.Position = 0;
            var pByteData = new byte[pMemoryStream.Length];
            pMemoryStream.Read(pByteData, 0, pByteData.Length);
            pMemoryStream.Close();
            return GzipHelper.Compress(pByteData);
        }

        /// <summary>  
        /// 将一个序列化后的byte[]数组还原  
        /// </summary>  
        /// <param name="oBytes">序列化的二进制流</param>  
        /// <returns></returns>
        public static T DeserializeObject<T>(byte[] oBytes)
        {
            var bytes = GzipHelper.DeCompress(oBytes);
            object obj = null;
            if (bytes == null)
            {
                return default(T);
            }

            MemoryStream pMemoryStream = new MemoryStream(bytes);
            pMemoryStream.Position = 0;
            BinaryFormatter pBFormatter = new BinaryFormatter();
            // BinaryFormatter records type names, so every type in the stored graph must be
            // loadable in this process.
            obj = pBFormatter.Deserialize(pMemoryStream);
            pMemoryStream.Close();
            // The cast throws InvalidCastException if the stored object is not a T.
            return (T)obj;
        }
    }
}
