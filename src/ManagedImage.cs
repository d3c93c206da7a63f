/*
 * Keeps a zeroed native pixel buffer of width times height times GetChannelCount bytes, with no
 * data pointer. Suspend frees it and Resume allocates a new zeroed one, so pixel contents are lost
 * across a suspend. syncLock serializes these allocations and frees.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// An image whose pixels are freed on suspend and reallocated on resume
/// </summary>
public sealed unsafe partial class ManagedImage : ImageData
{
    protected PixelPointer* pixelPointer;
    protected object syncLock;

    public ManagedImage(int width, int height, PixelFormat format)
        : base(width, height)
    {
        syncLock = new object();
        pixelFormat = format;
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
        return null;
    }

    public override PixelPointer* GetPixelPointer()
    {
        return pixelPointer;
    }

    /// <summary>
    /// Returns IntPtr.Zero while suspended or after release.
    /// </summary>
    public IntPtr GetPixelAddress()
    {
        return new IntPtr(pixelPointer);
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
            // For example, 64 by 32 at Rgb888 allocates 64*32*3 = 6144 bytes.
            pixelPointer = (PixelPointer*)NativeMemory.AllocZeroed((nuint)(width * height * GetChannelCount(pixelFormat)));
        }
    }

    private void ReleaseBuffer()
    {
        lock (syncLock)
        {
            NativeMemory.Free(pixelPointer);
            pixelPointer = null;
        }
    }
}
