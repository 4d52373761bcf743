/*
 * Android application entry point whose OnCreate runs startup once per process: it starts Firebase
 * and limits crash collection to physical devices, then replaces ReactiveUI's default error
 * handler. It then builds and initializes the static platform implementation before registering a
 * photo-editor drawer and interaction handlers.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Quaritro.Xamarin.CrossPlatform;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Drawers.Interfaces;
using Firebase;
using Firebase.Crashlytics;
using Microsoft.Maui.Devices;
using Postcard.Mobile.Client.Sydatia.Android.App.Interaction;
using Postcard.Mobile.Client.Sydatia.Core.Platform;
using ReactiveUI;
using System;
using System.Reactive;

namespace Postcard.Mobile.Client.Sydatia.Android.App
{
    [Application(Debuggable = false)]
    public class PostcardApplication : global::Android.App.Application
    {
        public static CrossPlatformImplementation _crossPlatform { get; private set; }

        public static CrossPlatformImplementation AndroidPlatformImplementation => _crossPlatform;

        public static PostcardApplication Instance { get; private set; }

        /// <summary>
        /// Constructor that Android calls with a JNI handle to create the managed peer of the Java
        /// application object.
        /// </summary>
        public PostcardApplication(IntPtr handle, JniHandleOwnership ownerShip) : base(handle, ownerShip) { }

        public override void OnCreate()
        {
            base.OnCreate();

            FirebaseApp.InitializeApp(this);
            // Emulators and other non-physical devices send nothing to Crashlytics.
            FirebaseCrashlytics.Instance.CrashlyticsCollectionEnabled = DeviceInfo.DeviceType == DeviceType.Physical;
            // Rethrowing inside a posted callback moves the error out of the observable pipeline,
            // so it surfaces as an unhandled exception on that looper's thread, with the original
            // as inner exception.
            RxApp.DefaultExceptionHandler = Observer.Create<Exception>(ex => new Handler(Looper.MainLooper).Post(() =>
            {
                var exceptionString = "An object implementing IHandleObservableErrors (often a ReactiveCommand or ObservableAsPropertyHelper) has errored, thereby breaking its observable pipeline. To prevent this, ensure the pipeline does not error, or Subscribe to the ThrownExceptions property of the object in question to handle the erroneous case.";
                throw new UnhandledErrorException(exceptionString, ex);
            }));

            // Both static properties stay null until this point in OnCreate.
            Instance = this;
            _crossPlatform = new AndroidPlatformImplementation(this);
            _crossPlatform.Init();

            //Set libraries
            ViewableTransformDrawerFactoryBase.AddStaticDrawer<ImageFilterTransform>(() => new ImageFilterTransformDrawer());

            //Register interactions
            InteractionRegistration.RegisterInteractions(ApplicationContext);
        }
    }
}
