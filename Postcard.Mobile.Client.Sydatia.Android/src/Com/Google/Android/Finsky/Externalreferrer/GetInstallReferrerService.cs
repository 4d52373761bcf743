/*
 * Exposes a Java service interface to .NET; its single method, A, takes a Bundle and returns a
 * Bundle.
 */
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Android.Finsky.Externalreferrer {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.finsky.externalreferrer']/interface[@name='IGetInstallReferrerService']"
	[global::Android.Runtime.Register ("com/google/android/finsky/externalreferrer/IGetInstallReferrerService", "", "Com.Google.Android.Finsky.Externalreferrer.IGetInstallReferrerServiceInvoker")]
	public interface IGetInstallReferrerService : global::Android.OS.IInterface {
		/// <summary>
		/// Register maps Java "a" to A with signature Bundle to Bundle. It also names the handler
		/// used when Java calls a .NET implementation, and either Bundle may be null.
		/// </summary>
		[Register ("a", "(Landroid/os/Bundle;)Landroid/os/Bundle;", "GetA_Landroid_os_Bundle_Handler:Com.Google.Android.Finsky.Externalreferrer.IGetInstallReferrerServiceInvoker, Postcard.Mobile.Client.Sydatia.Android")]
		global::Android.OS.Bundle? A (global::Android.OS.Bundle? p0);
	}
}
