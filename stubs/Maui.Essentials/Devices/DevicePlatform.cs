// Stand-in for Microsoft.Maui.Essentials on this machine: a device platform, known by its name.
namespace Microsoft.Maui.Devices;

public readonly struct DevicePlatform : IEquatable<DevicePlatform>
{
    private readonly string name;

    private DevicePlatform(string name) => this.name = name;

    /// <summary>
    /// Only Android and iOS exist here; MAUI also defines WinUI, macOS and others.
    /// </summary>
    public static DevicePlatform Android { get; } = new("Android");

    public static DevicePlatform iOS { get; } = new("iOS");

    public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);

    public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);

    public bool Equals(DevicePlatform other) => name == other.name;

    public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);

    public override int GetHashCode() => name?.GetHashCode() ?? 0;

    public override string ToString() => name ?? string.Empty;
}
