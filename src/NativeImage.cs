/*
 * Keeps image bytes behind a data pointer only, not a pixel pointer, since it derives from
 * ImageBase rather than ImageData. The zeroed buffer is width times height times GetChannelCount
 * bytes. Suspend frees it and Resume reallocates it zeroed, with syncLock serializing both.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// An image held as a raw data buffer
/// </summary>
public sealed unsafe partial class NativeImage : ImageBase, IImageSource
{
    protected DataPointer* dataPointer;
    protected object syncLock;
    protected int bufferSize;

    public NativeImage(int width, int height, PixelFormat format)
        : base(width, height)
    {
        pixelFormat = format;
        syncLock = new object();
        AllocateBuffer();
    }

    public override void Suspend()
    {
        ReleaseBuffer();
    }

    public override void Resume()
    {
        AllocateBuffer();
    }

    public override DataPointer* GetDataPointer()
    {
        return dataPointer;
    }

    public IntPtr GetDataAddress()
    {
        // Returns IntPtr.Zero while suspended or after release.
        return new IntPtr(dataPointer);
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

    private void AllocateBuffer()
    {
        lock (syncLock)
        {
            // bufferSize is recomputed at each allocation; for example, 10 by 10 at Luminance8
            // gives 100.
            bufferSize = width * height * GetChannelCount(pixelFormat);
            dataPointer = (DataPointer*)NativeMemory.AllocZeroed((nuint)bufferSize);
        }
    }

    private void ReleaseBuffer()
    {
        lock (syncLock)
        {
            NativeMemory.Free(dataPointer);
            dataPointer = null;
        }
    }
}
