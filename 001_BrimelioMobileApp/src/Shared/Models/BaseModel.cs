/*
 * Base class for the models: NotifyPropertyChanged raises PropertyChanged for the given name. An
 * exception from any handler is caught and written to the console rather than reaching the setter
 * that called it.
 */
using System;
using System.ComponentModel;

namespace Brimelio.MobileApp.Shared.Models
{
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string propertyName)
        {
            try
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.ToString());
            }
        }
    }
}
