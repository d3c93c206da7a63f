/*
 * Checks the native vector and matrix wrappers, which compute in place in unmanaged floats, by
 * reading those floats back through raw pointers. Vectors are squared, scaled, normalized and
 * reset, and clones get their own memory. The matrix test builds a rotation and a projection, then
 * checks the inverse by multiplying it back to identity. It ends with the ToString layout.
 */
using System;
using Xunit;

public unsafe class VectorTests
{
    /// <summary>
    /// Copies count floats out of unmanaged memory into an array that xUnit can compare.
    /// </summary>
    private static float[] Floats(void* pointer, int count)
    {
        return new ReadOnlySpan<float>(pointer, count).ToArray();
    }

    [Fact]
    public void VectorsComputeInPlace()
    {
        using var v2 = new NativeVector2(3f, -4f);
        // Square works per component, so (3, −4) becomes (9, 16); the clone has its own memory, so
        // its SetIdentity to (1, 1) leaves v2.X at 9. Disposing twice is allowed and nulls
        // Pointer.
        v2.Square();
        Assert.Equal(new[] { 9f, 16f }, Floats(v2.Pointer, 2));
        var copy = (NativeVector2)v2.Clone();
        copy.SetIdentity();
        Assert.Equal(9f, v2.X);
        Assert.Equal(new[] { 1f, 1f }, Floats(copy.Pointer, 2));
        copy.Dispose();
        copy.Dispose();
        Assert.True(copy.Pointer == null);

        using var v3 = new NativeVector3(3f, 0f, 4f);
        // (3, 0, 4): 9 + 16 = 25 and length 5; Scale(2) gives (6, 0, 8), and Normalize divides by
        // 10, giving (0.6, 0, 0.8). SetIdentity sets all ones, so the squared length is 3.
        Assert.Equal(25f, v3.LengthSquared());
        Assert.Equal(5f, v3.Length());
        v3.Scale(2f);
        Assert.Equal(new[] { 6f, 0f, 8f }, Floats(v3.Pointer, 3));
        v3.Normalize();
        Assert.Equal(new[] { 0.6f, 0f, 0.8f }, Floats(v3.Pointer, 3));
        v3.SetIdentity();
        Assert.Equal(3f, v3.LengthSquared());

        using var v4 = new NativeVector4(1f, -2f, 3f, 0.5f);
        v4.Square();
        Assert.Equal(new[] { 1f, 4f, 9f, 0.25f }, Floats(v4.Pointer, 4));
        v4.SetIdentity();
        Assert.Equal(new[] { 1f, 1f, 1f, 1f }, Floats(v4.Pointer, 4));
    }

    private static float[] Row(NativeMatrix4 matrix, int row)
    {
        using NativeVector4 v = matrix.GetRow(row);
        return Floats(v.Pointer, 4);
    }

    private static float[] Apply(NativeMatrix4 matrix, float x, float y)
    {
        // Data is sixteen floats row by row; m[3] and m[7] are the translation of rows 0 and 1.
        float* m = (float*)matrix.Data;
        return new[] { m[0] * x + m[1] * y + m[3], m[4] * x + m[5] * y + m[7] };
    }

    [Fact]
    public void MatrixRotatesProjectsAndInverts()
    {
        using var rotation = new NativeMatrix4();
        // A 90° turn about a non-unit z axis (length 2) still gives a plain rotation, so the axis
        // is normalized first.
        rotation.RotateAxis(90f, 0f, 0f, 2f);
        Assert.Equal(new[] { 0f, -1f, 0f, 0f }, Row(rotation, 0), new ToleranceComparer());
        Assert.Equal(new[] { 1f, 0f, 0f, 0f }, Row(rotation, 1), new ToleranceComparer());
        Assert.Equal(new[] { 0f, 0f, 1f, 0f }, Row(rotation, 2), new ToleranceComparer());

        using var ortho = new NativeMatrix4();
        ortho.Translate(0f, 640f, 0f, 480f, -1f, 1f);
        // The three ranges 0..640, 0..480 and −1..1 map (0, 0) to (−1, −1) and (640, 480) to (1,
        // 1); entry [2][2] is −2 / (1 − (−1)) = −1.
        Assert.Equal(new[] { -1f, -1f }, Apply(ortho, 0f, 0f), new ToleranceComparer());
        Assert.Equal(new[] { 1f, 1f }, Apply(ortho, 640f, 480f), new ToleranceComparer());
        Assert.Equal(-1f, Row(ortho, 2)[2]);

        // Translate multiplies the rotation by the projection on the right: row 0 of the rotation
        // picks −1 × projection row 1, which is −(0, 0.5, 0, −0.5) = (0, −0.5, 0, 0.5).
        rotation.Translate(-2f, 6f, -1f, 3f, -1f, 1f);
        Assert.Equal(new[] { 0f, -0.5f, 0f, 0.5f }, Row(rotation, 0), new ToleranceComparer());
        var inverse = (NativeMatrix4)rotation.Clone();
        inverse.Invert();
        float* a = (float*)rotation.Data;
        float* b = (float*)inverse.Data;
        // Rotation times inverse must give the identity to four decimal places.
        for (int r = 0; r < 4; r++)
        {
            for (int c = 0; c < 4; c++)
            {
                float sum = 0f;
                for (int k = 0; k < 4; k++)
                {
                    sum += a[r * 4 + k] * b[k * 4 + c];
                }
                Assert.Equal(r == c ? 1f : 0f, sum, 4);
            }
        }
        inverse.SetIdentity();
        Assert.Equal(new[] { 0f, 0f, 0f, 1f }, Row(inverse, 3));

        // ToString yields six lines with no trailing newline: a dashed rule, four rows, and
        // another rule. Each value is right-aligned in 12 characters and separated by commas.
        string[] lines = inverse.ToString().Split('\n');
        Assert.Equal(6, lines.Length);
        Assert.Equal("--------", lines[0]);
        Assert.Equal("--------", lines[5]);
        Assert.Equal(string.Format("{0,12}, {1,12}, {1,12}, {1,12}", 1f, 0f), lines[1]);
        inverse.Dispose();
        inverse.Dispose();
    }

    private sealed class ToleranceComparer : System.Collections.Generic.IEqualityComparer<float>
    {
        /// <summary>
        /// The 1e-5 tolerance absorbs trigonometric rounding, and the constant hash forces every
        /// comparison through Equals.
        /// </summary>
        public bool Equals(float x, float y) { return Math.Abs(x - y) < 1e-5f; }
        public int GetHashCode(float value) { return 0; }
    }
}
