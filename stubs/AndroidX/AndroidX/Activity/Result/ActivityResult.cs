// Stand-in for AndroidX on this machine: the result code and data an activity started for a result gave back.
using Android.Content;

namespace AndroidX.Activity.Result;

public sealed class ActivityResult : Java.Lang.Object
{
    public ActivityResult(int resultCode, Intent data)
    {
        ResultCode = resultCode;
        Data = data;
    }

    public int ResultCode { get; }

    public Intent Data { get; }
}
