// Stand-in for the Android platform on this machine: where content sits in the room it is given.
namespace Android.Views;

[Flags]
public enum GravityFlags
{
    Center = 0x11,
}
