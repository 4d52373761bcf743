// Stand-in for AndroidX on this machine: the contracts the app registers, built on the activity's StartActivityForResult and RequestPermissions as AndroidX builds them.
using Android.Content;
using Android.Content.PM;
using AndroidX.Core.Content;

namespace AndroidX.Activity.Result.Contract;

public static class ActivityResultContracts
{
    // The system's photo picker (MediaStore.ACTION_PICK_IMAGES), and the camera's capture actions with their output extra (MediaStore.EXTRA_OUTPUT).
    private const string ActionPickImages = "android.provider.action.PICK_IMAGES";
    private const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
    private const string ActionVideoCapture = "android.media.action.VIDEO_CAPTURE";
    private const string ExtraOutput = "output";

    private static bool IsOk(int resultCode) => resultCode == (int)Android.App.Result.Ok;

    // Asks the person for the permissions (a string array); the output is a LinkedHashMap of each permission to a Boolean, granted or not.
    public sealed class RequestMultiplePermissions : ActivityResultContract
    {
        internal override void Launch(Android.App.Activity activity, int requestCode, object input)
            => activity.RequestPermissions((string[])input ?? Array.Empty<string>(), requestCode);

        // Nothing to ask, or all granted already: the answer comes without asking.
        internal override Java.Lang.Object GetSynchronousResult(Context context, object input)
        {
            var permissions = (string[])input ?? Array.Empty<string>();
            return permissions.All(p => ContextCompat.CheckSelfPermission(context, p) == Permission.Granted)
                ? ParseResult(permissions, permissions.Select(_ => Permission.Granted).ToArray())
                : null;
        }

        internal override Java.Lang.Object ParseResult(string[] permissions, Permission[] grantResults)
        {
            var map = new Java.Util.LinkedHashMap();
            for (var i = 0; i < permissions.Length; i++)
            {
                map.Put(new Java.Lang.String(permissions[i]), new Java.Lang.Boolean(grantResults[i] == Permission.Granted));
            }

            return map;
        }
    }

    // The system's photo picker for a PickVisualMediaRequest: its type is the media type's MIME type (none for images and videos); the output is the picked Uri, null when the person picked nothing.
    public class PickVisualMedia : ActivityResultContract
    {
        internal override Intent CreateIntent(Context context, object input)
        {
            var intent = new Intent(ActionPickImages, null);
            var mimeType = ((PickVisualMediaRequest)input)?.MediaType switch
            {
                ImageOnly => "image/*",
                VideoOnly => "video/*",
                _ => null,
            };
            return mimeType == null ? intent : intent.SetType(mimeType);
        }

        internal override Java.Lang.Object ParseResult(int resultCode, Intent intent) => IsOk(resultCode) ? intent?.Data : null;

        public interface IVisualMediaType
        {
        }

        public sealed class ImageOnly : Java.Lang.Object, IVisualMediaType
        {
            private ImageOnly()
            {
            }

            public static ImageOnly Instance { get; } = new();
        }

        public sealed class VideoOnly : Java.Lang.Object, IVisualMediaType
        {
            private VideoOnly()
            {
            }

            public static VideoOnly Instance { get; } = new();
        }
    }

    // The camera takes a picture into the given content Uri; the output is a Boolean, whether it was saved.
    public class TakePicture : ActivityResultContract
    {
        internal override Intent CreateIntent(Context context, object input)
            => new Intent(ActionImageCapture, null).PutExtra(ExtraOutput, (Android.Net.Uri)input);

        internal override Java.Lang.Object ParseResult(int resultCode, Intent intent) => new Java.Lang.Boolean(IsOk(resultCode));
    }

    // The camera records a video into the given content Uri; the output is a Boolean, whether it was saved.
    public class CaptureVideo : ActivityResultContract
    {
        internal override Intent CreateIntent(Context context, object input)
            => new Intent(ActionVideoCapture, null).PutExtra(ExtraOutput, (Android.Net.Uri)input);

        internal override Java.Lang.Object ParseResult(int resultCode, Intent intent) => new Java.Lang.Boolean(IsOk(resultCode));
    }

    // Starts the given intent; the output is an ActivityResult. A fragment's StartActivityForResult goes through it.
    internal sealed class StartActivityForResult : ActivityResultContract
    {
        internal override Intent CreateIntent(Context context, object input) => (Intent)input;

        internal override Java.Lang.Object ParseResult(int resultCode, Intent intent) => new ActivityResult(resultCode, intent);
    }
}
