// A short tour of the library: dotnet run --project example -- [folder] [image file]
using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Main runs each step once in a fixed order and prints what it sees; everything it creates is
/// disposed by the using declarations as Main returns.
/// </summary>
internal static unsafe class Program
{
    private static void Main(string[] args)
    {
        // Without arguments the folder is the system temp path, and account.xml is the only file
        // written there.
        string folder = args.Length > 0 ? args[0] : Path.GetTempPath();
        // DebugLog writes through the Trace listeners, so this listener is what makes its lines
        // show on the console.
        Trace.Listeners.Add(new ConsoleTraceListener());
        // Initialize comes before any image is made, because resources created while the tracker
        // is shut down are never reached by SuspendAll.
        ObjectTracker.Initialize();

        DebugLog.Begin();
        using var native = new NativeImage(64, 48, PixelFormat.Rgb888);
        using var bitmap = new Bitmap(60, 40, 64, 64);
        using var blank = new BlankImage(0x7f7f7f7f);
        int* vertices = stackalloc int[9];
        // The buffer wraps the nine stack ints without copying them; with 12 and 9 it counts 3
        // triangles.
        using var buffer = new PointerBuffer(BufferKind.Triangles, 4, false, vertices, 12, 9);
        Console.WriteLine($"images: {native.Width}x{native.Height} {native.Format}, bitmap {bitmap.BitmapWidth}x{bitmap.BitmapHeight}, blank 0x{*(int*)blank.GetPixelPointer():x8}");
        Console.WriteLine($"buffer: {buffer.ComputeCount()} triangles, format code {buffer.GetFormatCode()}");

        ObjectTracker.SuspendAll();
        // Between SuspendAll and ResumeAll the tracked image reports a zero data address, so this
        // prints 0.
        Console.WriteLine($"suspended: {ObjectTracker.IsSuspended}, image data at {native.GetDataAddress()}");
        ObjectTracker.ResumeAll();
        Console.WriteLine($"resumed: {ObjectTracker.IsSuspended}, image data at 0x{native.GetDataAddress():x}");
        DebugLog.LapNamed("images");

        using var matrix = new NativeMatrix4();
        matrix.RotateAxis(30f, 0f, 0f, 1f);
        Console.WriteLine(matrix);

        // Port 8080 is not 80, so both display URLs include ":8080".
        var camera = new WifiCam.CameraSetting("Front door", "127.0.0.1", 8080, true);
        Console.WriteLine($"camera: {camera.cameraName} {camera.listDispCameraURL} {camera.dialogDispCameraURL}");

        string path = Path.Combine(folder, "account.xml");
        // Save stores the ID and password encrypted, and cryptLoginID shows that stored form.
        XmlFileStore.Save(path, new WifiCam.Account { loginID = "admin", loginPassword = "secret" });
        WifiCam.Account account = XmlFileStore.Load<WifiCam.Account>(path);
        Console.WriteLine($"account saved to {path} as {account.cryptLoginID}, loaded back as {account.loginID}");

        Console.WriteLine($"clock: {TimeConvert.CurrentNanoseconds} ns, unix time {TimeConvert.UtcNowUnixSeconds} s");

        if (args.Length > 1)
        {
            using var image = new FileImage(args[1]);
            byte* pixel = (byte*)image.GetPixelPointer();
            Console.WriteLine($"{image.GetFilePath()}: {image.Width}x{image.Height} {image.Format}, first pixel {pixel[0]},{pixel[1]},{pixel[2]},{pixel[3]}");
        }

        DebugLog.LapNamed("done");
        DebugLog.Flush();
        // Shutdown comes last, since resources made after it are no longer tracked.
        ObjectTracker.Shutdown();
    }
}
