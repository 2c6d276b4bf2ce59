/*
 * Adds an integer input argument to the partial Activity1 class, stored in a plain backing field
 * whose accessors do no checks.
 */
using System.Activities;
using System.Activities.Expressions;
using System.Activities.Statements;
using System.Activities.XamlIntegration;

namespace ActivityLibrary1
{
    public partial class Activity1
    {

        private InArgument<int> _godzina;

        public InArgument<int> godzina
        {
            get
            {
                return _godzina;
            }
            set
            {
                _godzina = value;
            }
        }
    }
}
