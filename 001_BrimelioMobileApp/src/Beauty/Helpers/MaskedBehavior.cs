using System.Text;
using Xamarin.Forms;

namespace Brimelio.MobileApp.Beauty.Helpers
{
    /// <summary>
    /// Reformats an entry's text to Mask as the user types: each X takes the next typed character,
    /// any other mask character is inserted as is, and input beyond the mask is cut.
    /// </summary>
    public class MaskedBehavior : Behavior<Entry>
    {
        public string Mask { get; set; }

        protected override void OnAttachedTo(Entry entry)
        {
            entry.TextChanged += OnEntryTextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= OnEntryTextChanged;
            base.OnDetachingFrom(entry);
        }

        private void OnEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = sender as Entry;
            var text = entry?.Text;

            if (string.IsNullOrEmpty(Mask) || string.IsNullOrEmpty(text))
            {
                return;
            }

            var formatted = ApplyMask(text);

            // Setting the same text raises no new TextChanged, so this stops after one round.
            if (entry.Text != formatted)
            {
                entry.Text = formatted;
            }
        }

        /// <summary>
        /// With "XXXX XXX XXX", "0722123" becomes "0722 123" and "0722 1234" becomes "0722 123 4".
        /// </summary>
        private string ApplyMask(string text)
        {
            // Mask literals already in the text are dropped and put back at their mask positions.
            var input = new StringBuilder();
            foreach (char c in text)
            {
                if (Mask.IndexOf(c) < 0 || c == 'X')
                {
                    input.Append(c);
                }
            }

            var result = new StringBuilder();
            int inputIndex = 0;
            for (int i = 0; i < Mask.Length && inputIndex < input.Length; i++)
            {
                if (Mask[i] == 'X')
                {
                    result.Append(input[inputIndex]);
                    inputIndex++;
                }
                else
                {
                    result.Append(Mask[i]);
                }
            }

            return result.ToString();
        }
    }
}
