/*
 * Drives the app's content features through the phone driver, each test against its own local
 * backend process whose seed it may edit first. A test starts a session, often with storage
 * already signed in as CLIENT1, then taps labels, waits for screen text and asserts on the screen,
 * on the backend's API answers or on what the backend printed. The label "CADOU" marks the main
 * menu, so tests wait for it before tapping and after going back. Each start resets shared static
 * device and app state, which is why these tests sit in the "phone" collection and run one at a
 * time.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Brimelio.MobileApp.Beauty;
using Brimelio.MobileApp.Beauty.Models;
using Phone;
using Xunit;

namespace Brimelio.Tests.Phone
{
    /// <summary>
    /// The content jobs, driven on the phone as a user would, with the web API stand-in.
    /// </summary>
    [Collection("phone")]
    public class ContentTests
    {
        /// <summary>
        /// Shared fifteen-second limit for every WaitFor in this class.
        /// </summary>
        static readonly TimeSpan Wait = PhoneSession.Wait;

        /// <summary>
        /// Starts with storage written as if CLIENT1 had signed in before, and returns only once
        /// the main menu shows. The device callback runs after the session's defaults, so it can
        /// override a permission or add contacts.
        /// </summary>
        static PhoneDriver SignedIn(Backend backend, Action device = null)
        {
            var phone = PhoneSession.Start(backend, PhoneSession.SignedIn("CLIENT1", PhoneSession.CustomerKey), device: device);
            phone.WaitFor("CADOU", Wait);
            return phone;
        }

        /// <summary>The customer's seed, quiet but for the part the test names.</summary>
        static Action<JsonObject> QuietBut(Action<JsonObject> keep) => seed =>
        {
            PhoneSession.Quiet(seed);
            keep(seed);
        };

        [Fact]
        public void A_newer_store_version_asks_to_update_and_opens_the_store()
        {
            // The backend is not quieted, and the update prompt is expected before anything else.
            using var backend = new Backend();
            // The device reports store version 2.0.0, which raises the update prompt. Accepting
            // opens the store on the app's package, logged as a "[store]" line.
            using var phone = PhoneSession.Start(backend, device: () => PhoneDevice.StoreVersion = "2.0.0");
            phone.WaitFor("Este disponibila o noua versiune", Wait);
            phone.Tap("Da");
            Assert.Contains("[store] com.brimelio.beauty", phone.WaitFor("[store]", Wait));
        }

        [Fact]
        public void Menu_pages_open_their_addresses_and_links_go_to_the_phones_apps()
        {
            using var backend = new Backend(PhoneSession.Quiet);
            using var phone = SignedIn(backend);
            // Each pair is a menu item and a fragment of the address its web page must load. The
            // seeded customer's details are URL-encoded in the query, and the coordinates equal
            // the fixed location PhoneSession.Start gives the device. LIFESTYLE's entry checks
            // only the appended location.
            var pages = new[]
            {
                ("PROGRAMARI", "programari-app?email=ana.popescu%40example.com&phone=0721234567&name=Ana%20Popescu&ci=Gold"),
                ("OFERTE", "calendar-app?email=ana.popescu%40example.com"),
                ("LIFESTYLE", "&latitude=44.4268&longitude=26.1025"),
                ("MAGAZIN", "shop-portal.example/app?name=Ana%20Popescu&phone=0721234567"),
                ("Contact", "contact-app?latitude=44.4268&longitude=26.1025")
            };
            foreach (var (item, address) in pages)
            {
                phone.Tap(item);
                Assert.Contains(address, phone.WaitFor("WebView: http", Wait));
                // Going back and waiting for the menu makes every item start from the same screen.
                phone.Back();
                phone.WaitFor("CADOU", Wait);
            }
            // Analytics events are written to the screen log; four of the five items are checked
            // here, and Contact has no event.
            var events = phone.Screen();
            foreach (var name in new[] { "programari_click", "oferte_click", "ponturi_click", "magazin_click" })
                Assert.Contains("[analytics] event " + name, events);

            phone.Tap("Contact");
            phone.WaitFor("WebView: http", Wait);
            // Follow makes the web page navigate to a link. A maps link goes to the maps app with
            // its destination decoded, a tel link goes to the phone's app, and the contact page
            // stays open.
            phone.Follow("https://maps.google.com/maps?saddr=here&daddr=Calea%20Victoriei%2010");
            phone.Follow("tel:0212223344");
            var screen = phone.Screen();
            Assert.Contains("[maps] Calea Victoriei 10", screen);
            Assert.Contains("[app] tel:0212223344", screen);
            Assert.Contains("contact-app", screen);
        }

        [Fact]
        public void Menu_pages_need_the_account_and_open_without_location_when_it_is_refused()
        {
            using var backend = new Backend(PhoneSession.Quiet);
            // The first session uses fresh storage, so nobody is signed in and the shop item
            // offers the account choice instead of a page.
            using (var phone = PhoneSession.Start(backend))
            {
                phone.WaitFor("CADOU", Wait);
                phone.Tap("MAGAZIN");
                Assert.Contains("Vreau cont", phone.WaitFor("Am cont", Wait));
            }
            // The second session is signed in but has location refused. The hint appears, and
            // cancelling it still opens the page, only without coordinates.
            using (var phone = SignedIn(backend, () => PhoneDevice.Permissions["android.permission.ACCESS_FINE_LOCATION"] = false))
            {
                phone.Tap("LIFESTYLE");
                phone.WaitFor("Te rog sa modifici permisiunea pentru locatie", Wait);
                phone.Tap("Renunta");
                var screen = phone.WaitFor("WebView: http", Wait);
                Assert.Contains("ponturi?", screen);
                Assert.DoesNotContain("latitude", screen);
            }
        }

        [Fact]
        public void Chat_opens_WhatsApp_by_its_package_or_says_it_is_missing()
        {
            using var backend = new Backend(PhoneSession.Quiet);
            // Without the chat package among the installed packages, the app reports it missing.
            // Once the package is added, the app opens it with a wa.me link.
            using (var phone = PhoneSession.Start(backend))
            {
                phone.WaitFor("CADOU", Wait);
                phone.Tap("Chat");
                Assert.Contains("WhatsApp nu este instalat", phone.WaitFor("WhatsApp", Wait));
            }
            using (var phone = PhoneSession.Start(backend, device: () => PhoneDevice.InstalledPackages.Add("com.whatsapp")))
            {
                phone.WaitFor("CADOU", Wait);
                phone.Tap("Chat");
                Assert.Contains("[app] com.whatsapp https://wa.me/", phone.WaitFor("com.whatsapp", Wait));
            }
        }

        [Fact]
        public void Notifications_page_the_history_mark_it_read_and_open_a_message()
        {
            // After Quiet, messages with Id 10 or more are unread again, so the customer starts
            // with unread messages.
            using var backend = new Backend(QuietBut(seed => { foreach (var message in seed["Messages"].AsArray().Where(m => (int)m["Id"] >= 10)) message["IsRead"] = false; }));
            using var phone = PhoneSession.Start(backend, PhoneSession.SignedIn("CLIENT1", PhoneSession.CustomerKey));
            // An unread message pops up first; closing it leaves the new-message icon on the menu.
            var screen = phone.WaitFor("[Vezi]", Wait);
            phone.Tap("Inchide");
            Assert.Contains("Image: new_message.png", phone.Screen());
            phone.Tap("notificari.png");
            // History rows are lines starting "- " with the title and date joined by " | ", as the
            // date pattern checks. The first page holds ten rows, and scrolling loads the rest,
            // thirteen in all.
            screen = phone.WaitFor(" | ", Wait);
            Assert.Equal(10, screen.Split('\n').Count(line => line.StartsWith("- ")));
            Assert.Matches(@"Oferte \| \d\d\.\d\d\.\d{4}", screen);
            phone.Scroll();
            Assert.Equal(13, phone.WaitFor(" | ", Wait).Split('\n').Count(line => line.StartsWith("- ")));
            // Opening the history marks the messages read on the server, whose unread count is now
            // zero.
            Assert.Equal("0", backend.Get("/api/applicationuser/GetUnreadMessageHistoryCount?contactBaseKey=" + PhoneSession.CustomerKey));
            // A message with a link opens it in the browser, while an offer message opens the
            // offers page in the web view.
            phone.Tap("Articol nou pe blog");
            Assert.Contains("[browser] https://www.sample-salons.example/blog/par-vopsit-iarna", phone.WaitFor("[browser]", Wait));
            phone.Tap("Reducere 20% la vopsit");
            Assert.Contains("calendar-app?", phone.WaitFor("WebView: http", Wait));
            // Two backs leave the web view and then the history; with every message read, the icon
            // is gone from the menu.
            phone.Back();
            phone.Back();
            phone.WaitFor("CADOU", Wait);
            Assert.DoesNotContain("new_message.png", phone.Screen());
        }

        [Fact]
        public void Gift_picks_a_phone_contact_and_opens_the_gift_page()
        {
            using var backend = new Backend(PhoneSession.Quiet);
            // The second contact's name has an ampersand and spaces, and its number a plus sign.
            // The expected gift address shows them as %26, %20 and %2B.
            using var phone = SignedIn(backend, () =>
            {
                PhoneDevice.AddressBook.Add(new PhoneBookEntry { Name = "Elena Dumitru", Number = "0723 000 003" });
                PhoneDevice.AddressBook.Add(new PhoneBookEntry { Name = "Mihai & Co", Number = "+40722000002" });
            });
            phone.Tap("CADOU");
            // The info button opens an embedded video page before the contact flow starts.
            phone.Tap("info_button.png");
            Assert.Contains("youtube.com/embed", phone.WaitFor("WebView: http", Wait));
            phone.Back();
            phone.Tap("Sa incepem!");
            phone.WaitFor("Alege un contact", Wait);
            // Typing lower-case text filters the list by name regardless of case, hiding the other
            // contact.
            phone.Type("Alege un contact", "mihai");
            var screen = phone.Screen();
            Assert.DoesNotContain("Elena", screen);
            phone.Tap("Mihai & Co");
            phone.Tap("OK");
            Assert.Contains("cadou-app?email=ana.popescu%40example.com&phone=0721234567&name=Ana%20Popescu&contact-name=Mihai%20%26%20Co&contact-phone=%2B40722000002",
                phone.WaitFor("WebView: http", Wait));
        }

        [Fact]
        public void Gift_without_the_contacts_permission_shows_the_settings_hint()
        {
            using var backend = new Backend(PhoneSession.Quiet);
            // With the contacts permission refused, starting the gift shows the settings hint, and
            // accepting it opens the app's settings.
            using var phone = SignedIn(backend, () => PhoneDevice.Permissions["android.permission.READ_CONTACTS"] = false);
            phone.Tap("CADOU");
            phone.Tap("Sa incepem!");
            Assert.Contains("Te rog sa modifici permisiunea pentru contacte din setarile aplicatiei.", phone.WaitFor("Permisiune", Wait));
            phone.Tap("Accepta");
            Assert.Contains("[settings] app settings", phone.WaitFor("[settings]", Wait));
        }

        [Fact]
        public void Survey_opens_once_is_marked_read_and_the_next_start_screen_waits_for_the_main_page()
        {
            // After Quiet, the second survey is unread and the first visit is unrated, so the
            // start shows the survey prompt ahead of the evaluation.
            using var backend = new Backend(QuietBut(seed => { seed["Surveys"][1]["IsRead"] = false; seed["Visits"][0]["IsEvaluated"] = false; }));
            using var phone = PhoneSession.Start(backend, PhoneSession.SignedIn("CLIENT1", PhoneSession.CustomerKey));
            phone.WaitFor("Completeaza sondaj", Wait);
            phone.Tap("Completeaza sondaj");
            phone.WaitFor("WebView: http", Wait);
            // Settle lets pending work finish before the address and the server's survey list are
            // read.
            phone.Settle();
            Assert.Contains("https://interactive.salons.example/sondaj/client?email=ana.popescu%40example.com&phone=0721234567&name=Ana%20Popescu", phone.Screen());
            // An empty list means opening the survey marked it read on the server.
            Assert.Equal("[]", backend.Get("/api/applicationuser/GetSurveyList?contactBaseKey=" + PhoneSession.CustomerKey));
            phone.Back();
            // Back from the survey leads to the evaluation screen, and the prompt is not shown
            // again.
            Assert.DoesNotContain("sondaj", phone.WaitFor("Ajuta-ne sa fim mai buni!", Wait));
        }

        [Fact]
        public void Operator_evaluation_rates_each_card_and_posts_the_ratings()
        {
            // The first two seeded visits are left unrated; the rest stay rated by Quiet.
            using var backend = new Backend(QuietBut(seed => { foreach (var visit in seed["Visits"].AsArray().Take(2)) visit["IsEvaluated"] = false; }));
            using var phone = PhoneSession.Start(backend, PhoneSession.SignedIn("CLIENT1", PhoneSession.CustomerKey));
            phone.WaitFor("Ajuta-ne sa fim mai buni!", Wait);
            // The operator's picture opens a modal, and back returns to the same evaluation.
            phone.Tap("user.png");
            phone.WaitFor("Modal", Wait);
            phone.Back();
            phone.WaitFor("Ajuta-ne sa fim mai buni!", Wait);
            // Next with no stars set raises the warning; accepting it keeps the current card.
            phone.Tap("next.png");
            phone.WaitFor("Va rugam sa atribuiti un numar de stele pentru fiecare aptitudine.", Wait);
            phone.Tap("Accepta");
            // Cards are rated and passed until the free-text question appears; two unrated visits
            // give four cards here.
            var cards = 0;
            while (!phone.Screen().Contains("Doresti sa mai adaugi ceva?"))
            {
                var stars = phone.Screen().Split('\n').Count(line => line.StartsWith("[star_"));
                // Four stars per skill; each rated skill above keeps one empty star.
                for (var skill = 0; skill < stars / 5; skill++)
                    phone.Tap("star_empty.png #" + (skill + 4));
                phone.Tap("next.png");
                cards++;
            }
            Assert.Equal(4, cards);
            // The free text is posted with the ratings. Afterwards the server lists no pending
            // evaluations and has printed the text.
            phone.Type("Doresti sa mai adaugi ceva?", "Totul a fost minunat");
            phone.Tap("next.png");
            phone.WaitFor("CADOU", Wait);
            Assert.Equal("[]", backend.Get("/api/userevaluation/GetUserEvaluationTransaction?contactKey=" + PhoneSession.CustomerKey));
            Assert.Contains("Totul a fost minunat", backend.Printed());
        }

        [Fact]
        public void USA_promotion_shows_the_chances_and_opens_the_campaign()
        {
            // Only the chances change, to 1. The promotion screen shows it as a label, and its
            // help link opens the campaign page.
            using var backend = new Backend(QuietBut(seed => seed["Contacts"][0]["LastTransactionChances"] = 1));
            using var phone = PhoneSession.Start(backend, PhoneSession.SignedIn("CLIENT1", PhoneSession.CustomerKey));
            var screen = phone.WaitFor("Cum castig?", Wait);
            Assert.Contains("Faci parte din Concurs!", screen);
            Assert.Contains("Label: 3", screen);
            Assert.Contains("Label: 1", screen);
            phone.Tap("Cum castig?");
            Assert.Contains("america-app", phone.WaitFor("WebView: http", Wait));
        }

        [Fact]
        public void Permissions_of_a_new_version_are_asked_one_page_each_then_the_version_is_kept()
        {
            // The backend is not quieted and the storage is new, so no version is stored yet.
            // grantAll false leaves each permission to its system dialog.
            using var backend = new Backend();
            var storage = PhoneSession.NewStorage();
            using (var phone = PhoneSession.Start(backend, storage, grantAll: false))
            {
                // Each page waits for its title, and Continua asks for that page's permissions.
                // Allow is then tapped while dialogs remain, since one page may raise more than
                // one.
                foreach (var page in new[] { "Notificari", "Contacte", "Locatii", "Galerie foto" })
                {
                    phone.WaitFor("Label: " + page, Wait);
                    phone.Tap("Continua");
                    while (PhoneDevice.Dialogs.Count > 0)
                        phone.Tap("Allow");
                }
                phone.WaitFor("CADOU", Wait);
                // The push library was set up during this first start, and the app's version is
                // now stored.
                Assert.Equal("<ONESIGNAL_APP_ID>", OneSignalSDK.Xamarin.OneSignal.Default.AppId);
                Assert.Equal("1.0.0", LocalApplicationSettings.Instance.CurrentVersion);
                Assert.True(PhoneDevice.HasPermission("android.permission.CAMERA"));
            }
            // With the version stored, the same storage skips the permission pages and opens the
            // menu directly.
            using (var phone = PhoneSession.Start(backend, storage, grantAll: false))
            {
                Assert.Contains("CADOU", phone.WaitFor("CADOU", Wait));
                Assert.True(PhoneDevice.HasPermission("android.permission.READ_CONTACTS"));
            }
        }

        [Fact]
        public void Push_starts_with_the_permission_and_sends_the_subscription()
        {
            using var backend = new Backend(PhoneSession.Quiet);
            using var phone = SignedIn(backend);
            // OneSignal.Default is the push instance the app started. Its subscription id is
            // non-empty, saved in settings and sent to the server, which printed it for CLIENT1.
            var push = OneSignalSDK.Xamarin.OneSignal.Default;
            Assert.Equal("<ONESIGNAL_APP_ID>", push.AppId);
            Assert.False(string.IsNullOrEmpty(push.PushSubscriptionState.userId));
            Assert.Equal(push.PushSubscriptionState.userId, LocalApplicationSettings.Instance.OneSignalUserId);
            Assert.Contains("OneSignal of CLIENT1: " + push.PushSubscriptionState.userId, backend.Printed());
            // Opening a notification resets the unread-message flag set here.
            App.LastUnreadMessageShowed = true;
            phone.OpenNotification();
            Assert.False(App.LastUnreadMessageShowed);
        }

        [Fact]
        public void Crashes_are_reported_and_resuming_clears_the_badge()
        {
            using var backend = new Backend(PhoneSession.Quiet);
            using var phone = SignedIn(backend);
            // The badge clear is logged by the time the menu shows.
            Assert.Contains("[badge] cleared", phone.Screen());
            // An exception thrown in work posted to the main thread reaches crash reporting
            // wrapped, with the original as its inner exception.
            PhoneDevice.MainThread.Post(() => throw new InvalidOperationException("boom"));
            phone.Settle();
            Assert.Contains(Microsoft.AppCenter.Crashes.Crashes.Errors, error => error.Exception.InnerException?.Message == "boom");
        }
    

        [Fact]
        public void Notification_actions_reach_their_pages()
        {
            using var backend = new Backend(PhoneSession.Quiet);
            using var phone = SignedIn(backend);
            // Each pair is an action id and the text its page shows; after each one, back and the
            // menu label restore the screen.
            var pages = new (int Id, string Shown)[]
            {
                (1, "ponturi?"), (2, "calendar-app?"), (3, "programari-app?"), (4, "galerie-app?"), (6, "Garantie Servicii"), (7, "franciza-app"),
                (8, "Am citit"), (9, "cariere-app"), (11, "shop-portal.example/app?"), (12, "blog-app"), (13, "donatii-app?"), (14, "abonamente-app?"),
                (15, "Sa incepem!"), (16, "contact-app"), (17, "play?")
            };
            foreach (var (id, shown) in pages)
            {
                // NavigationAction runs on the phone's main thread. Post returns at once, so
                // WaitFor does the waiting.
                PhoneDevice.MainThread.Post(async () => await App.NavigationAction(id));
                Assert.Contains(shown, phone.WaitFor(shown, Wait));
                phone.Back();
                phone.WaitFor("CADOU", Wait);
            }
            // Id 5 opens chat, which without the package shows a dialog rather than a page, so the
            // test accepts it instead of going back.
            PhoneDevice.MainThread.Post(async () => await App.NavigationAction(5));
            phone.WaitFor("WhatsApp nu este instalat", Wait);
            phone.Tap("Accepta");
            // Ids 10 and 99 open nothing, and the menu stays.
            foreach (var id in new[] { 10, 99 })
            {
                PhoneDevice.MainThread.Post(async () => await App.NavigationAction(id));
                Assert.Contains("CADOU", phone.WaitFor("CADOU", Wait));
            }
        }
    }
}
