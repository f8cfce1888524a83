using System;
using System.IO;
using System.Linq;
using Phone;
using Xunit;

namespace Brimelio.Tests.Phone
{
    /// <summary>
    /// The account jobs, driven on the phone as a user would, with the web API stand-in.
    /// </summary>
    [Collection("phone")]
    public class AccountTests
    {
        /// <summary>
        /// This is the single timeout used by every WaitFor here.
        /// </summary>
        static readonly TimeSpan Wait = PhoneSession.Wait;

        /// <summary>
        /// Waits until an alert containing the message is on screen, then dismisses it with the
        /// given button. Confirmation dialogs pass their own button text instead of Accepta.
        /// </summary>
        static void Message(PhoneDriver phone, string message, string button = "Accepta")
        {
            Assert.Contains(message, phone.WaitFor(message, Wait));
            phone.Tap(button);
        }

        [Fact]
        public void Sign_up_checks_the_fields_posts_the_account_and_leads_to_the_code()
        {
            using var backend = new Backend();
            using var phone = PhoneSession.Start(backend);
            // "CADOU" on the home screen marks the app as ready for taps.
            phone.WaitFor("CADOU", Wait);
            phone.Tap("menu.png");
            phone.Tap("Vreau cont");
            phone.Tap("Creeaza cont");
            // Validation reports one field at a time, in this order: first name, e-mail, birth
            // date, sex. Each tap of "Creeaza cont" shows the first failing check.
            Message(phone, "Completeaza prenumele.");
            phone.Type("Nume", "ionescu");
            phone.Type("Prenume", "maria");
            // Names typed in lower case are shown capitalized.
            Assert.Contains("Entry: Ionescu\nLabel: Prenume\nEntry: Maria", phone.Screen());
            // Type finds a field by its current text or placeholder. That is why the e-mail is
            // later corrected through the field showing "maria@".
            phone.Type("Ex: 07xx xxx xxx", "0755000111");
            phone.Type("Ex: xyz@gmail.com", "maria@");
            phone.Tap("Creeaza cont");
            Message(phone, "E-mail invalid.");
            phone.Type("maria@", "maria.ionescu@example.com");
            phone.Tap("Creeaza cont");
            Message(phone, "Completeaza data nasterii.");
            phone.SetDate("Data nasterii", new DateTime(1995, 5, 12));
            phone.Tap("Creeaza cont");
            Message(phone, "Completeaza sexul.");
            // The sex choices are exclusive switches. After tapping Femeie and then Barbat, the
            // screen lists one switch off before one on.
            phone.Tap("Femeie");
            phone.Tap("Barbat");
            var screen = phone.Screen();
            Assert.True(screen.IndexOf("Switch off") < screen.IndexOf("Switch on"));
            phone.Tap("Creeaza cont");
            Message(phone, "Inregistrare efectuata! Codul de activare a fost trimis prin SMS.");
            Assert.Contains("Introdu codul primit prin SMS aici", phone.WaitFor("Codul din SMS", Wait));
            Assert.Contains("SMS to 0755000111", backend.Printed());
            // The activation code is the six characters after the SMS text in the backend log, as
            // in "0755000111: Codul tau de activare este " followed by the code. Looking the user
            // up by that code returns the new e-mail, so the account was stored under it.
            Assert.Contains("maria.ionescu@example.com", backend.Get("/api/applicationuser/GetApplicationUser?uniqueCode=" + backend.Printed().Split("0755000111: Codul tau de activare este ")[1].Substring(0, 6)));
        }

        [Fact]
        public void Sign_in_sends_the_code_loads_the_account_and_keeps_it_across_restarts()
        {
            using var backend = new Backend(PhoneSession.Quiet);
            // The same storage is given to both sessions, so the second one acts as a restart of
            // the app with its saved data.
            var storage = PhoneSession.NewStorage();
            using (var phone = PhoneSession.Start(backend, storage))
            {
                phone.WaitFor("CADOU", Wait);
                phone.Tap("menu.png");
                phone.Tap("Info");
                Assert.Contains("Trebuie doar sa introduci numarul de telefon", phone.WaitFor("OK", Wait));
                phone.Tap("OK");
                phone.Tap("Am cont");
                phone.Type("Ex: 07xx xxx xxx", "0700000000");
                phone.Tap("Continua");
                // An unknown number gives an inline message, not an alert. The entry then shows
                // the typed number reformatted as "0700 000 000".
                Assert.Contains("Numarul de telefon nu are cont.", phone.Screen());
                phone.Type("0700 000 000", "0721234567");
                phone.Tap("Continua");
                phone.WaitFor("Codul din SMS", Wait);
                // Going back and asking again for the same number must not send a second SMS.
                // Splitting the log on "SMS to 0721234567" gives n+1 pieces for n messages, so
                // Skip(1) must leave exactly one.
                phone.Back();
                phone.Tap("menu.png");
                phone.Tap("Am cont");
                phone.Type("Ex: 07xx xxx xxx", "0721234567");
                phone.Tap("Continua");
                phone.WaitFor("Codul din SMS", Wait);
                Assert.Single(backend.Printed().Split("SMS to 0721234567").Skip(1));
                phone.Type("Codul din SMS", "GRESIT");
                Assert.Contains("Codul introdus nu este valid.", phone.WaitFor("nu este valid", Wait));
                // A wrong code shows an error. Replacing it with the code from the log signs in
                // without any button and returns to the home screen.
                var code = backend.Printed().Split("0721234567: Codul tau de activare este ")[1].Substring(0, 7);
                phone.Type("GRESIT", code);
                phone.WaitFor("CADOU", Wait);
                // After sign-in, the contact key is saved in the app's settings and given to the
                // push client as its external user id.
                Assert.Equal(PhoneSession.CustomerKey, Brimelio.MobileApp.Beauty.Models.LocalApplicationSettings.Instance.ContactKey);
                Assert.Equal(PhoneSession.CustomerKey, OneSignalSDK.Xamarin.OneSignal.Default.ExternalUserId);
            }
            using (var phone = PhoneSession.Start(backend, storage))
            {
                phone.WaitFor("CADOU", Wait);
                // In the restarted session the user is loaded from storage without signing in
                // again, and the first menu tap opens the legal page.
                Assert.Equal("Ana", Brimelio.MobileApp.Beauty.Static.CurrentUser.FirstName);
                phone.Tap("menu.png");
                Assert.Contains("Juridic", phone.WaitFor("Am citit", Wait));
            }
        }

        [Fact]
        public void Legal_page_comes_first_once_then_the_menu_opens_the_flyout()
        {
            using var backend = new Backend(PhoneSession.Quiet);
            // SignedIn with firstRun: true prepares storage for a signed-in user who has not yet
            // read the legal page. The first menu tap therefore shows that page, and the flyout
            // only opens after "Am citit".
            using var phone = PhoneSession.Start(backend, PhoneSession.SignedIn("CLIENT1", PhoneSession.CustomerKey, firstRun: true));
            phone.WaitFor("CADOU", Wait);
            phone.Tap("menu.png");
            Assert.Contains("Informatiile juridice ale aplicatiei.", phone.WaitFor("Am citit", Wait));
            phone.Tap("Am citit");
            phone.WaitFor("CADOU", Wait);
            phone.Tap("menu.png");
            Assert.Contains("Deconectare", phone.WaitFor("Franciza", Wait));
        }

        [Fact]
        public void Flyout_opens_its_pages_logs_out_and_asks_to_remove_the_account()
        {
            using var backend = new Backend(PhoneSession.Quiet);
            using var phone = PhoneSession.Start(backend, PhoneSession.SignedIn("CLIENT1", PhoneSession.CustomerKey));
            phone.WaitFor("CADOU", Wait);
            phone.Tap("menu.png");
            Assert.Contains("v 1.0.0", phone.WaitFor("Franciza", Wait));
            phone.Tap("Franciza");
            // Franciza opens a WebView on the franchise page.
            Assert.Contains("franciza-app", phone.WaitFor("WebView", Wait));
            phone.Back();
            phone.Tap("menu.png");
            phone.Tap("Sterge contul");
            // Removing the account takes two alerts: a confirmation, then a notice that support
            // was e-mailed. "emov" matches both "Remove" and "remove" in the backend log, and the
            // last such line carries the phone number.
            Message(phone, "Esti sigur(a) ca vrei sa-ti stergi contul?", "Sunt sigur(a)");
            Message(phone, "Un email a fost trimis catre echipa noastra de suport.");
            Assert.Contains("0721234567", backend.Printed().Split("\n").Last(x => x.Contains("emov")));
            phone.Tap("menu.png");
            // Logging out asks whether to remove the account from this phone. Answering Da clears
            // CurrentUser, and the menu offers the sign-up and sign-in entries again.
            phone.Tap("Deconectare");
            Message(phone, "Doresti sa-ti stergi contul de pe acest telefon?", "Da");
            phone.WaitFor("CADOU", Wait);
            Assert.Null(Brimelio.MobileApp.Beauty.Static.CurrentUser);
            phone.Tap("menu.png");
            Assert.Contains("Vreau cont", phone.WaitFor("Am cont", Wait));
        }
    

        [Fact]
        public void My_account_shows_the_profile_and_changes_birth_date_and_photo()
        {
            using var backend = new Backend(PhoneSession.Quiet);
            using var phone = PhoneSession.Start(backend, PhoneSession.SignedIn("CLIENT1", PhoneSession.CustomerKey));
            phone.WaitFor("CADOU", Wait);
            phone.Tap("Contul meu");
            var screen = phone.WaitFor("Garantie Servicii", Wait);
            // The level images differ by tier relative to the Gold customer: lower tiers show
            // "selected", Gold shows "active", and higher tiers show "inactive".
            foreach (var shown in new[] { "Ana Popescu", "Gold", "5", "Tratament keratina", "90", "butterfly_selected.png", "silver_selected.png", "gold_active.png", "diamond_inactive.png", "vip_inactive.png", "DatePicker: 07.03.1990" })
                Assert.Contains(shown, screen);

            // Picking a new birth date saves it at once, and the backend returns it in ISO form.
            phone.SetDate("07.03.1990", new DateTime(1990, 4, 8));
            Assert.Contains("1990-04-08", backend.Get("/api/applicationuser/GetApplicationUser?uniqueCode=CLIENT1"));

            var picture = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            // These are arbitrary bytes. The check is that the uploaded photo is exactly this
            // file.
            File.WriteAllBytes(picture, new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 });
            phone.Tap("(StreamImageSource)");
            phone.WaitFor("[gallery]", Wait);
            phone.PickPicture(picture);
            Assert.Contains("clipPath circle", phone.WaitFor("drawn", Wait));
            // The backend returns the photo as a JSON string holding the base64 of the exact file
            // bytes.
            Assert.Equal("\"" + Convert.ToBase64String(File.ReadAllBytes(picture)) + "\"", backend.Get("/api/applicationuser/GetApplicationUserPhoto?contactBaseKey=" + PhoneSession.CustomerKey));

            phone.Tap("info.png");
            Assert.Contains("Nivelul tau de client si bonusul lui.", phone.WaitFor("OK", Wait));
            phone.Tap("OK");
            phone.Tap("qrcode.png");
            var now = DateTime.Now;
            // The QR code is the MD5 of "keycode-dd-MM-yyyy" for today, with the day and month
            // padded to two digits. For example, day 5 of month 3 hashes "CLIENT1-05-03-" followed
            // by the year.
            Assert.Contains("Barcode: " + Brimelio.MobileApp.Shared.Helpers.Static.MD5Hash($"CLIENT1-{now.Day:d2}-{now.Month:d2}-{now.Year}"), phone.WaitFor("Barcode", Wait));
            phone.Back();
            phone.Tap("Cardurile mele");
            // Cardurile mele opens a web page whose address carries a token.
            Assert.Contains("&token=", phone.WaitFor("cards?", Wait));
        }

        [Theory]
        [InlineData("ANGAJAT1", "e1000000-0000-4000-8000-000000000001", "interactive.app-portal.example/angajat/")]
        [InlineData("ANGAJAT2", "e2000000-0000-4000-8000-000000000002", "CNP-ul nu este completat in sistem!")]
        public void My_account_of_an_employee_is_the_web_account_page(string keyCode, string contactKey, string shown)
        {
            using var backend = new Backend(PhoneSession.Quiet);
            using var phone = PhoneSession.Start(backend, PhoneSession.SignedIn(keyCode, contactKey));
            phone.WaitFor("CADOU", Wait);
            phone.Tap("Contul meu");
            // For an employee, My account is a web page. An employee without a stored CNP gets a
            // message instead of the page.
            Assert.Contains(shown, phone.WaitFor(shown, Wait));
        }
    }
}
