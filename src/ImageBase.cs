/// <summary>
/// Base class of all images: size and pixel format.
/// </summary>
public abstract unsafe class ImageBase : TrackedResource
{
    protected int width;
    protected int height;
    protected PixelFormat pixelFormat;

    public abstract DataPointer* GetDataPointer();

    public ImageBase(int width, int height)
    {
        this.width = width;
        this.height = height;
        // This is the default format; subclass constructors assign pixelFormat after this runs.
        pixelFormat = PixelFormat.Rgba8888;
    }

    /// <summary>
    /// The images use the result as bytes per pixel, multiplying it by width and height to size
    /// their buffers. For example, Rgb565 packs three channels into 2 bytes and returns 2.
    /// </summary>
    public static int GetChannelCount(PixelFormat format)
    {
        switch (format)
        {
            case PixelFormat.Rgba8888:
            case PixelFormat.Bgra8888:
                return 4;
            case PixelFormat.Rgb888:
                return 3;
            case PixelFormat.LuminanceAlpha88:
            case PixelFormat.Rgb565:
            case PixelFormat.Rgba4444:
                return 2;
            case PixelFormat.Alpha8:
            case PixelFormat.Luminance8:
                return 1;
            default:
                // An unknown format asserts in debug builds and returns 0, which makes any buffer
                // sized from it zero bytes long.
                DebugLog.Assert(false);
                return 0;
        }
    }

    public virtual int Width
    {
        get { return width; }
    }

    public virtual int Height
    {
        get { return height; }
    }

    public virtual PixelFormat Format
    {
        get { return pixelFormat; }
    }
}

/// <summary>
/// An image that exposes a pixel pointer
/// </summary>
public abstract unsafe class ImageData : ImageBase
{
    public abstract PixelPointer* GetPixelPointer();

    public ImageData(int width, int height)
        : base(width, height)
    {
    }
}
