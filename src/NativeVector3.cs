/*
 * Stores x, y and z as three floats in 12 bytes of zeroed native memory and hands that pointer to
 * Module1 routines that work on it in place. It is not a TrackedResource, so the tracker never
 * suspends it. Dispose or the finalizer frees the memory once, and the pointer is null afterwards.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Three-component float vector kept in unmanaged memory.
/// </summary>
public sealed unsafe class NativeVector3 : IDisposable
{
    private NativeVector3Ptr* dataPtr;

    public NativeVector3(float x, float y, float z)
    {
        dataPtr = (NativeVector3Ptr*)NativeMemory.AllocZeroed(12);
        ((float*)dataPtr)[0] = x;
        ((float*)dataPtr)[1] = y;
        ((float*)dataPtr)[2] = z;
    }

    /// <summary>
    /// Free the unmanaged vector.
    /// </summary>
    private void cleanUp()
    {
        // The null check lets repeated Dispose calls pass without freeing twice.
        if (dataPtr != null)
        {
            Module1.FreeVector(dataPtr);
            dataPtr = null;
        }
    }

    public float X
    {
        get { return *(float*)dataPtr; }
        set { *(float*)dataPtr = value; }
    }

    /// <summary>
    /// Sets every component to 1.
    /// </summary>
    public void SetIdentity()
    {
        ((float*)dataPtr)[2] = 1f;
        ((float*)dataPtr)[1] = 1f;
        ((float*)dataPtr)[0] = 1f;
    }

    public void Normalize()
    {
        // The same pointer is passed as input and output, so the result replaces the vector.
        Module1.NormalizeVector3(dataPtr, dataPtr);
    }

    public NativeVector3Ptr* Pointer
    {
        get { return dataPtr; }
    }

    public void Scale(float factor)
    {
        Module1.ScaleVector3(dataPtr, dataPtr, factor);
    }

    public float Length()
    {
        return Module1.LengthVector3(dataPtr);
    }

    public float LengthSquared()
    {
        return Module1.LengthSquaredVector3(dataPtr);
    }

    protected void ReleaseResources(bool disposing)
    {
        cleanUp();
    }

    ~NativeVector3()
    {
        ReleaseResources(false);
    }

    public void Dispose()
    {
        ReleaseResources(true);
        GC.SuppressFinalize(this);
    }
}
