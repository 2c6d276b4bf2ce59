/*
 * Stand-in of System.Activities.Statements from the WF4 runtime: WriteLine and the Flowchart with
 * the nodes this library's XAML uses, written from its callers.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Portable.Xaml.Markup;

namespace System.Activities.Statements
{
    public sealed class WriteLine : CodeActivity
    {
        public InArgument<string> Text { get; set; }

        protected override void Execute(CodeActivityContext context)
        {
            Console.WriteLine(context.GetValue(Text));
        }
    }

    // Runs from StartNode, node by node, until a node has no successor.
    [ContentProperty("Nodes")]
    public sealed class Flowchart : NativeActivity
    {
        public FlowNode StartNode { get; set; }

        public Collection<FlowNode> Nodes { get; } = new Collection<FlowNode>();

        protected override void Execute(NativeActivityContext context)
        {
            for (FlowNode node = StartNode; node != null; )
                node = node.Execute(context);
        }
    }

    public abstract class FlowNode
    {
        // Runs this node and gives the one that follows it, or null.
        internal abstract FlowNode Execute(ActivityContext context);
    }

    [ContentProperty("Action")]
    public sealed class FlowStep : FlowNode
    {
        public Activity Action { get; set; }

        public FlowNode Next { get; set; }

        internal override FlowNode Execute(ActivityContext context)
        {
            Action?.Run(context);
            return Next;
        }
    }

    public sealed class FlowDecision : FlowNode
    {
        public Activity<bool> Condition { get; set; }

        public FlowNode True { get; set; }

        public FlowNode False { get; set; }

        internal override FlowNode Execute(ActivityContext context)
        {
            return Condition.Evaluate(context) ? True : False;
        }
    }

    [ContentProperty("Cases")]
    public sealed class FlowSwitch<T> : FlowNode
    {
        public string DisplayName { get; set; }

        public Activity<T> Expression { get; set; }

        public IDictionary<T, FlowNode> Cases { get; } = new Dictionary<T, FlowNode>();

        public FlowNode Default { get; set; }

        internal override FlowNode Execute(ActivityContext context)
        {
            return Cases.TryGetValue(Expression.Evaluate(context), out FlowNode next) ? next : Default;
        }
    }
}
