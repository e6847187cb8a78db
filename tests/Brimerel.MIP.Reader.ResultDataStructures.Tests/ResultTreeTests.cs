/*
 * Tests ResultTree as built by ResultTreeBuilder from a protocol's steps. The tree must place each
 * step under its parent, sorted by order number, whatever the order of the protocol's lists. Its
 * traversals must visit depth first, stop at the first hit, or visit every node in parallel.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Brimerel.MIP.Platform.Domain;
using Xunit;

namespace Brimerel.MIP.Reader.ResultDataStructures.Tests
{
    public class ResultTreeTests
    {
        private static Step Step(int orderNumber, Step parent = null)
        {
            return new Step { Id = Guid.NewGuid(), OrderNumber = orderNumber, Parent = parent };
        }

        /// <summary>
        /// Steps 1 and 4 are roots; 2 and 3 are children of 1, listed out of order and before it; 5 is a grandchild
        /// under 3, listed before 3; 8 and 6 are result steps under 4, in that order, and 7 a result step with no parent.
        /// </summary>
        private static ResultTree BuildTree()
        {
            Step s1 = Step(1), s4 = Step(4), s3 = Step(3, s1), s2 = Step(2, s1), s5 = Step(5, s3);
            var protocol = new Protocol();
            protocol.ProtocolSteps.AddRange(new[] { s5, s3, s4, s2, s1 });
            protocol.ResultSteps.AddRange(new[] { Step(7), Step(8, s4), Step(6, s4) });
            return ResultTreeBuilder.BuildTree(protocol);
        }

        [Fact]
        public void BuildTreePutsEachStepUnderItsParentInOrder()
        {
            var visited = new List<string>();

            BuildTree().TraverseTree(node => visited.Add(node.Step.OrderNumber + "<" + (node.Parent == null ? "-" : node.Parent.Step.OrderNumber.ToString())));

            // Depth first: a node's children, sorted by order number, follow it before its next
            // sibling. So grandchild 5 precedes root 4, and result steps 8 and 6 come out as 6, 8.
            Assert.Equal(new[] { "1<-", "2<1", "3<1", "5<3", "4<-", "6<4", "8<4", "7<-" }, visited);
        }

        [Fact]
        public void FuncAndIdFormsStopAtTheFirstHit()
        {
            ResultTree tree = BuildTree();
            int visits = 0;

            // The fourth node in depth-first order is step 5. Returning it stops the walk, so
            // there is no fifth visit.
            object found = tree.TraverseTree(node => ++visits == 4 ? node : null);

            Assert.Equal(5, ((ResultTreeNode)found).Step.OrderNumber);
            Assert.Equal(4, visits);
            Assert.Null(tree.TraverseTree(node => (object)null));

            Guid id = ((ResultTreeNode)found).Step.Id;
            visits = 0;
            // The id form also stops at the first true result, after the same four visits, and
            // returns false when no node matches.
            Assert.True(tree.TraverseTree(new HashSet<Guid> { id }, (node, ids) => { visits++; return ids.Contains(node.Step.Id); }));
            Assert.Equal(4, visits);
            Assert.False(tree.TraverseTree(new HashSet<Guid> { Guid.NewGuid() }, (node, ids) => ids.Contains(node.Step.Id)));
            // An empty tree returns null, since the function, which would return any node it got,
            // receives none.
            Assert.Null(new ResultTree().TraverseTree(node => (object)node));
        }

        [Fact]
        public void TraverseTreeRootsParallelVisitsEveryNode()
        {
            var visited = new ConcurrentBag<int>();

            BuildTree().TraverseTreeRootsParallel(node => visited.Add(node.Step.OrderNumber));

            // Parallel visiting gives no order, so the bag is sorted before comparing. Each of the
            // eight steps must appear exactly once.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, visited.OrderBy(n => n));
        }
    }
}
