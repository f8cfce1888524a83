/*
 * Checks the app's start on a fresh phone: the main menu with all its items and no connection
 * error, the side menu with its account choices, and back from the menu asking before the app
 * closes. A second test starts after its backend was disposed, which must show the connection
 * error and still reach the menu.
 */
using Xunit;

namespace Brimelio.Tests.Phone
{
    [Collection("phone")]
    public class StartTests
    {
        [Fact]
        public void Start_shows_the_main_menu_and_back_asks_to_exit()
        {
            using var backend = new Backend();
            using var phone = PhoneSession.Start(backend);
            var screen = phone.WaitFor("CADOU", PhoneSession.Wait);
            foreach (var item in new[] { "PROGRAMARI", "OFERTE", "LIFESTYLE", "MAGAZIN", "Contul meu", "Contact", "Chat" })
                Assert.Contains(item, screen);
            Assert.DoesNotContain("Conexiunea la internet nu este valida.", screen);

            phone.Tap("menu.png");
            screen = phone.WaitFor("Vreau cont", PhoneSession.Wait);
            Assert.Contains("Am cont", screen);
            Assert.Contains("Info", screen);

            // The first back closes the side menu and the second asks to exit; confirming closes
            // the app.
            phone.Back();
            phone.WaitFor("PROGRAMARI", PhoneSession.Wait);
            phone.Back();
            phone.WaitFor("Doriti sa iesiti din aplicatie?", PhoneSession.Wait);
            phone.Tap("Da");
            phone.WaitFor("[app] closed", PhoneSession.Wait);
            Assert.True(phone.Closed);
        }
    

        [Fact]
        public void Start_without_the_web_api_says_the_connection_is_not_valid()
        {
            // The backend is disposed before the start, so nothing answers at its address.
            var backend = new Backend();
            backend.Dispose();
            using var phone = PhoneSession.Start(backend);
            Assert.Contains("Conexiunea la internet nu este valida.", phone.WaitFor("Conexiune", PhoneSession.Wait));
            phone.Tap("Accepta");
            Assert.Contains("PROGRAMARI", phone.Screen());
        }
    }
}
