/*
 * Links a protocol step and its calculation into the result tree through Parent and Children; a
 * null Children marks a leaf for traversal.
 */
using System.Collections.Generic;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Reader.Domain;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    public class ResultTreeNode : IResultTreeNode
    {
        public IList<ResultTreeNode> Children { get; set; }
        public ResultTreeNode Parent { get; set; }
        public Step Step { get; set; }
        public ICalculation Calculation { get; set; }
    }
}
