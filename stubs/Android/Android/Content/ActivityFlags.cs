// Stand-in for the Android platform on this machine: how an intent starts its activity in the task.
namespace Android.Content;

[Flags]
public enum ActivityFlags
{
    None = 0,
    NoHistory = 0x40000000,
    SingleTop = 0x20000000,
    NewTask = 0x10000000,
    ClearTop = 0x04000000,
    ClearTask = 0x00008000,
    GrantReadUriPermission = 0x00000001,
    GrantWriteUriPermission = 0x00000002,
}
