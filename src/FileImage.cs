/*
 * Decodes an image file or embedded resource at construction with StbImageSharp and copies the
 * RGBA bytes into native memory. The base is built with zero size, and LoadImage then sets width,
 * height and format from the decoded result. Suspend and Resume do nothing, so the pixels stay
 * until release frees them; there is no data pointer.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using StbImageSharp;

/// <summary>
/// An image loaded from a file
/// </summary>
public sealed unsafe partial class FileImage : ImageData
{
    protected PixelPointer* pixelPointer;
    protected string filePath;
    protected bool isEmbedded;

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
    /// Reads filePath, or the manifest resource of that name when embedded, and decodes it to
    /// Rgba8888 pixels.
    /// </summary>
    private void LoadImage()
    {
        byte[] bytes = isEmbedded ? ReadResource(filePath) : File.ReadAllBytes(filePath);
        // Asking for RedGreenBlueAlpha gives four bytes per pixel whatever the source holds. A 2
        // by 3 image therefore yields 24 bytes, which matches Rgba8888.
        ImageResult image = ImageResult.FromMemory(bytes, ColorComponents.RedGreenBlueAlpha);
        width = image.Width;
        height = image.Height;
        pixelFormat = PixelFormat.Rgba8888;
        // The memory is not zeroed, since the next line overwrites every byte.
        pixelPointer = (PixelPointer*)NativeMemory.Alloc((nuint)image.Data.Length);
        image.Data.CopyTo(new Span<byte>(pixelPointer, image.Data.Length));
    }

    private static byte[] ReadResource(string name)
    {
        foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            // Searches every loaded assembly and returns the first resource with exactly this
            // name. Dynamic assemblies are skipped because they do not support manifest resource
            // streams.
            Stream stream = assembly.IsDynamic ? null : assembly.GetManifestResourceStream(name);
            if (stream != null)
            {
                using (stream)
                using (MemoryStream memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    return memory.ToArray();
                }
            }
        }
        // When no assembly has the resource, construction fails with this exception.
        throw new FileNotFoundException("No embedded resource named " + name, name);
    }

    private void ReleaseBuffer()
    {
        NativeMemory.Free(pixelPointer);
        pixelPointer = null;
    }
}
