/*
 * Calls the app's registration API directly on the phone's main thread, first with an email the
 * seed already holds, then after the backend process is killed. Each case must show its dialog,
 * which the test accepts, and return the matching result. xUnit builds a new instance per test, so
 * each test gets its own backend, which is disposed with it.
 */
using System;
using Brimelio.MobileApp.Beauty.Services;
using Brimelio.MobileApp.Shared.Models;
using Phone;
using Xunit;
using SharedStatic = Brimelio.MobileApp.Shared.Helpers.Static;

namespace Brimelio.Tests.Phone
{
    /// <summary>
    /// The app's data service against the web API stand-in, with the app running on the phone.
    /// </summary>
    [Collection("phone")]
    public class DataServiceTests : IDisposable
    {
        readonly Backend backend = new Backend();

        public void Dispose() => backend.Dispose();

        [Fact]
        public void Registration_with_a_taken_email_is_refused_with_the_servers_message()
        {
            using var phone = PhoneSession.Start(backend);
            var taken = new ContactDto { FirstName = "Ana", LastName = "Noua", Email = "ana.popescu@example.com", MobilePhone = "0799 888 777", BirthDate = new DateTime(1991, 1, 2), Gender = 1 };
            // Invoke runs the call on the main thread, and .Result blocks until the server's
            // answer is mapped to a result.
            var response = PhoneDevice.MainThread.Invoke(() => DataService.AccountRegistrationPost(taken)).Result;
            Assert.Contains("Adresa de e-mail este deja folosita.", phone.WaitFor("Adresa", PhoneSession.Wait));
            phone.Tap("Accepta");
            Assert.Equal(SharedStatic.AccountRegistrationResponse.DuplicateEmail, response.Result);
            // The refused registration never reaches the server's log with the number, checked in
            // its spaceless form.
            Assert.DoesNotContain("0799888777", backend.Printed());

            // Killing the backend leaves its address unanswered, so the second call ends in the
            // connection error.
            backend.Dispose();
            response = PhoneDevice.MainThread.Invoke(() => DataService.AccountRegistrationPost(taken)).Result;
            Assert.Contains("Conexiunea la internet nu este valida.", phone.WaitFor("Conexiunea", PhoneSession.Wait));
            phone.Tap("Accepta");
            Assert.Equal(SharedStatic.AccountRegistrationResponse.Error, response.Result);
        }
    }
}
