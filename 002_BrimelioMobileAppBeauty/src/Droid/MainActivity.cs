/*
 * Hosts the Xamarin.Forms app on Android and sets up platform services around it. OnCreate first
 * forces display density and font scale in initMetrics. It then initialises Forms, builds App,
 * starts the plugins in InitThirdParty and loads the app, and only after that hooks the crash
 * handlers. Image picking is split across calls: a caller sets PickImageTaskCompletionSource and
 * starts an activity with PickImageId, and OnActivityResult completes that source with the picked
 * bytes or null. LoadAndResizeBitmap is a static helper that downsamples and rotates a photo
 * stream by its EXIF tags and returns it as PNG.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Brimelio.MobileApp.Beauty.Droid.Resources.helpers;
using Brimelio.MobileApp.Beauty.Droid.Renderers;
using Brimelio.MobileApp.Beauty.Interfaces;
using ME.Leolin.Shortcutbadger;
using Microsoft.AppCenter.Crashes;
using Plugin.Media;
using Rg.Plugins.Popup.Droid.Renderers;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using ZXing.Net.Mobile.Android;
using ZXing.Net.Mobile.Forms.Android;
using Debug = System.Diagnostics.Debug;
using Task = System.Threading.Tasks.Task;

namespace Brimelio.MobileApp.Beauty.Droid
{
    /// <summary>
    /// ConfigurationChanges keeps the activity alive across rotation and screen-size changes
    /// instead of recreating it, and the screen is locked to portrait.
    /// </summary>
    [Activity(Label = "Magic Salon", Theme = "@style/AppTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        /// <summary>
        /// Assigned in OnCreate, so it refers to the most recently created activity and is null
        /// until then.
        /// </summary>
        internal static MainActivity Instance { get; private set; }
        public static readonly int PickImageId = 1000;
        /// <summary>
        /// Must be set by the code that starts the pick before the result arrives; OnActivityResult
        /// completes it from the returned result.
        /// </summary>
        public TaskCompletionSource<byte[]> PickImageTaskCompletionSource { set; get; }
        static App mainApp;
        protected override void OnCreate(Bundle bundle)
        {
            // Runs before Forms starts, so the forced density and font scale are in place when
            // pages are first measured.
            initMetrics();
            Instance = this;
            base.OnCreate(bundle);
            // Forms flags only take effect if they are set before Forms.Init.
            global::Xamarin.Forms.Forms.SetFlags("UseLegacyRenderers");
            global::Xamarin.Forms.Forms.Init(this, bundle);
            // Set before App is constructed, so App code can reach the application context.
            Core.MainContext = Application.ApplicationContext;
            mainApp = new App();
            InitThirdParty(bundle);
            LoadApplication(mainApp);
            // The handlers are attached after LoadApplication, so failures in the startup steps
            // above do not reach them.
            InitCrashHandler();

        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Results go to both the app's own handler and Xamarin.Essentials, which needs them to
            // complete its own permission requests.
            PermissionsHandler.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
        private void InitThirdParty(Bundle bundle)
        {
            new DatePickerCustomRenderer(ApplicationContext);

            // ZXING (QR Code)
            ZXing.Net.Mobile.Forms.Android.Platform.Init();

            // Rg popups
            Rg.Plugins.Popup.Popup.Init(this);

            new PopupPageRenderer(ApplicationContext);
            new Rg.Plugins.Popup.Pages.PopupPage();

            // Plugin media
            CrossMedia.Current.Initialize();

            // Essentials needs the current activity and saved state before any of its APIs are
            // used.
            Xamarin.Essentials.Platform.Init(this, bundle);


            var firebaseAnalyticsService = DependencyService.Get<IFirebaseAnalyticsService>();
            // The service may not be registered; the null-conditional call then does nothing.
            firebaseAnalyticsService?.AnalyticsEnable();
        }

        protected override void OnResume()
        {
            // Runs on every return to the foreground, before the base resume.
            ShortcutBadger.ApplyCount(this, -1);
            base.OnResume();
        }
        #region Init Crash Handling

        private void InitCrashHandler()
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
            System.Threading.Tasks.TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;
            Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironment_UnhandledExceptionRaiser;
        }
        /// <summary>
        /// Setting Handled tells the Android runtime the throwable was dealt with, so the process
        /// is not torn down for it.
        /// </summary>
        private void AndroidEnvironment_UnhandledExceptionRaiser(object sender, Android.Runtime.RaiseThrowableEventArgs e)
        {
            LogUnhandledException(new Exception(nameof(AndroidEnvironment_UnhandledExceptionRaiser), e.Exception));
            e.Handled = true;
        }

        /// <summary>
        /// After logging, SetObserved stops the task scheduler from escalating the unobserved
        /// exception.
        /// </summary>
        static void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs unobservedTaskExceptionEventArgs)
        {
            LogUnhandledException(new Exception(nameof(TaskSchedulerOnUnobservedTaskException), unobservedTaskExceptionEventArgs.Exception));
            unobservedTaskExceptionEventArgs.SetObserved();
        }

        /// <summary>
        /// This event cannot cancel termination; the handler only logs. ExceptionObject may not be
        /// an Exception, and the wrapper then has a null inner exception.
        /// </summary>
        static void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            LogUnhandledException(new Exception(nameof(CurrentDomainOnUnhandledException), unhandledExceptionEventArgs.ExceptionObject as Exception));
        }

        /// <summary>
        /// Every handler funnels here; the empty catch keeps a failing crash reporter from throwing
        /// inside an exception handler.
        /// </summary>
        internal static void LogUnhandledException(Exception exception)
        {
            try
            {
                Crashes.TrackError(exception);
            }
            catch
            {
            }
        }


        /// <summary>
        /// Exists only in DEBUG builds: calls to it are dropped when DEBUG is not defined.
        /// </summary>
        [Conditional("DEBUG")]
        void DisplayCrashReport()
        {
            // The log is looked for in the app's personal files folder. If there is no file
            // nothing is shown, and Clear deletes the file so the report is not shown again.
            const string errorFileName = "Fatal.log";
            var libraryPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal); // Documents folder
            Console.WriteLine("personal={0}", libraryPath); // /data/data/myapp.droid/files

            var errorFilePath = System.IO.Path.Combine(libraryPath, errorFileName);
            if (!File.Exists(errorFilePath))
            {
                return;
            }

            var errorText = File.ReadAllText(errorFilePath);
            try
            {
                // Show the alert
                new AlertDialog.Builder(this)
                               .SetPositiveButton("Clear", (sender, args) => { File.Delete(errorFilePath); })
                               .SetNegativeButton("Close", (sender, args) => { })
                               .SetMessage("1" + errorText)
                               .SetTitle("Crash Report")
                               .Show();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
            }
        }
        #endregion
        #region PickImg
        /// <summary>
        /// Only results for PickImageId are handled; all others just pass to the base class.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent intent)
        {
            base.OnActivityResult(requestCode, resultCode, intent);
            try
            {

                if (requestCode == PickImageId)
                {
                    // A cancelled pick or a result with no intent completes the task with null, so
                    // awaiting callers get null rather than waiting forever.
                    if ((resultCode == Result.Ok) && (intent != null))
                    {
                        byte[] byteArray = new byte[0];
                        // The content URI is read through the ContentResolver, and the whole
                        // stream is copied into memory before the task completes.
                        Android.Net.Uri uri = intent.Data;

                        using Stream stream = ContentResolver.OpenInputStream(uri);
                        using (var dataStream = new MemoryStream())
                        {

                            stream.CopyTo(dataStream);
                            byteArray = dataStream.ToArray();
                        }

                        // returned result
                        PickImageTaskCompletionSource.SetResult(byteArray);
                    }
                    else
                    {
                        PickImageTaskCompletionSource.SetResult(null);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                // A picture that can't be read ends the pick with no picture.
                PickImageTaskCompletionSource?.TrySetResult(null);
            }
        }

        /// <summary>
        /// Reads the photo stream three times: once for EXIF, once for bounds only and once for the
        /// real decode. The stream must therefore be seekable. Returns null if decoding yields no
        /// bitmap.
        /// </summary>
        public static Stream LoadAndResizeBitmap(Stream streamPhoto)
        {
            Bitmap BitmapOriginal = null;
            MemoryStream stream = null;

            try
            {
                ExifInterface exif = new ExifInterface(streamPhoto);

                // Missing tags give 0, which turns off downsampling below.
                int imageWidth = exif.GetAttributeInt(ExifInterface.TagImageWidth, 0);
                int imageHeight = exif.GetAttributeInt(ExifInterface.TagImageLength, 0);

                BitmapFactory.Options options = new BitmapFactory.Options();
                // Bounds-only mode reads the picture's size without decoding it, from the stream's
                // start.
                options.InJustDecodeBounds = true;
                streamPhoto.Position = 0;
                BitmapFactory.DecodeStream(streamPhoto, null, options);
                int outHeight = options.OutHeight;
                int outWidth = options.OutWidth;
                int inSampleSize = 1;
                // Example: decoded bounds are 4000x3000 and the EXIF size is 2000x1500. Width is
                // the larger side, so the sample size is 3000/1500 = 2 and the bitmap decodes at
                // 2000x1500.
                if (imageWidth > 0 && imageHeight > 0 && (outHeight > imageHeight || outWidth > imageWidth))
                {
                    inSampleSize = outWidth > outHeight
                        ? outHeight / imageHeight
                        : outWidth / imageWidth;
                }
                options.InSampleSize = inSampleSize;
                options.InJustDecodeBounds = false;

                // The decode reads the stream from its start again.
                streamPhoto.Position = 0;
                BitmapOriginal = BitmapFactory.DecodeStream(streamPhoto, null, options);

                Matrix matrix = new Matrix();
                int orientation = exif.GetAttributeInt(ExifInterface.TagOrientation, 0);
                // Orientation values other than the three rotations leave the bitmap untouched.
                if (orientation != (int)Android.Media.Orientation.Normal)
                {
                    if (orientation == (int)Android.Media.Orientation.Rotate90)
                    {
                        matrix.PreRotate(90);
                        // CreateBitmap with the matrix returns a new rotated bitmap, which
                        // replaces the reference.
                        BitmapOriginal = Bitmap.CreateBitmap(BitmapOriginal, 0, 0, BitmapOriginal.Width, BitmapOriginal.Height, matrix, false);
                        matrix.Dispose();
                        matrix = null;
                    }
                    else if (orientation == (int)Android.Media.Orientation.Rotate180 || orientation == (int)Android.Media.Orientation.Rotate270)
                    {
                        // A missing tag or a mirrored photo is left as it is.
                        matrix.PreRotate(orientation == (int)Android.Media.Orientation.Rotate180 ? 180 : 270);
                        BitmapOriginal = Bitmap.CreateBitmap(BitmapOriginal, 0, 0, BitmapOriginal.Width, BitmapOriginal.Height, matrix, false);
                        matrix.Dispose();
                        matrix = null;
                    }
                }

            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, and whatever bitmap was decoded before it
                // is still written out.
                System.Console.WriteLine(ex.ToString());
            }

            if (BitmapOriginal != null)
            {
                stream = new MemoryStream();
                // PNG is lossless, so the quality argument of 0 is ignored. The stream is left
                // positioned at its end after writing.
                BitmapOriginal.Compress(Bitmap.CompressFormat.Png, 0, stream);
            }


            return stream;
        }

        /// <summary>
        /// Skipped below Android N and on screens forced wider than 1080. Otherwise it pins the
        /// font scale to 1 and the density to the device's stable value, so the user's display-size
        /// and font-size settings don't change the layout. Any failure leaves the metrics as they
        /// were.
        /// </summary>
        private void initMetrics()
        {
            try
            {
                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.N)
                {
                    var forced = Android.Provider.Settings.Secure.GetString(BaseContext.ApplicationContext.ContentResolver, "display_size_forced");

                    // Example: a forced value beginning "1440" parses to 1440 and returns early,
                    // while one beginning "1080" continues.
                    if (forced != null && forced.Length >= 4 && int.TryParse(forced.Substring(0, 4), out int x) && x > 1080)//FHD
                        return;

                    Android.Content.Res.Configuration configuration = Resources.Configuration;
                    configuration.FontScale = 1;
                    DisplayMetrics displayMetrics = ApplicationContext.Resources.DisplayMetrics;
                    if ((int)displayMetrics.DensityDpi != DisplayMetrics.DensityDeviceStable)
                    {
                        displayMetrics.DensityDpi = (DisplayMetricsDensity)DisplayMetrics.DensityDeviceStable;
                        // Density is dpi over the 160 baseline, so 480 dpi gives 3.0.
                        // ScaledDensity is set to match, so text ignores the font-size setting.
                        displayMetrics.Density = (int)displayMetrics.DensityDpi / 160f;
                        displayMetrics.ScaledDensity = displayMetrics.Density;
                    }
                    BaseContext.ApplicationContext.CreateConfigurationContext(configuration);
                    // Copies the adjusted metrics into the base context's resources.
                    BaseContext.Resources.DisplayMetrics.SetTo(displayMetrics);
                }
            }
            catch { }
        }

        /// <summary>
        /// Ascending density buckets for each API level; the newer tables add in-between values.
        /// </summary>
        private static int[] ORDERED_DENSITY_DP_N = { 120, 160, 213, 240, 280, 320, 360, 400, 420, 480, 560, 640 };
        private static int[] ORDERED_DENSITY_DP_N_MR1 = { 120, 160, 213, 240, 260, 280, 320, 340, 360, 400, 420, 480, 560, 640 };
        private static int[] ORDERED_DENSITY_DP_P = { 120, 160, 213, 240, 260, 280, 320, 340, 360, 400, 420, 440, 480, 560, 640 };
        /// <summary>
        /// Returns the smallest bucket strictly greater than densityDp, taken from the table for
        /// the running API level. For example, on Android P an input of 400 gives 420, and 420
        /// gives 440.
        /// </summary>
        private static DisplayMetricsDensity FindDensityDpCanFitScreen(int densityDp)
        {
            int index = 0;

            int[] ORDERED_DENSITY_DP = ORDERED_DENSITY_DP_P;
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.P)
                ORDERED_DENSITY_DP = ORDERED_DENSITY_DP_P;
            else if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.NMr1)
                ORDERED_DENSITY_DP = ORDERED_DENSITY_DP_N_MR1;
            else
                ORDERED_DENSITY_DP = ORDERED_DENSITY_DP_N;

            while (densityDp >= ORDERED_DENSITY_DP[index])
            {
                index++;
            }

            return (DisplayMetricsDensity)ORDERED_DENSITY_DP[index];
        }
        #endregion
        #region Google play service check

        /// <summary>
        /// Any status other than Success, such as missing, outdated or disabled services, counts as
        /// not installed.
        /// </summary>
        public bool GooglePlayServicesIsInstalled()
        {
            var queryResult = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(Application.ApplicationContext);

            if (queryResult == ConnectionResult.Success)
            {
                return true;
            }

            return false;
        }
		#endregion
		/// <summary>
		/// A null message is shown as the text "null"; the dialog has only a Close button.
		/// </summary>
		void DisplayMessage(string title, string message)
		{
			// Show the alert
			new AlertDialog.Builder(this)
						   .SetNegativeButton("Close", (sender, args) => { })
						   .SetMessage(message ?? "null")
						   .SetTitle(title)
						   .Show();
		}
    }
}
