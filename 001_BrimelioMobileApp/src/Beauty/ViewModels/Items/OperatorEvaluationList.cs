using System.Collections.Generic;

namespace Brimelio.MobileApp.Beauty.ViewModels.Items
{
    /// <summary>
    /// The rating cards in order, the one on screen and the closing comment.
    /// </summary>
    public class OperatorEvaluationList : BaseViewModel
    {
        private OperatorEvaluation currentItem;
        private string message;
        private int currentIndex = -1;


        public List<OperatorEvaluation> Items { get; private set; }

        public OperatorEvaluation CurrentItem
        {
            get
            {
                return currentItem;
            }

            private set
            {
                if (currentItem == value)
                {
                    return;
                }

                currentItem = value;

                NotifyPropertyChanged("CurrentItem");
            }
        }

        public string Message
        {
            get
            {
                return message;
            }

            set
            {
                if (message == value)
                {
                    return;
                }

                message = value;

                NotifyPropertyChanged("Message");
            }
        }

        public OperatorEvaluationList()
        {
            Items = new List<OperatorEvaluation>();
        }

        /// <summary>
        /// The first call shows the first card and each later call the next one. A call on the
        /// last card marks it IsLast instead, so its rated skills stay and the comment step shows.
        /// </summary>
        public void MoveNext()
        {
            if (currentIndex + 1 < Items.Count)
            {
                currentIndex++;
                CurrentItem = Items[currentIndex];
                return;
            }

            if (currentItem != null && !currentItem.IsLast)
            {
                currentItem.IsLast = true;

                NotifyPropertyChanged("CurrentItem");
            }
        }
    }
}
