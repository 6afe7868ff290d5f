// Stand-ins for MAUI namespaces the app names only in `using` lines (TableOrder.5, OrderPayment, RoomBilling,
// SplitPaymentNo); no member of them is used. A namespace exists in a referenced assembly only through a type in it.
namespace Microsoft.Maui.Media
{
    internal static class UsingOnly;
}

namespace Microsoft.Maui.Networking
{
    internal static class UsingOnly;
}

namespace Microsoft.Maui.Graphics.Text
{
    internal static class UsingOnly;
}

namespace Microsoft.Maui.Controls.Xaml
{
    internal static class UsingOnly;
}
