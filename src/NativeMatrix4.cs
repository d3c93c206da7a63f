using System;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// 4x4 float matrix kept in unmanaged memory.
/// </summary>
public sealed unsafe partial class NativeMatrix4 : NativeObjectBase, IDisposable
{
    // matrix data
    private NativeMatrix4Ptr* dataPtr;

    /// <summary>
    /// Starts as the identity.
    /// </summary>
    public NativeMatrix4()
    {
        dataPtr = (NativeMatrix4Ptr*)NativeMemory.AllocZeroed(64);
        SetIdentity();
    }

    /// <summary>
    /// Copies the 16 floats at source into floats of its own.
    /// </summary>
    public NativeMatrix4(MatrixData* source)
    {
        dataPtr = (NativeMatrix4Ptr*)NativeMemory.AllocZeroed(64);
        *(MatrixData*)dataPtr = *source;
    }

    /// <summary>
    /// clean up our unmanaged pointers
    /// </summary>
    private void cleanUp()
    {
        // Matrices are freed through FreeMatrix, not FreeVector; the pointer is cleared so a later
        // call does nothing.
        if (dataPtr != null)
        {
            Module1.FreeMatrix(dataPtr);
            dataPtr = null;
        }
    }

    /// <summary>
    /// Clone ourselves
    /// </summary>
    /// <returns></returns>
    public object Clone()
    {
        // Builds the copy from this matrix's data pointer.
        return new NativeMatrix4(Data);
    }

    /// <summary>
    /// Rotate by an angle given in degrees around the given axis
    /// </summary>
    public void RotateAxis(float angle, float x, float y, float z)
    {
        // Converts degrees to radians, since the factor is about pi/180: 90 degrees becomes about
        // 1.5708.
        Module1.RotateMatrix((MatrixData*)dataPtr, (float)(angle * 0.01745329238474369), x, y, z);
    }

    public void Translate(float left, float right, float bottom, float top, float near, float far)
    {
        Module1.TranslateMatrix((MatrixData*)dataPtr, left, right, bottom, top, near, far);
    }

    /// <summary>
    /// Set the matrix to the identity
    /// </summary>
    public void SetIdentity()
    {
        Module1.IdentityMatrix((MatrixData*)dataPtr, (MatrixData*)dataPtr);
    }

    public void Invert()
    {
        Module1.InvertMatrix((MatrixData*)dataPtr);
    }

    /// <summary>
    /// Row-major layout of 16 floats: row 2 starts at float 8. The row is not range checked, so it
    /// must be 0 to 3.
    /// </summary>
    public NativeVector4 GetRow(int row)
    {
        float* m = (float*)dataPtr + row * 4;
        return new NativeVector4(m[0], m[1], m[2], m[3]);
    }

    public MatrixData* Data
    {
        get { return (MatrixData*)dataPtr; }
    }

    /// <summary>
    /// Prints four rows of four values, each 12 characters wide, between dashed lines.
    /// </summary>
    public override String ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("--------\n");
        float* m = (float*)dataPtr;
        for (int i = 0; i < 4; i++)
        {
            sb.Append(string.Format("{0, 12}, {1, 12}, {2, 12}, {3, 12}\n",
                m[i * 4],
                m[i * 4 + 1],
                m[i * 4 + 2],
                m[i * 4 + 3]));
        }
        sb.Append("--------");
        return sb.ToString();
    }

    /// <summary>
    /// Actual clean up
    /// </summary>
    /// <param name="disposing"></param>
    protected void ReleaseResources(bool disposing)
    {
        cleanUp();
    }

    /// <summary>
    /// Destructor
    /// </summary>
    ~NativeMatrix4()
    {
        ReleaseResources(false);
    }

    public void Dispose()
    {
        ReleaseResources(true);
        System.GC.SuppressFinalize(this);
    }
}
