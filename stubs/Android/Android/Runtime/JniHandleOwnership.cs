// Stand-in for the Android platform on this machine: how a wrapped Java reference is handed over.
namespace Android.Runtime;

public enum JniHandleOwnership
{
    DoNotTransfer = 0,
    TransferLocalRef = 1,
    TransferGlobalRef = 2,
}
