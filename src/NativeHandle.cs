/*
 * A 4-byte native value type whose copy routine duplicates all four bytes through
 * Module1.CopyNativeHandle.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[DebugInfoInPDB]
[MiscellaneousBits(64)]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct NativeHandle
{
	[SpecialName]
	public static unsafe void CopyFrom(NativeHandle* source, NativeHandle* target)
	{
		Module1.CopyNativeHandle(source, target);
	}
}
