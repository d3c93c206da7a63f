using System;
using System.Runtime.InteropServices;

/// <summary>
/// Two-component float vector kept in unmanaged memory.
/// </summary>
public sealed unsafe partial class NativeVector2 : NativeObjectBase, IDisposable
{
    /// <summary>
    /// Owned by this object and freed exactly once by cleanUp.
    /// </summary>
    private NativeVector2Ptr* dataPtr;

    public NativeVector2(float x, float y)
    {
        dataPtr = (NativeVector2Ptr*)NativeMemory.AllocZeroed(8);
        ((float*)dataPtr)[0] = x;
        ((float*)dataPtr)[1] = y;
    }

    /// <summary>
    /// Copies the two floats at source into floats of its own.
    /// </summary>
    public NativeVector2(NativeVector2Ptr* source)
    {
        dataPtr = (NativeVector2Ptr*)NativeMemory.AllocZeroed(8);
        *dataPtr = *source;
    }

    /// <summary>
    /// Free the unmanaged vector.
    /// </summary>
    private void cleanUp()
    {
        // The null check makes a second release, from Dispose and later the finalizer, do nothing.
        if (dataPtr != null)
        {
            Module1.FreeVector(dataPtr);
            dataPtr = null;
        }
    }

    /// <summary>
    /// Clone ourselves
    /// </summary>
    /// <returns></returns>
    public object Clone()
    {
        // The copy is built from this object's pointer rather than from copied values.
        return new NativeVector2(dataPtr);
    }

    public float X
    {
        get { return *(float*)dataPtr; }
        set { *(float*)dataPtr = value; }
    }

    /// <summary>
    /// Sets both components to 1, not a zero vector.
    /// </summary>
    public void SetIdentity()
    {
        ((float*)dataPtr)[1] = 1f;
        ((float*)dataPtr)[0] = 1f;
    }

    public void Square()
    {
        // Squares in place: the same pointer is passed as source and destination.
        Module1.SquareVector2(dataPtr, dataPtr);
    }

    public NativeVector2Ptr* Pointer
    {
        get { return dataPtr; }
    }

    protected void ReleaseResources(bool disposing)
    {
        cleanUp();
    }

    ~NativeVector2()
    {
        ReleaseResources(false);
    }

    public void Dispose()
    {
        ReleaseResources(true);
        GC.SuppressFinalize(this);
    }
}
