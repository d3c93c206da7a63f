/// <summary>
/// An image loaded from a file
/// </summary>
public sealed unsafe partial class FileImage : ImageData
{
    protected PixelPointer* pixelPointer;
    protected string filePath;
    protected bool isEmbedded;

    /// <summary>
    /// Width and height start at 0 and are expected to come from loading the file.
    /// </summary>
    public FileImage(string path, bool embedded)
        : base(0, 0)
    {
        isEmbedded = embedded;
        filePath = path;
        LoadImage();
    }

    public FileImage(string path)
        : base(0, 0)
    {
        isEmbedded = false;
        filePath = path;
        LoadImage();
    }

    public string GetFilePath()
    {
        return filePath;
    }

    /// <summary>
    /// Loaded pixels are kept while suspended, so there is nothing to do here.
    /// </summary>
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

    /// <summary>
    /// Frees the loaded pixels; the finally block untracks the image even if that throws.
    /// </summary>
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
}
