/*
 * Wraps pixel and data memory owned elsewhere. Both pointers start null, are set through
 * SetPixelPointer and SetDataPointer, and can be tested with the Has methods. Nothing is allocated
 * or freed here: release only clears the pointers, and Suspend and Resume leave them as they are.
 */
using System;

/// <summary>
/// An image whose pointers are set from outside
/// </summary>
public sealed unsafe partial class ExternalImage : ImageData
{
    protected PixelPointer* pixelPointer;
    protected DataPointer* dataPointer;

    public ExternalImage(int width, int height, PixelFormat format)
        : base(width, height)
    {
        pixelFormat = format;
        pixelPointer = null;
        dataPointer = null;
    }

    public void SetPixelPointer(IntPtr pointer)
    {
        // IntPtr.Zero becomes null, so HasPixelPointer then returns false.
        pixelPointer = (PixelPointer*)pointer.ToPointer();
    }

    public bool HasPixelPointer()
    {
        return pixelPointer != null;
    }

    public void SetDataPointer(IntPtr pointer)
    {
        dataPointer = (DataPointer*)pointer.ToPointer();
    }

    public bool HasDataPointer()
    {
        return dataPointer != null;
    }

    public override void Suspend()
    {
    }

    public override void Resume()
    {
    }

    public override DataPointer* GetDataPointer()
    {
        return dataPointer;
    }

    public override PixelPointer* GetPixelPointer()
    {
        return pixelPointer;
    }

    /// <summary>
    /// After release both Has methods return false, and the base release still runs through the
    /// finally.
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

    /// <summary>
    /// The memory is the caller's: only the pointers are cleared.
    /// </summary>
    private void ReleaseBuffer()
    {
        pixelPointer = null;
        dataPointer = null;
    }
}
