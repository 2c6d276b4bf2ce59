/*
 * Runs Activity1 as a caller would, through WorkflowInvoker, with its input argument godzina set
 * from the first command-line argument; the flowchart prints its lines to the console.
 */
using System.Activities;
using System.Collections.Generic;

namespace ActivityLibrary1.Example
{
    class Program
    {
        static void Main(string[] args)
        {
            var inputs = new Dictionary<string, object> { { "godzina", int.Parse(args[0]) } };
            WorkflowInvoker.Invoke(new Activity1(), inputs);
        }
    }
}
