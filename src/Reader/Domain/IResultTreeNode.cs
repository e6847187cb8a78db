namespace Brimerel.MIP.Reader.Domain
{
    /// <summary>
    /// A node of the result tree: the results of one step.
    /// </summary>
    public interface IResultTreeNode
    {
    }
}
