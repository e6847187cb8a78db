/*
 * Holds the root nodes of a protocol's result tree and walks them depth-first in pre-order,
 * visiting a node before its children and children in list order. The action walk visits every
 * node, either sequentially or with roots spread over parallel tasks. The object and id-set walks
 * stop at the first node whose task returns non-null or true, and report that result. A null
 * Children on the tree or on a node ends that branch without error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.Reader.Domain;

namespace Brimerel.MIP.Reader.ResultDataStructures
{
    /// <summary>
    /// Implements a container of result tree nodes for the results of a specific protocol.
    /// </summary>
    /// <remarks>Allows for unlimited hierchical levels.</remarks>
    public class ResultTree : IResultTree
    {
        #region constructors

        /// <summary>
        /// Constructs a new empty protocol result.
        /// </summary>
        public ResultTree()
        {

        }

        #endregion

        /// <summary>
        /// Gets or sets the child result nods resulting from protocol steps.
        /// </summary>
        public IEnumerable<ResultTreeNode> Children { get; set; }

        /// <summary>
        /// Each root subtree may run on a different thread, while nodes inside one subtree stay
        /// sequential, so the task must tolerate concurrent calls. Exceptions thrown by tasks
        /// surface as an AggregateException.
        /// </summary>
        public void TraverseTreeRootsParallel(Action<ResultTreeNode> task)
        {
            if (Children == null)
            {
                return;
            }

            Parallel.ForEach(Children, rootStep => RecurseTree(rootStep, task));
        }

        /// <summary>
        /// Traverses the tree, invoking a specific task action on each encountered result step. Allows for lambda expression as task action.
        /// </summary>
        /// <param name="task">The task action to be invoked on each encountered result step.</param>
        public void TraverseTree(Action<ResultTreeNode> task)
        {
            if (Children == null)
            {
                return;
            }

            foreach (var child in Children)
            {
                this.RecurseTree(child, task);
            }
        }

        
        /// <summary>
        /// Returns the first non-null task result. For a root A with children B and C, and D under
        /// B, calls run A, B, D, C and stop at the first non-null, skipping any later roots.
        /// </summary>
        public Object TraverseTree(Func<ResultTreeNode, Object> task)
        {
            if (Children == null)
            {
                return null;
            }

            foreach (var child in Children)
            {
                var res = RecurseTree(child, task);
                if (res != null)
                {
                    return res;
                }
            }
            return null;
        }

        /// <summary>
        /// The same ids set is passed to every task call, so changes one call makes to it are seen
        /// at later nodes. Returns false when no node reports true.
        /// </summary>
        public Boolean TraverseTree(HashSet<Guid> ids, Func<ResultTreeNode, HashSet<Guid>, bool> task)
        {
            if (Children == null)
            {
                return false;
            }

            foreach (var child in Children)
            {
                if (RecurseTree(child, ids, task))
                {
                    return true;
                }
            }
            return false;
        }


        public bool RemoveResultNode(Guid stepToRemove)
        {
            return true;
        }

        public bool AddResultNode(Guid stepToAdd)
        {
            return true;
        }

        private void RecurseTree(ResultTreeNode node, Action<ResultTreeNode> task)
        {
            task(node);

            if (node.Children == null || !node.Children.Any())
            {
                return;
            }

            foreach (var child in node.Children)
            {
                this.RecurseTree(child, task);
            }
        }

        private object RecurseTree(ResultTreeNode node, Func<ResultTreeNode, object> task)
        {
            object res = task(node);
            if (res != null)
            {
                return res; 
            }

            // Here res is already null, so a leaf that yields nothing lets the search continue
            // with the next sibling.
            if (node.Children == null || !node.Children.Any())
            {
                return res;
            }

            foreach (var child in node.Children)
            {
                res = this.RecurseTree(child, task);
                if (res != null)
                {
                    return res;
                }
            }

            return null;
        }

        private bool RecurseTree(ResultTreeNode node, HashSet<Guid> ids, Func<ResultTreeNode, HashSet<Guid>, bool> task)
        {
            if (task(node, ids))
            {
                return true;
            }

            if (node.Children == null || !node.Children.Any())
            {
                return false;
            }

            foreach (var child in node.Children)
            {
                if (RecurseTree(child, ids, task))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
