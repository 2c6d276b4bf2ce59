/*
 * Runs one child activity ten times. The constructor sets Body to a WriteLine with fixed text, and
 * Execute schedules that same Body on the workflow context once per loop pass.
 */
using System.Activities;
using System.Activities.Statements;

namespace ActivityLibrary1
{
    public class MyNativeActivity : NativeActivity
    {
        private Activity body;

        public MyNativeActivity()
        {
            this.Body = new WriteLine() { Text = "Zagnieżdżona w Native Activity" };

        }

        public Activity Body
        {
            get { return body; }
            set { body = value; }
        }

        protected override void Execute(NativeActivityContext context)
        {

            // i counts 1 through 10 inclusive, so Body is scheduled ten times.
            for (int i = 1; i <= 10; i++)
                context.ScheduleActivity(this.Body);

        }
    }
    
}
