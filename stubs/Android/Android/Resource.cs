// Stand-in for the Android platform on this machine: the framework's own resource ids (android.R), as in framework-res.apk.
namespace Android;

public class Resource
{
    public class Id
    {
        public const int Home = 16908332;
    }
}
