// Stand-in for the Android build's generated resource designer base classes, from which
// 003's Resource.Designer.cs and 002's Resource.designer.cs derive. The app reads no Android resource ids.
namespace _Microsoft.Android.Resource.Designer;

public class ResourceConstant
{
}

public class Resource
{
}
