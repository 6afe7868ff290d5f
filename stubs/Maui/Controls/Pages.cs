// Stand-in for Microsoft.Maui.Controls.Application, Page, ContentPage and View: the app's App shows its
// MainPage, a ContentPage holding a BlazorWebView.
namespace Microsoft.Maui.Controls;

public class Application
{
    public Page? MainPage { get; set; }
}

public class Page
{
}

public class ContentPage : Page
{
    public View? Content { get; set; }
}

public class View
{
}
