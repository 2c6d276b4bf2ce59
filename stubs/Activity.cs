/*
 * Stand-in of System.Activities, the WF4 runtime, which has no package that loads on .NET here.
 * Written from this library's callers, with only the members they use. Activities really run:
 * WorkflowInvoker validates the tree, binds the inputs and runs the root; a NativeActivity's
 * scheduled children run after its Execute returns.
 */
using System.Activities.Statements;
using System.Activities.XamlIntegration;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Portable.Xaml.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/netfx/2009/xaml/activities", "System.Activities")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/netfx/2009/xaml/activities", "System.Activities.Statements")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/netfx/2009/xaml/activities", "System.Activities.Expressions")]

namespace System.Activities
{
    [ContentProperty("Implementation")]
    public abstract class Activity
    {
        public string DisplayName { get; set; }

        // The body that runs in this activity's place, such as the Flowchart of Activity1's XAML.
        public Activity Implementation { get; set; }

        internal virtual void CacheMetadata(List<string> errors)
        {
        }

        internal virtual void Run(ActivityContext parent)
        {
            Implementation?.Run(parent);
        }
    }

    // An expression: it gives a value where an argument or a flow node reads it.
    [TypeConverter(typeof(LiteralConverter))]
    public abstract class Activity<TResult> : Activity
    {
        internal abstract TResult Evaluate(ActivityContext context);
    }

    public abstract class CodeActivity : Activity
    {
        protected virtual void CacheMetadata(CodeActivityMetadata metadata)
        {
        }

        protected abstract void Execute(CodeActivityContext context);

        internal override void CacheMetadata(List<string> errors)
        {
            CacheMetadata(new CodeActivityMetadata(errors));
        }

        internal override void Run(ActivityContext parent)
        {
            Execute(new CodeActivityContext(parent.Arguments));
        }
    }

    public abstract class NativeActivity : Activity
    {
        protected abstract void Execute(NativeActivityContext context);

        internal override void Run(ActivityContext parent)
        {
            var context = new NativeActivityContext(parent.Arguments);
            Execute(context);
            // Children run here in the order they were scheduled, whereas WF4 runs several
            // children scheduled from one Execute in reverse order.
            foreach (Activity child in context.Scheduled)
                child.Run(context);
        }
    }

    public sealed class CodeActivityMetadata
    {
        private readonly List<string> errors;

        internal CodeActivityMetadata(List<string> errors)
        {
            this.errors = errors;
        }

        public void AddValidationError(string message)
        {
            errors.Add(message);
        }
    }

    public class ActivityContext
    {
        internal ActivityContext(IDictionary<string, object> arguments)
        {
            Arguments = arguments;
        }

        // The values of the running workflow's arguments, by name.
        internal IDictionary<string, object> Arguments { get; }

        public T GetValue<T>(InArgument<T> argument)
        {
            // A null argument gives default(T) in this stub, where WF4 throws
            // ArgumentNullException; the expression is also evaluated at each read, not once
            // before Execute.
            return argument?.Expression == null ? default : argument.Expression.Evaluate(this);
        }
    }

    public sealed class CodeActivityContext : ActivityContext
    {
        internal CodeActivityContext(IDictionary<string, object> arguments) : base(arguments)
        {
        }
    }

    public sealed class NativeActivityContext : ActivityContext
    {
        internal readonly List<Activity> Scheduled = new List<Activity>();

        internal NativeActivityContext(IDictionary<string, object> arguments) : base(arguments)
        {
        }

        public void ScheduleActivity(Activity activity)
        {
            Scheduled.Add(activity);
        }
    }

    public abstract class Argument
    {
        internal abstract object Get(ActivityContext context);
    }

    [TypeConverter(typeof(LiteralConverter))]
    public sealed class InArgument<T> : Argument
    {
        public InArgument(Activity<T> expression)
        {
            Expression = expression;
        }

        public Activity<T> Expression { get; set; }

        public static implicit operator InArgument<T>(T value)
        {
            return new InArgument<T>(new Expressions.Literal<T>(value));
        }

        internal override object Get(ActivityContext context)
        {
            return context.GetValue(this);
        }
    }

    public class InvalidWorkflowException : Exception
    {
        public InvalidWorkflowException(string message) : base(message)
        {
        }
    }

    public static class WorkflowInvoker
    {
        /// <summary>
        /// WF4's WorkflowInvoker.Invoke returns the workflow's outputs as a dictionary, but both
        /// overloads in this stub return nothing.
        /// </summary>
        public static void Invoke(Activity workflow)
        {
            Invoke(workflow, new Dictionary<string, object>());
        }

        // Validates the whole tree, binds the inputs by name to the workflow's public arguments and runs it.
        public static void Invoke(Activity workflow, IDictionary<string, object> inputs)
        {
            var errors = new List<string>();
            CacheMetadata(workflow, new HashSet<object>(), errors);
            if (errors.Count > 0)
                throw new InvalidWorkflowException(string.Join(Environment.NewLine, errors));
            var arguments = new Dictionary<string, object>();
            // Input names that match no argument property are ignored here, whereas WF4 rejects
            // them.
            foreach (PropertyInfo property in workflow.GetType().GetProperties())
                if (typeof(Argument).IsAssignableFrom(property.PropertyType))
                    arguments[property.Name] = inputs.TryGetValue(property.Name, out object value)
                        ? value : ((Argument)property.GetValue(workflow))?.Get(new ActivityContext(inputs));
            workflow.Run(new ActivityContext(arguments));
        }

        // Visits every activity, argument and flow node that the item reaches, each once.
        private static void CacheMetadata(object item, HashSet<object> seen, List<string> errors)
        {
            if (item is IDictionary dictionary)
                item = dictionary.Values;
            if (item is IEnumerable items && !(item is string))
            {
                foreach (object child in items)
                    CacheMetadata(child, seen, errors);
            }
            else if ((item is Activity || item is Argument || item is FlowNode) && seen.Add(item))
            {
                (item as Activity)?.CacheMetadata(errors);
                foreach (PropertyInfo property in item.GetType().GetProperties())
                    CacheMetadata(property.GetValue(item), seen, errors);
            }
        }
    }
}
