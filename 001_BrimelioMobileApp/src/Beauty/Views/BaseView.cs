/*
 * Base for content views that create their own view model of type T with its parameterless
 * constructor, bind it as BindingContext, and dispose it with the view.
 */
using Brimelio.MobileApp.Beauty.ViewModels;
using System;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Views
{
    public class BaseView<T> : ContentView, IDisposable where T : BaseViewModel, new()
    {
        private T viewModel;

        public BasePage ParentUI { get; set; }

        public T ViewModel
        {
            get { return viewModel; }
        }

        public BaseView() : base()
        {
            viewModel = new T();
            this.BindingContext = viewModel;
        }

        /// <summary>
        /// Virtual so derived views can add cleanup; nulling the field makes repeat calls do
        /// nothing.
        /// </summary>
        public virtual void Dispose()
        {
            if (viewModel != null)
            {
                viewModel.Dispose();
                viewModel = null;
            }
        }
    }
}
