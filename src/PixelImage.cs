/*
 * Copies caller pixels into its own zeroed native buffer at construction, sized width times height
 * times GetChannelCount bytes. Suspend and Resume do nothing, so the copy lasts until release
 * frees it; there is no data pointer.
 */
using System.Runtime.InteropServices;

/// <summary>
/// An image initialized from caller-supplied pixels
/// </summary>
public sealed unsafe partial class PixelImage : ImageData
{
    protected PixelPointer* pixelPointer;

    public PixelImage(int width, int height, PixelFormat format, void* pixels, int size)
        : base(width, height)
    {
        pixelFormat = format;
        AllocateBuffer();
        CopyPixels(pixels, size);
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

    private int BufferSize
    {
        // Recomputed on each use from the current fields.
        get { return width * height * GetChannelCount(pixelFormat); }
    }

    private void AllocateBuffer()
    {
        pixelPointer = (PixelPointer*)NativeMemory.AllocZeroed((nuint)BufferSize);
    }

    /// <summary>
    /// A size larger than the buffer throws ArgumentOutOfRangeException and copies nothing.
    /// </summary>
    private void CopyPixels(void* pixels, int size)
    {
        // A shorter size leaves the rest zero. For example, 4 by 4 at Rgb888 is 48 bytes, and size
        // 30 fills only bytes 0 to 29.
        System.Buffer.MemoryCopy(pixels, pixelPointer, BufferSize, size);
    }

    private void ReleaseBuffer()
    {
        NativeMemory.Free(pixelPointer);
        pixelPointer = null;
    }
}
