/*
 * Contract for types that write and read their own binary form.
 */
namespace PELVAVIO.Common.CompactFramework
{
    public interface IBinarySerializable
    {
        void Serialize(System.IO.BinaryWriter bw);
        void Deserialize(System.IO.BinaryReader br);
    }
}
