using System;
using System.Collections.Generic;
using System.Linq;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Reader.Domain;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    public class ResultTreeBuilder
    {
        /// <summary>
        /// Steps without a Parent become roots. Every level of the tree, roots included, ends up
        /// ordered by OrderNumber.
        /// </summary>
        public static ResultTree BuildTree(Protocol protocol)
        {
            ResultTree protocolResult = new ResultTree();
            List<ResultTreeNode> roots = new List<ResultTreeNode>();
            
            // Build the base tree on the protocol steps

            List<Step> steps = protocol.ProtocolSteps
                .OrderBy(s=> s.OrderNumber).ToList<Step>();
            // Result steps are appended unordered; their final position comes only from the
            // OrderNumber sorts below.
            steps.AddRange(protocol.ResultSteps);

            roots.AddRange(BuildTreeAndGetRoots(steps));
            foreach (var root in roots)
            {
                // Each subtree is sorted before the roots are ordered. Sort replaces every
                // non-empty Children collection with a new List.
                Sort(root);
            }
            // Sort

            protocolResult.Children = roots.OrderBy(x => x.Step.OrderNumber);


            return protocolResult;
        }

        private static IEnumerable<ResultTreeNode> BuildTreeAndGetRoots(IList<Step> steps)
        {
            // Get the root nodes
            var roots = steps.Where(x=> x.Parent == null).ToList();

            // make my roots
            List<ResultTreeNode> rootNodes = new List<ResultTreeNode>();
            // Roots are kept out of the lookup, so the lookup holds only steps that have a parent.
            roots.ForEach(x => rootNodes.Add(new ResultTreeNode { Step = x }));

            // Build Tree - No roots since I already did them
            List<Step> nonRoots = steps.Where(x=>x.Parent != null).ToList();
            // ResultTreeNode in this first dictionary is just a throw away -- it's just a quick
            // way to lookup stuff to build the tree correctly.
            Dictionary<Step, ResultTreeNode> lookup = new Dictionary<Step, ResultTreeNode>();
            // Dictionary.Add throws ArgumentException if the same step appears twice among the
            // non-root steps.
            nonRoots.ForEach(x => lookup.Add(x, new ResultTreeNode { Step = x }));

            // Loop to build the actual tree structure
            foreach (var item in lookup.Values)
            {
                // Lookup the parent of the current ResultTreeNode in my CacheHash
                ResultTreeNode proposedParent;
                // Parent is never null here because roots were filtered out. A step whose parent
                // is neither a non-root nor a root is attached nowhere and is dropped from the
                // tree.
                if (lookup.TryGetValue(item.Step.Parent, out proposedParent))
                {
                    // Assign this ResultTreeNode to its parent
                    item.Parent = proposedParent;
                    // create children list in the parent if it's null
                    if (proposedParent.Children == null)
                    {
                        // Children stays null until a first child arrives, so leaves have a null
                        // Children.
                        proposedParent.Children = new List<ResultTreeNode>();
                    }
                    // assign this item to the parent
                    proposedParent.Children.Add(item);
                }
                else
                {
                    // Couldn't find the parent in our CacheHash, so look in the first list.
                    proposedParent = rootNodes.Find(x => x.Step == item.Step.Parent);
                    // Null check, but really this has to be there
                    if (proposedParent != null)
                    {
                        // Assign this ResultTreeNode to its parent
                        item.Parent = proposedParent;
                        // create children list in the parent if it's null
                        if (proposedParent.Children == null)
                        {
                            proposedParent.Children = new List<ResultTreeNode>();
                        }
                        // assign this item to the parent
                        proposedParent.Children.Add(item);
                    }
                }
            }

            return rootNodes;
        }

        private static void Sort(ResultTreeNode node)
        {
            // Leaves keep a null Children; they are not given an empty list.
            if ((node.Children == null) || (node.Children.Count() == 0))
            {
                return;
            }

            // ToList materialises the ordered children so they form an IList again.
            node.Children = node.Children.OrderBy(x => x.Step.OrderNumber).ToList();

            foreach (var child in node.Children)
            {
                Sort(child);
            }
        }
    }
}
