// Stand-in for the phone runtime's page frame, off the phone: it navigates nowhere and shows
// nothing.
namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame
    {
    }
}
