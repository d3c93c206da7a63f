/*
 * Writes diagnostic lines to System.Diagnostics.Trace and times code sections with one static
 * Stopwatch. BeginNamed starts a numbered section, and LapNamed reports the time since the
 * previous lap and since the section began. All of this state is static and shared by every
 * caller.
 */
using System;
using System.Diagnostics;
using System.Text;

public class DebugLog
{
	private static object lockObj;

	private static Stopwatch stopwatch;

	private static int counter;

	private static double timerLastValue;

	private static StringBuilder stringBuilder;

	static DebugLog()
	{
		counter = 0;
		timerLastValue = 0.0;
		lockObj = new object();
	}

	public static void TraceMessage(string str)
	{
		Trace.WriteLine(str);
	}

	public static void Flush()
	{
		Trace.Flush();
	}

	public static void WriteLine(string str)
	{
		Emit(str);
	}

	public static void Emit(string str)
	{
		Trace.WriteLine(str);
	}

	public static void Begin()
	{
		BeginNamed("Begin");
	}

	/// <summary>
	/// The first call creates the Stopwatch; later calls stop and zero it, so a new section drops
	/// the old timings. The number printed is the section count before this call, starting at 0.
	/// </summary>
	public static void BeginNamed(string str)
	{
		if (stopwatch == null)
		{
			stopwatch = new Stopwatch();
		}
		else
		{
			stopwatch.Stop();
			stopwatch.Reset();
		}
		Emit(counter + " (" + str + ")");
		counter++;
		stopwatch.Start();
		timerLastValue = 0.0;
	}

	public static void Lap()
	{
		LapNamed("");
	}

	/// <summary>
	/// Raw ticks become milliseconds through Stopwatch.Frequency. With laps at 5 ms and 12.5 ms,
	/// the second prints " 7.500ms (12.500ms)".
	/// </summary>
	public static void LapNamed(string str)
	{
		if (stopwatch == null)
		{
			BeginNamed("");
		}
		double elapsedMilliseconds = (double)stopwatch.ElapsedTicks / Stopwatch.Frequency * 1000.0;
		Emit($" {elapsedMilliseconds - timerLastValue:0.000}ms ({elapsedMilliseconds:0.000}ms)  : {str}");
		timerLastValue = elapsedMilliseconds;
	}

	/// <summary>
	/// Throws ApplicationException when condition is false.
	/// </summary>
	public static void Assert(bool condition)
	{
		if (!condition)
		{
			throw new ApplicationException("Assert failed!");
		}
	}

	public static void Check(bool condition)
	{
	}
}
