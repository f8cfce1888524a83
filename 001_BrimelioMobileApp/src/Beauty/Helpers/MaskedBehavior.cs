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
        private string mask;

        public string Mask
        {
            get
            {
                return mask;
            }

            set
            {
                mask = value;
            }
        }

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

            if (string.IsNullOrEmpty(mask) || string.IsNullOrEmpty(text))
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
                if (mask.IndexOf(c) < 0 || c == 'X')
                {
                    input.Append(c);
                }
            }

            var result = new StringBuilder();
            int inputIndex = 0;
            for (int i = 0; i < mask.Length && inputIndex < input.Length; i++)
            {
                if (mask[i] == 'X')
                {
                    result.Append(input[inputIndex]);
                    inputIndex++;
                }
                else
                {
                    result.Append(mask[i]);
                }
            }

            return result.ToString();
        }
    }
}
