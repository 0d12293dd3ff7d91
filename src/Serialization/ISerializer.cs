/*
 * Defines one Serialize call per type, taking the value by ref, so an ISerializableObject can use
 * the same code both to load and to save. No tags are stored, so reads must make the same calls in
 * the same order as the writes.
 */
using System.Collections.Generic;

namespace ZENVAFEN.Core.Serialization
{
    public enum SerializerMode
    {
        Read,
        Write
    }

    public interface ISerializableObject
    {
        void Serialize(ISerializer serializer);
    }

    public interface ISerializer
    {
        SerializerMode SerializerMode
        { get; }

        ushort SerializeVersion(ushort version = 0);

        void Serialize(ref byte value);
        void Serialize(ref sbyte value);
        void Serialize(ref ushort value);
        void Serialize(ref bool value);
        void Serialize(ref uint value);
        void Serialize(ref int value);
        void Serialize(ref float value);
        void Serialize(ref double value);
        void Serialize(ref string value);
        void Serialize(ref ICollection<int> value);
        void Serialize(ref ICollection<string> value);
    }
}
