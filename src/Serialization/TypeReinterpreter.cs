/*
 * Overlays every field on the same eight bytes. A value stored through one field can be read back
 * as raw bytes, and bytes stored one by one can be read back as a value, with no numeric
 * conversion. DataReader and DataWriter use it to move values to and from their byte buffers.
 */
using System.Runtime.InteropServices;

namespace ZENVAFEN.Core.Serialization
{
    /// <summary>
    /// Explicit layout places each field at its FieldOffset, so setting _float1 = 1.0f leaves the
    /// IEEE bits 0x3F800000 in the first four bytes. On a little-endian machine these are _byte1 to
    /// _byte4 = 00 00 80 3F.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct TypeReinterpreter
    {
        [FieldOffset(0)]
        public byte _byte1;

        [FieldOffset(1)]
        public byte _byte2;

        [FieldOffset(2)]
        public byte _byte3;

        [FieldOffset(3)]
        public byte _byte4;

        [FieldOffset(4)]
        public byte _byte5;

        [FieldOffset(5)]
        public byte _byte6;

        [FieldOffset(6)]
        public byte _byte7;

        [FieldOffset(7)]
        public byte _byte8;

        [FieldOffset(0)]
        public sbyte _sbyte1;

        [FieldOffset(1)]
        public sbyte _sbyte2;

        [FieldOffset(2)]
        public sbyte _sbyte3;

        [FieldOffset(3)]
        public sbyte _sbyte4;

        [FieldOffset(4)]
        public sbyte _sbyte5;

        [FieldOffset(5)]
        public sbyte _sbyte6;

        [FieldOffset(6)]
        public sbyte _sbyte7;

        [FieldOffset(7)]
        public sbyte _sbyte8;

        [FieldOffset(0)]
        public int _int1;

        [FieldOffset(4)]
        public int _int2;

        [FieldOffset(0)]
        public uint _uint1;

        [FieldOffset(4)]
        public uint _uint2;

        [FieldOffset(0)]
        public float _float1;

        [FieldOffset(4)]
        public float _float2;

        [FieldOffset(0)]
        public ushort _ushort1;

        [FieldOffset(2)]
        public ushort _ushort2;

        [FieldOffset(4)]
        public ushort _ushort3;

        [FieldOffset(6)]
        public ushort _ushort4;

        [FieldOffset(0)]
        public short _short1;

        [FieldOffset(2)]
        public short _short2;

        [FieldOffset(4)]
        public short _short3;

        [FieldOffset(6)]
        public short _short4;

        [FieldOffset(0)]
        public double _double;

        [FieldOffset(0)]
        public long _long;

        [FieldOffset(0)]
        public ulong _ulong;
    }
}
