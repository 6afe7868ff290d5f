/*
 * Starts the MAUI app with MainPage, which hosts the Blazor UI.
 */
using Microsoft.Maui.Controls;

namespace GalteNo;

public class App : Application
{
    public App()
    {
        MainPage = new MainPage();
    }
}
