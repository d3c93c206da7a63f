/// <summary>
/// Application exception carrying a message and optionally the exception that caused it.
/// </summary>
public class AppErrorException : System.ApplicationException {
    public AppErrorException(string message, System.Exception innerException) : base(message, innerException) {
    }
    public AppErrorException(string message) : base(message) {
    }
}
