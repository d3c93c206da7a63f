/*
 * Exercises the standalone helpers. TimeConvert's conversions and clock, and a StringCipher round
 * trip, come first. XmlFileStore saving an Account encrypted and loading it back follows, then
 * CameraSetting's URLs, change notifications and value equality. The rest covers DebugLog output
 * through a Trace listener, MonitorLock holding a lock until disposed, and the two exception types
 * being caught separately.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

public class UtilityTests
{
    [Fact]
    public void TimeConvertConvertsUnixSecondsAndItsClockAdvances()
    {
        // 86400 seconds is exactly one day, so the result is the tick count one day after the Unix
        // epoch in UTC.
        Assert.Equal(new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Utc).Ticks, TimeConvert.FromUnixSeconds(86400));
        // One second of slack either way covers a second boundary falling between the two reads.
        Assert.InRange(TimeConvert.UtcNowUnixSeconds - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -1, 1);
        Assert.Equal(5, TimeConvert.ScaleDown100(TimeConvert.ScaleUp100(5)));

        long before = TimeConvert.CurrentNanoseconds;
        Thread.Sleep(50);
        long elapsed = TimeConvert.CurrentNanoseconds - before;
        // A 50 ms sleep must measure at least 40 ms, allowing for timer granularity, and under 5
        // s.
        Assert.InRange(elapsed, 40 * TimeConvert.NanosPerMillisecond, 5 * TimeConvert.NanosPerSecond);
    }

    [Fact]
    public void StringCipherRoundTripsAndRefusesPlainText()
    {
        // The ciphertext differs from the input and decrypts back to it; null decrypts to null,
        // while plain text or 15 zero bytes in base64 throw.
        string secret = StringCipher.Encrypt("pass word");
        Assert.NotEqual("pass word", secret);
        Assert.Equal("pass word", StringCipher.Decrypt(secret));
        Assert.Null(StringCipher.Decrypt(null));
        Assert.ThrowsAny<Exception>(() => StringCipher.Decrypt("pass word"));
        Assert.ThrowsAny<Exception>(() => StringCipher.Decrypt(Convert.ToBase64String(new byte[15])));
    }

    [Fact]
    public void XmlFileStoreSavesAccountEncryptedAndLoadsItBack()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        try
        {
            var account = new WifiCam.Account { loginID = "admin", loginPassword = "s3cret" };
            // The saved file holds an <ID> element but neither the login ID nor the password in
            // plain text.
            Assert.True(XmlFileStore.Save(path, account));
            string text = File.ReadAllText(path);
            Assert.DoesNotContain("admin", text);
            Assert.DoesNotContain("s3cret", text);
            Assert.Contains("<ID>", text);

            var loaded = XmlFileStore.Load<WifiCam.Account>(path);
            Assert.Equal("admin", loaded.loginID);
            Assert.Equal("s3cret", loaded.loginPassword);
        }
        finally
        {
            File.Delete(path);
        }

        // Once the file is gone, Load returns a new default Account instead of throwing, and Save
        // into a directory that does not exist returns false.
        var fresh = XmlFileStore.Load<WifiCam.Account>(path);
        Assert.Null(fresh.loginID);
        Assert.False(XmlFileStore.Save(Path.Combine(path, "missing", "a.xml"), fresh));
    }

    [Fact]
    public void CameraSettingShowsUrlsNotifiesAndComparesByValue()
    {
        var setting = new WifiCam.CameraSetting("cam", "127.0.0.1", 80, false);
        // Port 80 is left out of both URLs, and the list form is wrapped in parentheses; after the
        // port becomes 8080 it appears as ":8080".
        Assert.Equal("(http://127.0.0.1/)", setting.listDispCameraURL);
        Assert.Equal("http://127.0.0.1/", setting.dialogDispCameraURL);

        var changed = new List<string>();
        setting.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
        setting.cameraPort = 8080;
        Assert.Equal("(http://127.0.0.1:8080/)", setting.listDispCameraURL);
        Assert.Equal("http://127.0.0.1:8080/", setting.dialogDispCameraURL);
        // Each change raises its own property name, then listDispCameraURL and
        // dialogDispCameraURL; setting isManual raises nothing.
        setting.cameraURL = "localhost";
        setting.isManual = true;
        Assert.Equal(new[] { "cameraPort", "listDispCameraURL", "dialogDispCameraURL",
            "cameraURL", "listDispCameraURL", "dialogDispCameraURL" }, changed);

        // Equality is by value: the same name, host, port and isManual make ==, Equals and the
        // hash codes agree, and a different port makes them unequal. Comparing with null returns
        // false without throwing.
        var same = new WifiCam.CameraSetting("cam", "localhost", 8080, true);
        Assert.True(setting == same);
        Assert.True(setting.Equals(same));
        Assert.Equal(setting.GetHashCode(), same.GetHashCode());
        Assert.True(setting != new WifiCam.CameraSetting("cam", "localhost", 8081, true));
        Assert.False(setting == null);
        Assert.True((WifiCam.CameraSetting)null == null);
        Assert.Equal(0, setting.UpdateTime);
        // A new setting has UpdateTime 0, and the parameterless constructor defaults the port to
        // 80.
        Assert.Equal(80, new WifiCam.CameraSetting().cameraPort);
    }

    /// <summary>
    /// LineListener records only WriteLine messages, and locks the list so concurrent writes cannot
    /// corrupt it.
    /// </summary>
    private sealed class LineListener : TraceListener
    {
        public readonly List<string> Lines = new List<string>();
        public override void Write(string message) { }
        public override void WriteLine(string message) { lock (Lines) Lines.Add(message); }
    }

    [Fact]
    public void DebugLogWritesToTraceListenersAndAssertThrows()
    {
        var listener = new LineListener();
        // Trace.Listeners is process-wide, so the listener is removed in the finally to keep other
        // tests from feeding it.
        Trace.Listeners.Add(listener);
        try
        {
            DebugLog.WriteLine("hello log");
            DebugLog.BeginNamed("timing");
            DebugLog.LapNamed("step one");
            DebugLog.Flush();
        }
        finally
        {
            Trace.Listeners.Remove(listener);
        }
        Assert.Contains("hello log", listener.Lines);
        // Flush runs before removal, so both timing lines have reached the listener; the named
        // begin ends with " (timing)", and the lap shows milliseconds and ends with ": step one".
        Assert.Contains(listener.Lines, line => line.EndsWith(" (timing)"));
        Assert.Contains(listener.Lines, line => line.Contains("ms (") && line.EndsWith(": step one"));

        DebugLog.Assert(true);
        // Assert(false) throws ApplicationException rather than only logging.
        Assert.Throws<ApplicationException>(() => DebugLog.Assert(false));
    }

    /// <summary>
    /// The probe runs on another thread because Monitor is reentrant, so TryEnter on the owning
    /// thread would always succeed.
    /// </summary>
    private static bool TakenOnAnotherThread(object owner)
    {
        bool taken = false;
        var thread = new Thread(() =>
        {
            taken = Monitor.TryEnter(owner);
            if (taken) Monitor.Exit(owner);
        });
        thread.Start();
        thread.Join();
        return taken;
    }

    [Fact]
    public void MonitorLockHoldsTheLockUntilDisposed()
    {
        // A null owner throws InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => new MonitorLock(null));

        object owner = new object();
        var held = new MonitorLock(owner);
        Assert.False(TakenOnAnotherThread(owner));
        held.Dispose();
        Assert.True(TakenOnAnotherThread(owner));
    }

    [Fact]
    public void ExceptionTypesAreCaughtApart()
    {
        var inner = new Exception("inner");
        var error = Assert.Throws<AppErrorException>(() =>
        {
            // The catch for AppFailureException does not stop AppErrorException, so they are
            // separate types; the inner exception is kept, and AppFailureException is an
            // ApplicationException.
            try { throw new AppErrorException("error", inner); }
            catch (AppFailureException) { }
        });
        Assert.Same(inner, error.InnerException);
        Assert.IsAssignableFrom<ApplicationException>(new AppFailureException("failure"));
    }
}
