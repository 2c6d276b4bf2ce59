/*
 * Runs the library's activities through WorkflowInvoker, as a caller would, and checks what they
 * print. The tests share the console, so they stay in one class and never run side by side.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace ActivityLibrary1.Tests
{
    public class ActivityTests
    {
        /// <summary>
        /// The line that each pass of MyNativeActivity's body prints; Activity1 expects it ten
        /// times for hours 6 and 8.
        /// </summary>
        private const string Nested = "Zagnieżdżona w Native Activity";

        private static string[] Run(Activity activity, IDictionary<string, object> inputs)
        {
            // A fresh StringWriter per call means only this run's lines come back; splitting with
            // RemoveEmptyEntries drops the empty piece after the last newline.
            var output = new StringWriter();
            Console.SetOut(output);
            WorkflowInvoker.Invoke(activity, inputs);
            return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        }

        [Theory]
        [InlineData(8, "Kod: Godzina = 8", Nested, Nested, Nested, Nested, Nested, Nested, Nested, Nested, Nested, Nested)]
        [InlineData(7, "==Abu3abu1z== Godzina = 7", "=Abu3abu2= Godzina = 7")]
        [InlineData(6, Nested, Nested, Nested, Nested, Nested, Nested, Nested, Nested, Nested, Nested)]
        [InlineData(4, "Godzina = 4")]
        [InlineData(3)]
        public void Activity1_PrintsTheBranchOfTheHour(int godzina, params string[] branch)
        {
            var inputs = new Dictionary<string, object> { { "godzina", godzina } };
            // Every hour expects the lines for 2 and 5 first and 9 last. For hour 3 the branch is
            // empty, so the expected output is just those three lines.
            string[] expected = new[] { "Godzina = 2", "Godzina = 5" }.Concat(branch).Append("Godzina = 9").ToArray();
            Assert.Equal(expected, Run(new Activity1(), inputs));
        }

        [Fact]
        public void CodeActivity1_PrintsItsText()
        {
            // Text = "Tekst" compiles through the implicit conversion from string to
            // InArgument<string>, which wraps the text in a Literal.
            Assert.Equal(new[] { "Tekst" }, Run(new CodeActivity1 { Text = "Tekst" }, new Dictionary<string, object>()));
        }

        [Fact]
        public void CodeActivity1_WithoutText_FailsValidationAndPrintsNothing()
        {
            var output = new StringWriter();
            Console.SetOut(output);
            var error = Assert.Throws<InvalidWorkflowException>(() => WorkflowInvoker.Invoke(new CodeActivity1()));
            Assert.Contains("Tekst jest wymagany", error.Message);
            // The console stays empty because Invoke throws during validation, before any activity
            // runs.
            Assert.Equal("", output.ToString());
        }

        [Fact]
        public void MyNativeActivity_RunsItsBodyTenTimes()
        {
            Assert.Equal(Enumerable.Repeat(Nested, 10), Run(new MyNativeActivity(), new Dictionary<string, object>()));
        }
    }
}
