// The native C++ types that the library's pointers name. Like NativeHandle, each is an opaque
// block of its size with no fields: the code reads and writes them through byte offsets.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// One byte is the least a struct can occupy, so pointer arithmetic on this type and the three
/// after it steps one byte at a time.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 1)]
public struct PixelPointer
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 1)]
public struct DataPointer
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 1)]
public struct RowPointer
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 1)]
public struct ElementPointer
{
}

/// <summary>
/// 8, 12 and 16 bytes give room for two, three and four 4-byte floats.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct NativeVector2Ptr
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 12)]
public struct NativeVector3Ptr
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct NativeVector4Ptr
{
}

/// <summary>
/// 64 bytes is room for sixteen 4-byte floats, the number the matrix tests read from
/// NativeMatrix4.Data; MatrixData has the same size.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 64)]
public struct NativeMatrix4Ptr
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 64)]
public struct MatrixData
{
}

/// <summary>
/// Only the 56-byte size is declared; nothing here describes what those bytes hold.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 56)]
internal struct AudioDeque
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct StringSource
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CursorState
{
}

/// <summary>
/// The three 16-byte handles share one size, and so do the three 4-byte slots that carry the same
/// prefixes.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct P0Handle
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct TeHandle
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct SyHandle
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct P0Slot
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct TeSlot
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct SySlot
{
}

/// <summary>
/// Every type from RecordHandle through FloatBlockOptions is 4 bytes.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct RecordHandle
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AbtRecord
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AcwRecord
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ChannelSet
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ChannelBase
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct StringDefault
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct FloatDefault
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct FloatPointer
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct FloatPair
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct FloatTransform
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct FloatBlockOptions
{
}

/// <summary>
/// Vector2 and Vector3 repeat the 8- and 12-byte sizes of the public vector types, but are
/// internal.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Vector2
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct Vector3
{
}

/// <summary>
/// VectorPoint through VectorRotation are all 12 bytes, like Vector3; keeping them as distinct
/// types means a pointer to one cannot be passed as another without a cast.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct VectorPoint
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct VectorNormal
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct VectorTangent
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct VectorScale
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct VectorOffset
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct VectorBounds
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct VectorDirection
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct VectorVelocity
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct VectorRotation
{
}

/// <summary>
/// Each Colored type is 20 bytes, eight more than the Vector type with the same suffix.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct ColoredPoint
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct ColoredNormal
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct ColoredTangent
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct ColoredScale
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct ColoredOffset
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct ColoredBounds
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct ColoredDirection
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct ColoredVelocity
{
}

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct ColoredRotation
{
}
