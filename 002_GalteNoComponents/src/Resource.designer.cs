namespace GalteNo.Components {
    public class Resource : _Microsoft.Android.Resource.Designer.Resource {
    }
}
