namespace Brimerel.MIP.Reader.Domain
{
    /// <summary>
    /// The tree of the results of a protocol.
    /// </summary>
    public interface IResultTree
    {
    }
}
