/*
 * Base for a selectable view-model entry that pairs a value with a display title; ToString returns
 * the title, so list controls that call ToString show it.
 */
namespace JalriRen.ViewModels.Common
{
    internal abstract class SelectItem<T> : NotifyViewModel
    {
        private string _title;
        private T _item;

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, nameof(Title), null); }
        }

        public T Item
        {
            get { return _item; }
            set { SetProperty(ref _item, value, nameof(Item), null); }
        }

        public override string ToString()
        {
            return Title;
        }
    }
}
