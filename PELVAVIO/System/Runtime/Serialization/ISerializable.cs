/*
 * Declares GetObjectData in the System.Runtime.Serialization namespace, taking the
 * compact-framework SerializationInfo and StreamingContext types.
 */
namespace System.Runtime.Serialization
{
    public interface ISerializable
    {
        // CF-SerializationInfo
        void GetObjectData(PELVAVIO.Common.CompactFramework.SerializationInfo info, 
                            PELVAVIO.Common.CompactFramework.StreamingContext context);
    }
}
