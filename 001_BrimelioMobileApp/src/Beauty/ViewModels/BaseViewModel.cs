using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Brimelio.MobileApp.Beauty.ViewModels
{
    /// <summary>
    /// Base of every view model: change notices, the busy flag, the page's loading hook and
    /// commands created once by the constructor.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged, IDisposable
    {
        private bool isBusy;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Set by BasePage.SetContent; until then it does nothing.
        /// </summary>
        public Action<bool> IsLoadingAction { get; set; } = (obj) => { };

        public bool IsBusy
        {
            get
            {
                return isBusy;
            }

            set
            {
                if (isBusy == value)
                {
                    return;
                }

                isBusy = value;

                NotifyPropertyChanged("IsBusy");
            }
        }

        public BaseViewModel()
        {
            InitializeCommands();
        }

        public virtual void InitializeCommands()
        {
        }

        public void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual void Dispose()
        {
        }
    }
}
