/// <summary>
/// Distinct ApplicationException subtype with the same two constructors, catchable separately from
/// AppErrorException.
/// </summary>
public class AppFailureException : System.ApplicationException {
    public AppFailureException(string message, System.Exception innerException) : base(message, innerException) {
    }
    public AppFailureException(string message) : base(message) {
    }
}
