// Stand-in for the part of App that the phone build generates from App.xaml: off the phone
// there is no XAML to load, so InitializeComponent does nothing.
namespace DouBanSearch
{
    public partial class App
    {
        public void InitializeComponent()
        {
        }
    }
}
