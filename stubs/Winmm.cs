// Replacement for winmm.dll, which Linux does not have: the two functions TimeConvert calls,
// timeBeginPeriod and timeGetTime, as a part of Module1.
using System;

internal partial class Module1
{
	// timeBeginPeriod: there is no timer period to set here, so it succeeds at once.
	internal static uint timeBeginPeriod(uint period)
	{
		return 0u;
	}

	// timeGetTime: milliseconds since the system started.
	internal static uint timeGetTime()
	{
		return (uint)Environment.TickCount64;
	}
}
