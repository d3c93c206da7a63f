/// <summary>
/// Pixel layouts; ImageBase.GetChannelCount gives the bytes each takes.
/// </summary>
public enum PixelFormat
{
    Rgba8888,
    Bgra8888,
    Rgb888,
    LuminanceAlpha88,
    Rgb565,
    Rgba4444,
    Alpha8,
    Luminance8
}

/// <summary>
/// What the elements of a buffer make; BufferBase.ComputeCount counts its primitives.
/// </summary>
public enum BufferKind
{
    IndexedTriangles,
    Triangles,
    IndexedLines,
    Lines,
    Points,
    TriangleStrip
}

/// <summary>
/// The drawing mode that BufferBase.GetChannelKind gives for a buffer kind.
/// </summary>
public enum ChannelKind
{
    Lines,
    LineLoop,
    LineStrip,
    Triangles,
    TriangleStrip,
    TriangleFan
}

/// <summary>
/// Implemented by the images that expose the address of their data buffer.
/// </summary>
public interface IImageSource
{
    System.IntPtr GetDataAddress();
}

/// <summary>
/// Base of the objects that own unmanaged floats.
/// </summary>
public abstract class NativeObjectBase
{
}
