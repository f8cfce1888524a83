using System;
using Xunit;

namespace Brimelio.Tests.Phone
{
    [Collection("phone")]
    public class StartTests
    {
        [Fact]
        public void Start_shows_the_main_menu_and_back_asks_to_exit()
        {
            using var phone = PhoneSession.Start();
            var screen = phone.WaitFor("CADOU", PhoneSession.Wait);
            foreach (var item in new[] { "PROGRAMARI", "OFERTE", "LIFESTYLE", "MAGAZIN", "Contul meu", "Contact", "Chat" })
                Assert.Contains(item, screen);
            Assert.DoesNotContain("Conexiunea la internet nu este valida.", screen);

            phone.Tap("menu.png");
            screen = phone.WaitFor("Vreau cont", PhoneSession.Wait);
            Assert.Contains("Am cont", screen);
            Assert.Contains("Info", screen);

            phone.Back();
            phone.WaitFor("PROGRAMARI", PhoneSession.Wait);
            phone.Back();
            phone.WaitFor("Doriti sa iesiti din aplicatie?", PhoneSession.Wait);
            phone.Tap("Da");
            Assert.True(phone.Closed);
        }
    

        [Fact]
        public void Start_without_the_web_api_says_the_connection_is_not_valid()
        {
            var serviceUri = Environment.GetEnvironmentVariable("BRIMELIO_SERVICE_URI");
            Environment.SetEnvironmentVariable("BRIMELIO_SERVICE_URI", "http://127.0.0.1:9/Brimelio.MobileApp.DataService");
            try
            {
                using var phone = PhoneSession.Start();
                Assert.Contains("Conexiunea la internet nu este valida.", phone.WaitFor("Conexiune", PhoneSession.Wait));
                phone.Tap("Accepta");
                Assert.Contains("PROGRAMARI", phone.Screen());
            }
            finally
            {
                Environment.SetEnvironmentVariable("BRIMELIO_SERVICE_URI", serviceUri);
            }
        }
    }
}
