// Stand-in for Java.IO.File: a path (VersioningService passes it to FileProvider).
namespace Java.IO;

public class File(string pathname)
{
    public string Path { get; } = pathname;
}
