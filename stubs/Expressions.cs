/*
 * Stand-in of System.Activities.Expressions from the WF4 runtime: constants, reading a workflow
 * argument by name, and the TextExpression settings that the XAML's root carries.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace System.Activities.Expressions
{
    /// <summary>
    /// WF4's Literal&lt;T&gt; reports a validation error for reference types other than string, but
    /// this stub accepts any T.
    /// </summary>
    public sealed class Literal<T> : Activity<T>
    {
        public Literal(T value)
        {
            Value = value;
        }

        public T Value { get; set; }

        internal override T Evaluate(ActivityContext context)
        {
            return Value;
        }
    }

    public sealed class ArgumentValue<T> : Activity<T>
    {
        public string ArgumentName { get; set; }

        internal override T Evaluate(ActivityContext context)
        {
            return context.Arguments[ArgumentName] is T value ? value : default;
        }
    }

    // Attachable members: the namespaces and assemblies that an activity's expressions use.
    public static class TextExpression
    {
        private static readonly ConditionalWeakTable<object, IList<string>> namespaces = new ConditionalWeakTable<object, IList<string>>();
        private static readonly ConditionalWeakTable<object, IList<AssemblyReference>> references = new ConditionalWeakTable<object, IList<AssemblyReference>>();

        public static IList<string> GetNamespacesForImplementation(object target)
        {
            return namespaces.TryGetValue(target, out IList<string> value) ? value : null;
        }

        public static void SetNamespacesForImplementation(object target, IList<string> namespaceNames)
        {
            namespaces.AddOrUpdate(target, namespaceNames);
        }

        public static IList<AssemblyReference> GetReferencesForImplementation(object target)
        {
            return references.TryGetValue(target, out IList<AssemblyReference> value) ? value : null;
        }

        public static void SetReferencesForImplementation(object target, IList<AssemblyReference> assemblyReferences)
        {
            references.AddOrUpdate(target, assemblyReferences);
        }
    }
}
