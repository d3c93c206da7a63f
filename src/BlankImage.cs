/*
 * Keeps a single 4-byte pixel holding fillValue, with zero width and height and no data pointer.
 * Suspend and Resume do nothing, so the pixel lasts until release frees it.
 */
using System.Runtime.InteropServices;

/// <summary>
/// An image filled with a single value
/// </summary>
public sealed unsafe partial class BlankImage : ImageData
{
    protected PixelPointer* pixelPointer;
    protected int fillValue;

    public BlankImage(int fillValue)
        : base(0, 0)
    {
        this.fillValue = fillValue;
        AllocateBuffer();
    }

    public override void Suspend()
    {
    }

    public override void Resume()
    {
    }

    public override DataPointer* GetDataPointer()
    {
        return null;
    }

    public override PixelPointer* GetPixelPointer()
    {
        return pixelPointer;
    }

    protected override void ReleaseResources(bool disposing)
    {
        try
        {
            ReleaseBuffer();
        }
        finally
        {
            base.ReleaseResources(disposing);
        }
    }

    /// <summary>
    /// One 4-byte pixel that holds the fill value.
    /// </summary>
    private void AllocateBuffer()
    {
        // The fill value is written over the zeroed four bytes as a raw int, so its byte order
        // follows the machine's.
        pixelPointer = (PixelPointer*)NativeMemory.AllocZeroed(4);
        *(int*)pixelPointer = fillValue;
    }

    private void ReleaseBuffer()
    {
        NativeMemory.Free(pixelPointer);
        pixelPointer = null;
    }
}
