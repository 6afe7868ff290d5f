// Stand-in for Android.OS.Bundle: the saved state an activity is created with; the launcher creates
// activities fresh, so none is ever handed in.
namespace Android.OS;

public class Bundle
{
}
