// Stand-in for the Android platform on this machine: a boolean as a Java object (the output of AndroidX's TakePicture and CaptureVideo contracts).
namespace Java.Lang;

public sealed class Boolean : Object
{
    private readonly bool value;

    public Boolean(bool value)
    {
        this.value = value;
    }

    public bool BooleanValue() => value;

    public override string ToString() => value ? "true" : "false";
}
