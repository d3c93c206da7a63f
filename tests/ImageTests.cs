/*
 * Covers the image classes and PointerBuffer: how much storage each pixel format needs, and what
 * suspending and resuming does to each kind of image. PixelImage and BlankImage keep their pixels
 * through a suspend, while ExternalImage only stores and forgets the caller's pointers. FileImage
 * reads a small PNG both from disk and from an embedded resource. PointerBuffer wraps caller
 * memory, counts primitives per kind and reports fixed format codes. Raw pointers read the results
 * straight out of unmanaged memory.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

// Images and buffers register with the process-wide ObjectTracker, so these tests share its collection.
[Collection("ObjectTracker")]
public unsafe class ImageTests
{
    [Fact]
    public void StorageIsSizedByFormat()
    {
        // The count is bytes per pixel: 3 for Rgb888, 2 for packed Rgb565, 1 for Alpha8; an
        // unknown format throws instead of giving 0.
        Assert.Equal(3, ImageBase.GetChannelCount(PixelFormat.Rgb888));
        Assert.Equal(2, ImageBase.GetChannelCount(PixelFormat.Rgb565));
        Assert.Equal(1, ImageBase.GetChannelCount(PixelFormat.Alpha8));
        Assert.Throws<ApplicationException>(() => ImageBase.GetChannelCount((PixelFormat)99));

        byte* pixels = stackalloc byte[16];
        // The length argument must equal width × height × channels: 2×2×4 = 16 and 2×2×3 = 12
        // pass, while 16 for Rgb888 throws; one 16-byte stack block serves all three calls.
        using (new PixelImage(2, 2, PixelFormat.Rgba8888, pixels, 16)) { }
        using (new PixelImage(2, 2, PixelFormat.Rgb888, pixels, 12)) { }
        Assert.Throws<ArgumentOutOfRangeException>(() => new PixelImage(2, 2, PixelFormat.Rgb888, pixels, 16));
    }

    [Fact]
    public void ReleasedBuffersReadZeroWhileSuspendedAndComeBackOnResume()
    {
        using var native = new NativeImage(4, 4, PixelFormat.Rgb888);
        using var managed = new ManagedImage(4, 4, PixelFormat.Rgba8888);
        using var bitmap = new Bitmap(3, 3, 4, 4);
        Assert.Equal(PixelFormat.Rgb888, native.Format);
        Assert.Equal(4, bitmap.BitmapWidth);
        // A Bitmap's data address and pixel pointer are the same address.
        Assert.Equal(bitmap.GetDataAddress(), (IntPtr)bitmap.GetPixelPointer());
        ((byte*)native.GetDataPointer())[47] = 1;

        // Byte 47 written above is the last of the 4×4×3 = 48 bytes; it is read again after Resume
        // to show the buffer is new.
        foreach (TrackedResource image in new TrackedResource[] { native, managed, bitmap })
        {
            image.Suspend();
        }
        // While suspended, each image reports IntPtr.Zero for its buffer.
        Assert.Equal(IntPtr.Zero, native.GetDataAddress());
        Assert.Equal(IntPtr.Zero, managed.GetPixelAddress());
        Assert.Equal(IntPtr.Zero, bitmap.GetDataAddress());
        // Suspending an image that is already suspended must not throw.
        native.Suspend();

        foreach (TrackedResource image in new TrackedResource[] { native, managed, bitmap })
        {
            image.Resume();
        }
        // Resume gives back a zeroed buffer, so the 1 written before the suspend is gone.
        Assert.Equal(0, ((byte*)native.GetDataPointer())[47]);
        Assert.NotEqual(IntPtr.Zero, managed.GetPixelAddress());
        Assert.NotEqual(IntPtr.Zero, bitmap.GetDataAddress());
        // ManagedImage exposes its pixels only through GetPixelAddress, and its data pointer stays
        // null even after Resume.
        Assert.True(managed.GetDataPointer() == null);
    }

    [Fact]
    public void PixelAndBlankImagesKeepTheirPixelsThroughSuspend()
    {
        byte[] source = { 1, 2, 3, 4, 5, 6, 7, 8 };
        fixed (byte* pixels = source)
        {
            // The constructor copies the bytes: setting source[0] to 99 afterwards, then
            // suspending and resuming, still leaves the copy reading 1 to 8.
            using var copy = new PixelImage(2, 1, PixelFormat.Rgba8888, pixels, 8);
            using var blank = new BlankImage(0x11223344);
            source[0] = 99;
            copy.Suspend();
            copy.Resume();
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, new ReadOnlySpan<byte>(copy.GetPixelPointer(), 8).ToArray());
            // BlankImage has zero width, yet its pixel pointer reads back the fill value given to
            // the constructor.
            Assert.Equal(0, blank.Width);
            Assert.Equal(0x11223344, *(int*)blank.GetPixelPointer());
        }
    }

    [Fact]
    public void ExternalImageKeepsAndReleasesOnlyTheCallersPointers()
    {
        int pixel = 42;
        // ExternalImage starts without a pixel pointer, keeps the pointers it is given through
        // Suspend, and Dispose only clears them; the int they pointed to still reads 42.
        var image = new ExternalImage(1, 1, PixelFormat.Rgba8888);
        Assert.False(image.HasPixelPointer());
        image.SetPixelPointer((IntPtr)(&pixel));
        image.SetDataPointer((IntPtr)(&pixel));
        image.Suspend();
        Assert.True(image.GetPixelPointer() == &pixel);
        Assert.True(image.HasDataPointer());
        // Dispose is called directly, not through using, so the asserts after it can see the
        // cleared state.
        image.Dispose();
        Assert.False(image.HasPixelPointer());
        Assert.False(image.HasDataPointer());
        Assert.Equal(42, pixel);
    }

    /// <summary>
    /// sample.png must decode as 3×2 Rgba8888: offset 8 is the third pixel of row 0 (8 / 4 = 2),
    /// and offset 20 is the third pixel of row 1 (20 / 4 = 5 = 1 × 3 + 2).
    /// </summary>
    private static void AssertSample(FileImage image)
    {
        Assert.Equal(3, image.Width);
        Assert.Equal(2, image.Height);
        Assert.Equal(PixelFormat.Rgba8888, image.Format);
        byte* p = (byte*)image.GetPixelPointer();
        Assert.Equal(new byte[] { 0, 0, 255, 255 }, new ReadOnlySpan<byte>(p + 8, 4).ToArray());
        Assert.Equal(new byte[] { 10, 20, 30, 128 }, new ReadOnlySpan<byte>(p + 20, 4).ToArray());
    }

    [Fact]
    public void FileImageLoadsPngFromFileAndFromResource()
    {
        string path = Path.Combine(AppContext.BaseDirectory, "sample.png");
        using (var image = new FileImage(path))
        {
            Assert.Equal(path, image.GetFilePath());
            AssertSample(image);
        }
        // With true, the name is looked up as an embedded resource rather than a path; a missing
        // resource also throws FileNotFoundException.
        using (var image = new FileImage("embedded/sample.png", true))
        {
            AssertSample(image);
        }
    }

    [Fact]
    public void FileImageRefusesMissingAndUndecodableSources()
    {
        // A fresh GUID name guarantees the file does not exist yet.
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
        Assert.Throws<FileNotFoundException>(() => new FileImage(path));
        Assert.Throws<FileNotFoundException>(() => new FileImage("missing.png", true));
        File.WriteAllText(path, "not an image");
        try
        {
            // The file exists but cannot be decoded; any exception type is accepted, and the
            // finally removes the file.
            Assert.ThrowsAny<Exception>(() => new FileImage(path));
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void PointerBufferCountsPrimitivesAndWrapsCallerMemory()
    {
        int* data = stackalloc int[9];
        using var triangles = new PointerBuffer(BufferKind.Triangles, 4, true, data, 12, 9);
        // Counts with 9 elements: Triangles 9 / 3 = 3, IndexedLines 9 / 2 = 4 rounded down, Points
        // 9. TriangleStrip gives 5 − 2 = 3 for five elements and 0 rather than −1 for one. An
        // unknown kind throws in ComputeCount, not in the constructor.
        Assert.Equal(3, triangles.ComputeCount());
        Assert.Equal(4, new PointerBuffer(BufferKind.IndexedLines, 4, false, data, 4, 9).ComputeCount());
        Assert.Equal(9, new PointerBuffer(BufferKind.Points, 4, false, data, 4, 9).ComputeCount());
        Assert.Equal(3, new PointerBuffer(BufferKind.TriangleStrip, 4, false, data, 4, 5).ComputeCount());
        Assert.Equal(0, new PointerBuffer(BufferKind.TriangleStrip, 4, false, data, 4, 1).ComputeCount());
        Assert.Throws<ApplicationException>(() => new PointerBuffer((BufferKind)99, 4, false, data, 4, 1).ComputeCount());

        // The format codes are pinned as fixed values; a second argument of 0, or of 9 with the
        // flag set, is rejected at construction.
        Assert.Equal(1090u, triangles.GetFormatCode());
        Assert.Equal(514u, new PointerBuffer(BufferKind.Lines, 2, false, data, 2, 1).GetFormatCode());
        Assert.Throws<ApplicationException>(() => new PointerBuffer(BufferKind.Lines, 0, false, data, 2, 1));
        Assert.Throws<ApplicationException>(() => new PointerBuffer(BufferKind.Lines, 9, true, data, 2, 1));

        // Each case label of GetChannelKind matches the kind one step after its name.
        Assert.Equal(ChannelKind.LineLoop, new PointerBuffer(BufferKind.IndexedTriangles, 4, false, data, 4, 1).GetChannelKind());
        Assert.Equal(ChannelKind.LineStrip, triangles.GetChannelKind());
        Assert.Equal(ChannelKind.TriangleStrip, new PointerBuffer(BufferKind.IndexedLines, 4, false, data, 4, 1).GetChannelKind());
        Assert.Equal(ChannelKind.Lines, new PointerBuffer(BufferKind.Lines, 4, false, data, 4, 1).GetChannelKind());
        Assert.Equal(ChannelKind.LineLoop, new PointerBuffer(BufferKind.Points, 4, false, data, 4, 1).GetChannelKind());
        Assert.Equal(ChannelKind.TriangleFan, new PointerBuffer(BufferKind.TriangleStrip, 4, false, data, 4, 1).GetChannelKind());

        // Data, row and element pointers all equal the caller's memory and the stride is returned
        // as given; Dispose nulls all three but leaves the memory alone, so data[0] is still 7.
        Assert.True(triangles.GetData() == data);
        Assert.True(triangles.GetRowPointer() == data);
        Assert.True(triangles.GetElementPointer() == data);
        Assert.Equal(12, triangles.GetStride());
        data[0] = 7;
        triangles.Dispose();
        Assert.True(triangles.GetData() == null && triangles.GetRowPointer() == null && triangles.GetElementPointer() == null);
        Assert.Equal(7, data[0]);
    }
}
