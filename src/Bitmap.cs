/*
 * Holds a zeroed native pixel buffer sized by the storage dimensions bitmapWidth by bitmapHeight,
 * which may be larger than the visible width and height kept by the base image. Each constructor
 * sets the storage size and format before calling AllocateBuffer, because the byte count depends
 * on both. Suspend frees the buffer and Resume allocates a fresh zeroed one, so pixel contents do
 * not survive a suspend cycle. The pixel and data pointers are one address read through two types.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// An image whose pixel storage may be larger than its visible size
/// </summary>
public sealed unsafe partial class Bitmap : ImageData, IImageSource
{
    protected PixelPointer* pixelPointer;
    protected DataPointer* dataPointer;
    protected int bitmapWidth;
    protected int bitmapHeight;
    protected NativeImage mipLevel;
    protected NativeImage planeData;
    protected NativeImage pixelBuffer;
    protected BufferBase primaryBuffer;
    protected BufferBase secondaryBuffer;
    protected NativeImage sampleData;

    public Bitmap(int width, int height, int bitmapWidth, int bitmapHeight, PixelFormat format)
        : base(width, height)
    {
        this.bitmapWidth = bitmapWidth;
        this.bitmapHeight = bitmapHeight;
        pixelFormat = format;
        AllocateBuffer();
    }

    public Bitmap(int width, int height, PixelFormat format)
        : base(width, height)
    {
        bitmapWidth = width;
        bitmapHeight = height;
        pixelFormat = format;
        AllocateBuffer();
    }

    public Bitmap(int width, int height, int bitmapWidth, int bitmapHeight)
        : base(width, height)
    {
        this.bitmapWidth = bitmapWidth;
        this.bitmapHeight = bitmapHeight;
        // Constructors without a format keep the Rgba8888 default set by the base constructor.
        AllocateBuffer();
    }

    public Bitmap(int width, int height)
        : base(width, height)
    {
        bitmapWidth = width;
        bitmapHeight = height;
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

    public override PixelPointer* GetPixelPointer()
    {
        return pixelPointer;
    }

    public IntPtr GetDataAddress()
    {
        return new IntPtr(dataPointer);
    }

    public int BitmapWidth
    {
        get { return bitmapWidth; }
    }

    public int BitmapHeight
    {
        get { return bitmapHeight; }
    }

    protected override void ReleaseResources(bool disposing)
    {
        try
        {
            // The finally runs the base release, which untracks the object, even if freeing
            // throws.
            ReleaseBuffer();
        }
        finally
        {
            base.ReleaseResources(disposing);
        }
    }

    /// <summary>
    /// Both pointers point at the start of one bitmapWidth by bitmapHeight buffer.
    /// </summary>
    private void AllocateBuffer()
    {
        // The size uses the storage dimensions, not the visible ones. For example, 100 by 50
        // visible in 128 by 64 storage at Rgba8888 allocates 128*64*4 = 32768 bytes.
        pixelPointer = (PixelPointer*)NativeMemory.AllocZeroed((nuint)(bitmapWidth * bitmapHeight * GetChannelCount(pixelFormat)));
        dataPointer = (DataPointer*)pixelPointer;
    }

    private void ReleaseBuffer()
    {
        NativeMemory.Free(pixelPointer);
        pixelPointer = null;
        dataPointer = null;
    }
}
