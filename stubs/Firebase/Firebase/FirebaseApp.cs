// Stand-in for Firebase on this machine: the app's Firebase, started once; nothing is sent anywhere.
using Android.Content;

namespace Firebase;

public class FirebaseApp : Java.Lang.Object
{
    private static FirebaseApp instance;

    public static FirebaseApp InitializeApp(Context context) => instance ??= new FirebaseApp();
}
