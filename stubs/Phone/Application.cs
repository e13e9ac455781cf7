// Stand-in for the phone runtime's Silverlight Application, off the phone: only the RootVisual
// that App sets. It shows nothing.
namespace System.Windows
{
    public class Application
    {
        public object RootVisual { get; set; }
    }
}
