/*
 * Stores x, y, z and w as four floats in 16 bytes of zeroed native memory and passes that pointer
 * to Module1 routines that update it in place. Freeing happens once, on Dispose or in the
 * finalizer, and the pointer is null afterwards.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Four-component float vector kept in unmanaged memory.
/// </summary>
public sealed unsafe partial class NativeVector4 : IDisposable
{
    private NativeVector4Ptr* dataPtr;

    public NativeVector4(float x, float y, float z, float w)
    {
        dataPtr = (NativeVector4Ptr*)NativeMemory.AllocZeroed(16);
        ((float*)dataPtr)[0] = x;
        ((float*)dataPtr)[1] = y;
        ((float*)dataPtr)[2] = z;
        ((float*)dataPtr)[3] = w;
    }

    /// <summary>
    /// Clean up our pointers.
    /// </summary>
    private void cleanUp()
    {
        if (dataPtr != null)
        {
            Module1.FreeVector(dataPtr);
            dataPtr = null;
        }
    }

    public float X
    {
        // X reads and writes only the first float; the other components are set in the constructor
        // or by SetIdentity.
        get { return *(float*)dataPtr; }
        set { *(float*)dataPtr = value; }
    }

    public void SetIdentity()
    {
        ((float*)dataPtr)[3] = 1f;
        ((float*)dataPtr)[2] = 1f;
        ((float*)dataPtr)[1] = 1f;
        ((float*)dataPtr)[0] = 1f;
    }

    public void Square()
    {
        // Input and output are the same pointer, so the result replaces the vector.
        Module1.SquareVector4(dataPtr, dataPtr);
    }

    public NativeVector4Ptr* Pointer
    {
        get { return dataPtr; }
    }

    protected void ReleaseResources(bool disposing)
    {
        cleanUp();
    }

    /// <summary>
    ///Destructor
    /// </summary>
    ~NativeVector4()
    {
        ReleaseResources(false);
    }

    public void Dispose()
    {
        ReleaseResources(true);
        System.GC.SuppressFinalize(this);
    }
}
