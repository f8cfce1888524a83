// Stand-in for Xamarin.Forms.Platform.Android (headless, no Android here): FormsAppCompatActivity, the activity that
// hosts the Forms application: its main page and modal pages, its start/sleep/resume and the back button.
using System;
using System.ComponentModel;
using Android.OS;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        /// <summary>Return true when the back press was handled (e.g. a popup closed).</summary>
        public delegate bool BackButtonPressedEventHandler(object sender, EventArgs e);

        /// <summary>Asked first when the back button is pressed (Rg.Plugins.Popup hooks its popups here).</summary>
        public static event BackButtonPressedEventHandler BackPressed;

        Application _application;
        PagePresenter _presenter;
        bool _activityCreated, _started, _paused;

        protected FormsAppCompatActivity()
        {
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            _activityCreated = true;
            base.OnCreate(savedInstanceState);
            Xamarin.Forms.Application.ClearCurrent();
        }

        protected void LoadApplication(Application application)
        {
            if (!_activityCreated)
                throw new InvalidOperationException("Activity OnCreate was not called prior to loading the application. Did you forget a base.OnCreate call?");
            if (application == null)
                throw new ArgumentNullException(nameof(application));
            if (!Forms.IsInitialized)
                throw new InvalidOperationException("Call Forms.Init (Activity, Bundle) before this");

            if (_application != null)
                _application.PropertyChanged -= AppOnPropertyChanged;
            _application = application;
            Xamarin.Forms.Application.SetCurrentApplication(application);
            application.PropertyChanged += AppOnPropertyChanged;

            _presenter = new PagePresenter(application);
            _presenter.SetPage(application.MainPage);
            if (_started && !_paused)
                _presenter.Attach();
        }

        /// <summary>The first resume starts the app (OnStart) and puts its pages on screen; a resume after a pause
        /// resumes it (OnResume). The stand-in activity has no OnStart/OnStop, so resume and pause stand for them.</summary>
        protected override void OnResume()
        {
            base.OnResume();

            bool firstStart = !_started;
            bool wasPaused = _paused;
            _started = true;
            _paused = false;

            if (_application != null)
            {
                if (firstStart)
                    _application.SendStart();
                else if (wasPaused)
                    _application.SendResume();
                // The main page may have changed while paused.
                if (wasPaused && _presenter?.RootPage != _application.MainPage)
                    _presenter?.SetPage(_application.MainPage);
            }
            _presenter?.Attach();
        }

        protected override void OnPause()
        {
            base.OnPause();

            _paused = true;
            _application?.SendSleep();
        }

        /// <summary>As Forms' activity: the BackPressed handlers first (popups), then the open flyout or the top page
        /// (the newest modal page, else the main page, which pops its navigation stack); if nothing handled it,
        /// the activity finishes and the app closes.</summary>
        public override void OnBackPressed()
        {
            var handlers = BackPressed?.GetInvocationList();
            if (handlers != null)
            {
                foreach (BackButtonPressedEventHandler handler in handlers)
                {
                    if (handler(this, EventArgs.Empty))
                        return;
                }
            }

            if (_presenter != null && _presenter.SendBackButtonPressed())
                return;

            base.OnBackPressed();
        }

        void AppOnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // An activity in pause does not react to application changes.
            if (_paused)
                return;
            if (args.PropertyName == "MainPage")
                _presenter?.SetPage(_application.MainPage);
        }
    }
}
