/*
 * Asynchronously retrieves phone contacts, with optional cancellation. It also exposes an access
 * check, an IsLoading flag and an event carrying ContactEventArgs.
 */
using Brimelio.MobileApp.Beauty.Models;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Brimelio.MobileApp.Beauty.Interfaces
{
    public interface IContactManager
    {
        event EventHandler<ContactEventArgs> OnContactLoaded;

        bool IsLoading { get; }

        Task<IList<PhoneContact>> RetrieveContactsAsync(CancellationToken? token = null);

        Task<bool> CheckAccess();
    }
}
