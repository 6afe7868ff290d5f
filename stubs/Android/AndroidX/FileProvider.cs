// Stand-in for AndroidX.Core.Content.FileProvider: turns a file into a content:// URI under the given authority.
using Android.Content;

namespace AndroidX.Core.Content;

public static class FileProvider
{
    public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) =>
        Android.Net.Uri.Parse($"content://{authority}/files/{System.Uri.EscapeDataString(Path.GetFileName(file.Path))}");
}
