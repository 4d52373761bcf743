/*
 * Exposes a Java listener interface to .NET. The Register attributes map the interface and each
 * method to its Java name and JNI signature, and name the Invoker type that wraps Java-side
 * instances.
 */
using Android.Runtime;
using System;
using Java.Interop;

namespace Com.Android.Installreferrer.Api {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.android.installreferrer.api']/interface[@name='InstallReferrerStateListener']"
	[global::Android.Runtime.Register ("com/android/installreferrer/api/InstallReferrerStateListener", "", "Com.Android.Installreferrer.Api.IInstallReferrerStateListenerInvoker")]
	public interface IInstallReferrerStateListener : IJavaObject, IDisposable, IJavaPeerable {
		/// <summary>
		/// The JNI signature "()V" means no arguments and a void return.
		/// </summary>
		[Register ("onInstallReferrerServiceDisconnected", "()V", "GetOnInstallReferrerServiceDisconnectedHandler:Com.Android.Installreferrer.Api.IInstallReferrerStateListenerInvoker, Postcard.Mobile.Client.Sydatia.Android")]
		void OnInstallReferrerServiceDisconnected ();
		/// <summary>
		/// The JNI signature "(I)V" means one int argument and a void return; it matches
		/// _JniMarshal_PPI_V.
		/// </summary>
		[Register ("onInstallReferrerSetupFinished", "(I)V", "GetOnInstallReferrerSetupFinished_IHandler:Com.Android.Installreferrer.Api.IInstallReferrerStateListenerInvoker, Postcard.Mobile.Client.Sydatia.Android")]
		void OnInstallReferrerSetupFinished (int p0);
	}
}
