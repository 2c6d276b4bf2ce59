/*
 * Prints the string bound to Text to the console. Metadata caching adds a validation error when
 * Text is unbound, so a workflow that leaves Text unset fails validation before it runs.
 */
using System;
using System.Activities;

namespace ActivityLibrary1 {
    public sealed class CodeActivity1 : CodeActivity
    {

        private InArgument<string> text;
        public InArgument<string> Text
        {
            get { return text; }
            set { text = value; } 
        }

        protected override void CacheMetadata(CodeActivityMetadata metadata)
        {
            base.CacheMetadata(metadata);

            // Only a missing binding is rejected here; a Text bound to an expression that yields
            // null still reaches Execute.
            if(Text == null)
            {
                metadata.AddValidationError("Tekst jest wymagany");
            }
        }

        protected override void Execute(CodeActivityContext context)
        {
            Console.WriteLine(context.GetValue(Text));
        }

    } // end class
}
