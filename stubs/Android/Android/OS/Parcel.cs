// Stand-in for the Android platform on this machine: saved state flattened for the system; here a queue of the values written, read back in order.
namespace Android.OS;

public sealed class Parcel : Java.Lang.Object
{
    private readonly Queue<object> values = new();

    public void WriteInt(int val) => values.Enqueue(val);

    public int ReadInt() => (int)values.Dequeue();
}

public interface IParcelable
{
    void WriteToParcel(Parcel dest, ParcelableWriteFlags flags);
}

public interface IParcelableCreator
{
    Java.Lang.Object CreateFromParcel(Parcel source);
}

[Flags]
public enum ParcelableWriteFlags
{
    None = 0,
}
