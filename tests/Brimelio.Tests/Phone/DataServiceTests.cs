using System;
using System.Linq;
using System.Threading.Tasks;
using Brimelio.MobileApp.Beauty.Models;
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

        static T OnMain<T>(Func<Task<T>> call) => PhoneDevice.MainThread.Invoke(call).Result.Result;

        [Fact]
        public void Registration_with_a_taken_email_is_refused_with_the_servers_message()
        {
            using var phone = PhoneSession.Start(backend);
            var taken = new ContactDto { FirstName = "Ana", LastName = "Noua", Email = "ana.popescu@example.com", MobilePhone = "0799 888 777", BirthDate = new DateTime(1991, 1, 2), Gender = 1 };
            var response = PhoneDevice.MainThread.Invoke(() => DataService.AccountRegistrationPost(taken)).Result;
            Assert.Contains("Adresa de e-mail este deja folosita.", phone.WaitFor("Adresa", PhoneSession.Wait));
            phone.Tap("Accepta");
            Assert.Equal(SharedStatic.AccountRegistrationResponse.DuplicateEmail, response.Result);
            Assert.DoesNotContain("0799888777", backend.Printed());
        }

        [Fact]
        public void Message_history_is_paged()
        {
            using var phone = PhoneSession.Start(backend);
            LocalApplicationSettings.Instance.ContactKey = PhoneSession.CustomerKey;
            var first = OnMain(() => DataService.GetMessageHistory(0, 10));
            var rest = OnMain(() => DataService.GetMessageHistory(10, 10));
            Assert.Equal(10, first.Length);
            Assert.Equal(3, rest.Length);
            Assert.Empty(first.Select(x => x.Id).Intersect(rest.Select(x => x.Id)));
            Assert.True(first.Last().CreatedOn >= rest.First().CreatedOn);
        }

        [Fact]
        public void Sms_code_is_sent_only_to_a_known_number()
        {
            using var phone = PhoneSession.Start(backend);
            Assert.Equal((short)SharedStatic.SendCodeSMSResponse.SmsSended, OnMain(() => DataService.SendCodeSMS("0721234567")));
            Assert.Equal((short)SharedStatic.SendCodeSMSResponse.NumberNotExist, OnMain(() => DataService.SendCodeSMS("0700000000")));
            Assert.Contains("SMS to 0721234567: Codul tau de activare este CLIENT1", backend.Printed());
        }
    }
}
