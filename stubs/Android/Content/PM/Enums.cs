// Stand-in for Android.Content.PM.LaunchMode and ConfigChanges (the values MainActivity's [Activity] names).
namespace Android.Content.PM;

public enum LaunchMode
{
    SingleTop = 1,
}

[Flags]
public enum ConfigChanges
{
    Orientation = 0x80,
    ScreenLayout = 0x100,
    UiMode = 0x200,
    ScreenSize = 0x400,
    SmallestScreenSize = 0x800,
    Density = 0x1000,
}
