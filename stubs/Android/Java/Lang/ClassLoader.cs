// Stand-in for the Android platform on this machine: finds the resources packed with the app (as res/raw/name) as files under the app's folder.
namespace Java.Lang;

public class ClassLoader : Object
{
    public Stream GetResourceAsStream(string name)
    {
        var path = System.IO.Path.Combine(AppContext.BaseDirectory, name);
        return System.IO.File.Exists(path) ? System.IO.File.OpenRead(path) : null;
    }
}
