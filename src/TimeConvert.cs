/*
 * Provides time-unit constants and conversions between a millisecond counter, nanoseconds,
 * DateTime ticks and Unix seconds.
 */
using System;

public class TimeConvert
{
	private static object lockObject;

	public const long NanosPerDay = 86400000000000L;

	public const long NanosPerHour = 3600000000000L;

	public const long NanosPerMinute = 60000000000L;

	public const long NanosPerSecond = 1000000000L;

	public const long NanosPerMillisecond = 1000000L;

	public const long NanosPerMicrosecond = 1000L;

	public const long NanosPerNanosecond = 1L;

	/// <summary>
	/// Runs once, before the class is first used, so Module1.timeBeginPeriod(1) is called before
	/// CurrentNanoseconds reads the counter.
	/// </summary>
	static TimeConvert()
	{
		lockObject = new object();
		Module1.timeBeginPeriod(1u);
	}

	public static long CurrentNanoseconds
	{
		get
		{
			using (new MonitorLock(lockObject))
			{
				// A reading of 1500 gives 1,500,000,000 nanoseconds.
				return Module1.timeGetTime() * NanosPerMillisecond;
			}
		}
	}

	public static long ScaleDown100(long value)
	{
		// Integer division truncates: 199 gives 1 and -199 gives -1.
		return value / 100;
	}

	public static long ScaleUp100(long value)
	{
		return value * 100;
	}

	public static long UtcNowUnixSeconds
	{
		get
		{
			// Gives whole seconds since the Unix epoch, truncated toward zero.
			return (DateTime.Now.ToUniversalTime().Ticks - DateTime.UnixEpoch.Ticks) / TimeSpan.TicksPerSecond;
		}
	}

	public static long FromUnixSeconds(long seconds)
	{
		// Converts back to DateTime ticks: 0 gives the epoch's tick count, and each second adds
		// 10,000,000.
		return seconds * TimeSpan.TicksPerSecond + DateTime.UnixEpoch.Ticks;
	}
}
