/// <summary>
/// Base of all element buffers
/// </summary>
public abstract unsafe class BufferBase : TrackedResource
{
    protected int elementSize;
    protected bool isPacked;
    protected int stride;
    protected int length;
    protected BufferKind bufferKind;
    /// <summary>
    /// Left null here; subclasses such as PointerBuffer set it.
    /// </summary>
    protected RowPointer* dataPointer;

    public abstract ElementPointer* GetElementPointer();

    public abstract RowPointer* GetRowPointer();

    public BufferBase(BufferKind kind, int elementSize, bool isPacked, int stride, int length)
    {
        // These are debug-only checks: element size must be at most 8, and it may be zero only for
        // a packed buffer.
        DebugLog.Assert(elementSize <= 8);
        DebugLog.Assert(elementSize != 0 || isPacked);
        this.elementSize = elementSize;
        this.isPacked = isPacked;
        this.stride = stride;
        this.length = length;
        this.bufferKind = kind;
    }

    public int GetStride()
    {
        return stride;
    }

    public int GetLength()
    {
        return length;
    }

    /// <summary>
    /// Turns the element count into a primitive count by kind. For example, length 7 gives 7/3 = 2
    /// as Triangles, 3 as Lines, 7 as Points and 7-2 = 5 as TriangleStrip.
    /// </summary>
    public int ComputeCount()
    {
        int count;

        switch (bufferKind)
        {
            case BufferKind.IndexedTriangles:
            case BufferKind.Triangles:
                count = length / 3;
                break;
            case BufferKind.IndexedLines:
            case BufferKind.Lines:
                count = length / 2;
                break;
            case BufferKind.Points:
                count = length;
                break;
            case BufferKind.TriangleStrip:
                // A strip's first triangle takes three elements and each later element adds one.
                // Lengths of 2 or less give 0; for example, length 1 gives 0 rather than -1.
                count = length - 2 < 0 ? 0 : length - 2;
                break;
            default:
                // Any other kind asserts in debug builds and yields 0 primitives.
                DebugLog.Assert(false);
                count = 0;
                break;
        }

        return count;
    }

    public uint GetFormatCode()
    {
        // Packed adds the 64 bit on top of 2, and an element size of 1 to 8 goes into bits 8 and
        // up. For example, unpacked size 4 gives 2 | 4<<8 = 1026, and packed size 0 gives 66.
        uint code = isPacked ? 66u : 2u;

        if (elementSize >= 1 && elementSize <= 8)
        {
            code |= (uint)elementSize << 8;
        }

        return code;
    }

    public ChannelKind GetChannelKind()
    {
        // Subtracting one shifts the kind before matching, so each case label is reached by the
        // kind whose value is one above it. Any unmatched value gives LineLoop.
        switch (bufferKind - 1)
        {
            case BufferKind.IndexedTriangles:
                return ChannelKind.LineStrip;
            case BufferKind.IndexedLines:
                return ChannelKind.Lines;
            case BufferKind.Points:
                return ChannelKind.TriangleFan;
            case BufferKind.TriangleStrip:
                return ChannelKind.Triangles;
            case BufferKind.Triangles:
                return ChannelKind.TriangleStrip;
            default:
                return ChannelKind.LineLoop;
        }
    }

    public RowPointer* GetData()
    {
        return dataPointer;
    }
}

/// <summary>
/// A buffer that wraps memory given by the caller
/// </summary>
public sealed unsafe partial class PointerBuffer : BufferBase
{
    private ElementPointer* elementPointer;
    private RowPointer* rowPointer;
    private int dataLength;

    public PointerBuffer(BufferKind kind, int elementSize, bool isPacked, void* data, int stride, int length)
        : base(kind, elementSize, isPacked, stride, length)
    {
        // The byte size is stride times length; for example, stride 12 and length 100 gives 1200.
        AttachData(data, stride * length);
    }

    /// <summary>
    /// Suspend and Resume do nothing, because the memory belongs to the caller and stays in place.
    /// </summary>
    public override void Suspend()
    {
    }

    public override void Resume()
    {
    }

    public override ElementPointer* GetElementPointer()
    {
        return elementPointer;
    }

    public override RowPointer* GetRowPointer()
    {
        return rowPointer;
    }

    protected override void ReleaseResources(bool disposing)
    {
        try
        {
            ReleaseData();
        }
        finally
        {
            base.ReleaseResources(disposing);
        }
    }

    /// <summary>
    /// Points the buffer at caller memory of size bytes.
    /// </summary>
    private void AttachData(void* data, int size)
    {
        // All three pointers share the caller's address and no copy is made, so the caller must
        // keep the memory alive while the buffer is used.
        dataPointer = (RowPointer*)data;
        rowPointer = (RowPointer*)data;
        elementPointer = (ElementPointer*)data;
        dataLength = size;
    }

    /// <summary>
    /// The memory is the caller's: only the pointers are cleared.
    /// </summary>
    private void ReleaseData()
    {
        dataPointer = null;
        rowPointer = null;
        elementPointer = null;
        dataLength = 0;
    }
}
