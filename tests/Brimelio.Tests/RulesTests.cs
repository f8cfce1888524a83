/*
 * Checks account rules that run without the phone or the backend. They cover email and mobile
 * validation, reading error bodies into ApiException, customer category tier states, the SMS
 * request interval, and the account address and body built from a contact.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Brimelio.MobileApp.Beauty;
using Brimelio.MobileApp.Beauty.Helpers;
using Brimelio.MobileApp.Beauty.Models;
using Brimelio.MobileApp.Beauty.Services;
using Brimelio.MobileApp.Shared.Models;
using Xunit;

namespace Brimelio.Tests
{
    /// <summary>
    /// The rules under the account jobs that need neither the phone nor the server.
    /// </summary>
    public class RulesTests
    {
        /// <summary>
        /// A domain with no dot is refused, and so is an empty email.
        /// </summary>
        [Theory]
        [InlineData("ana.pop@mail.ro", true)]
        [InlineData("ana@mail", false)]
        [InlineData("", false)]
        public void ContactDto_checks_the_email(string email, bool valid)
        {
            Assert.Equal(valid, new ContactDto { Email = email }.ValidateEmail());
        }

        /// <summary>
        /// Spaces are allowed, while a number starting with 08 is refused.
        /// </summary>
        [Theory]
        [InlineData("0721 234 567", true)]
        [InlineData("0821234567", false)]
        [InlineData("", false)]
        public void ContactDto_checks_the_mobile_phone(string phone, bool valid)
        {
            Assert.Equal(valid, new ContactDto { MobilePhone = phone }.ValidateMobilePhone());
        }

        [Fact]
        public void ApiException_reads_model_state_and_flat_error_bodies()
        {
            // A ModelState body gives one custom error, the key with its first message. It also
            // gives one error joining the key and messages, "3: " + "E-mail folosit." + ". " +
            // "Alt mesaj", hence the double period.
            var modelState = ApiException.CreateApiException(new HttpResponseMessage(HttpStatusCode.BadRequest)
            {
                Content = new StringContent("{\"Message\":\"x\",\"ModelState\":{\"3\":[\"E-mail folosit.\",\"Alt mesaj\"]}}")
            });
            Assert.Equal(Tuple.Create("3", "E-mail folosit."), modelState.CustomErrors.Single());
            Assert.Equal("3: E-mail folosit.. Alt mesaj", modelState.Errors.Single());

            // A flat error body gives that text alone, with no custom error.
            var flat = ApiException.CreateApiException(new HttpResponseMessage(HttpStatusCode.BadRequest)
            {
                Content = new StringContent("{\"error\":\"Numar necunoscut\"}")
            });
            Assert.Empty(flat.CustomErrors);
            Assert.Equal("Numar necunoscut", flat.Errors.Single());

            // Empty and non-JSON bodies yield no errors rather than throwing.
            foreach (var body in new[] { "", "<html>Bad Gateway</html>" })
                Assert.Empty(ApiException.CreateApiException(new HttpResponseMessage(HttpStatusCode.BadGateway) { Content = new StringContent(body) }).Errors);
        }

        [Fact]
        public void CustomerCategory_marks_lower_tiers_selected_and_its_own_active()
        {
            // Gold is third of five tiers: the two below are selected, Gold is active, the two
            // above are inactive, and its bonus is 5 percent.
            var manager = new CustomerCategoryBonusManager();
            manager.LoadData("Gold");
            Assert.Equal(new[] { CustomerCategoryBonusState.Selected, CustomerCategoryBonusState.Selected, CustomerCategoryBonusState.Active,
                CustomerCategoryBonusState.Inactive, CustomerCategoryBonusState.Inactive }, manager.List.Select(x => x.State));
            Assert.Equal(5m, manager.SelectedBonus.BonusPercent);

            // A name not among the tiers leaves every tier inactive and no bonus selected.
            var unknown = new CustomerCategoryBonusManager();
            unknown.LoadData("Platinum");
            Assert.All(unknown.List, x => Assert.Equal(CustomerCategoryBonusState.Inactive, x.State));
            Assert.Null(unknown.SelectedBonus);
        }

        [Fact]
        public void Sms_requests_are_held_back_for_ten_minutes()
        {
            // Eleven minutes after the last request, a check with true passes and one with false
            // does not. At nine minutes, even true is refused.
            Settings.LastSmsRequestDate = Static.DBDateTime(DateTime.Now.AddMinutes(-11));
            Assert.True(Static.AllowSmsRequest(true));
            Assert.False(Static.AllowSmsRequest(false));
            Settings.LastSmsRequestDate = Static.DBDateTime(DateTime.Now.AddMinutes(-9));
            Assert.False(Static.AllowSmsRequest(true));
        }

        [Fact]
        public void Account_url_hashes_the_employee_code_and_lists_a_client()
        {
            // Without a UserKey, the address lists the client's URL-encoded details, with the
            // Butterfly category when none is set.
            var client = new ContactDto { FirstName = "Ana", LastName = "Pop", Email = "ana@mail.ro", MobilePhone = "0721234567" };
            Assert.Equal("email=ana%40mail.ro&phone=0721234567&name=Ana%20Pop&ci=Butterfly", Static.GetAccountUrl(client));
            // With a UserKey, the address is the MD5 of the trimmed code joined by "+" to today's
            // year-month-day. Passing false gives the client form instead.
            var employee = new ContactDto { UserKey = Guid.NewGuid(), PersonalIdentificationCode = " 1900101123456 " };
            var now = DateTime.Now;
            Assert.Equal(Brimelio.MobileApp.Shared.Helpers.Static.MD5Hash($"1900101123456+{now.Year}-{now.Month:d2}-{now.Day:d2}"), Static.GetAccountUrl(employee));
            Assert.StartsWith("email=", Static.GetAccountUrl(employee, false));
            // The body orders the fields as name, phone, email and category, then appends key, the
            // MD5 of today's day-month-year.
            var key = Brimelio.MobileApp.Shared.Helpers.Static.MD5Hash($"{now.Day:d2}-{now.Month:d2}-{now.Year}");
            Assert.Equal($"name=Ana%20Pop&phone=0721234567&email=ana%40mail.ro&ci=Butterfly&key={key}", Static.GetAccountBody(client));
        }
    }
}
