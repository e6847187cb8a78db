namespace Brimerel.MIP.Platform.Domain
{
    /// <summary>
    /// An error found when a calculation step is validated.
    /// </summary>
    public class ValidationError
    {
    }
}
