namespace PELVAVIO.Common.CompactFramework {
    public class SerializationUtility {
        /// <summary>
        /// serialize a generic object
        /// </summary>
        /// <param name="obj">pass in an object to be serialized</param>
        /// <returns>return a byte array of the serialized object</returns>
        public static byte[] Serialize(IBinarySerializable obj) {
            // Returns the bytes written by obj.Serialize; if it throws, the exception propagates
            // after the stream is closed.
            System.IO.MemoryStream stream = null;
            byte[] bytes = null;
            try {
                // write the object to the stream
                stream = new System.IO.MemoryStream();
                // The writer is not flushed or closed; MemoryStream writes are taken directly, so
                // ToArray sees all bytes.
                System.IO.BinaryWriter bw = new System.IO.BinaryWriter(stream);
                obj.Serialize(bw);
                // return the byte array representing the serialized object
                bytes = stream.ToArray();
            } finally {
                // Errors from Close are swallowed so they cannot hide an exception from Serialize.
                try {
                    if (stream != null)
                        stream.Close();
                } catch {
                }
            }
            // return the byte array to the caller
            return bytes;
        }

        /// <summary>
        /// Fills an existing instance from data; a null array makes the MemoryStream constructor
        /// throw before Deserialize runs.
        /// </summary>
        public static void Deserialize(byte[] data, IBinarySerializable obj) {
            System.IO.MemoryStream stream = null;
            try {
                stream = new System.IO.MemoryStream(data);
                System.IO.BinaryReader br = new System.IO.BinaryReader(stream);
                obj.Deserialize(br);
            } finally {
                try {
                    if (stream != null)
                        stream.Close();
                } catch {
                }
            }
        }
    }
}
