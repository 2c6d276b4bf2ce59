/*
 * The half of the partial Activity1 class that builds it from Activity1.xaml: the constructor
 * reads the embedded XAML into this very instance, so its Flowchart becomes the activity's body.
 */
using System.Activities;
using System.IO;
using Portable.Xaml;

namespace ActivityLibrary1
{
    public partial class Activity1 : Activity
    {
        public Activity1()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            using (Stream xaml = typeof(Activity1).Assembly.GetManifestResourceStream(typeof(Activity1), "Activity1.xaml"))
            {
                var readerSettings = new XamlXmlReaderSettings { LocalAssembly = typeof(Activity1).Assembly };
                var reader = new XamlXmlReader(xaml, readerSettings);
                var writer = new XamlObjectWriter(reader.SchemaContext, new XamlObjectWriterSettings { RootObjectInstance = this });
                XamlServices.Transform(reader, writer);
            }
        }
    }
}
