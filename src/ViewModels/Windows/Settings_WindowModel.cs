/*
 * Backs the settings dialog: it lists each value of SettingsType as a filterable item, builds the
 * view model and user control for a page only when that page is first selected, and caches them.
 * ApplySettingsType must run first, because it creates the filtered collection and picks the
 * starting page. After that, the selection, filter and culture members rely on that collection.
 * Choosing an item goes through OnSettingsTypeChanged, which takes the page from the cache or from
 * its factory. OK saves every cached page, while Reset acts only on the page currently shown.
 */
using JalriRen.Autofac;
using JalriRen.Components.Helpers;
using JalriRen.Models.Modules.Settings;
using JalriRen.Types;
using JalriRen.ViewModels.Common.Settings;
using JalriRen.ViewModels.Windows.Settings;
using JalriRen.Views.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;

namespace JalriRen.ViewModels.Windows
{
    /// <summary>
    /// Defines the <see cref="Settings_WindowModel" /> view model.
    /// </summary>
    internal sealed class Settings_WindowModel
      : BaseDialogViewModel
    {
        #region fields

        /// <summary>
        /// Holds only the pages opened in this dialog, keyed by type, so saving and culture
        /// notification reach just those pages.
        /// </summary>
        private readonly Dictionary<SettingsType, SettingsModel> _settings;
        /// <summary>
        /// Each type that can be selected needs an entry here, because OnSettingsTypeChanged reads
        /// it with the indexer, which throws KeyNotFoundException for a missing key.
        /// </summary>
        private readonly Dictionary<SettingsType, Func<SettingsModel>> _settingCreators;

        #endregion

        #region properties

        /// <summary>
        /// Gets the OkCommand.
        /// </summary>
        public ICommand OkCommand { get; }
        /// <summary>
        /// Gets the ResetCommand.
        /// </summary>
        public ICommand ResetCommand { get; }
        /// <summary>
        /// Gets the ClearFilterTextCommand.
        /// </summary>
        public ICommand ClearFilterTextCommand { get; }
        public event Action OkRequested;
        /// <summary>
        /// Gets the FocusFilterCommand.
        /// </summary>
        public ICommand FocusFilterCommand { get; }
        public event Action FocusFilterRequested;
        /// <summary>
        /// Gets the CopySelectedCommand.
        /// </summary>
        public ICommand CopySelectedCommand { get; }

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Settings_WindowModel" /> class.
        /// </summary>
        public Settings_WindowModel()
        {
            _settings = new Dictionary<SettingsType, SettingsModel>();

            _settingCreators = new Dictionary<SettingsType, Func<SettingsModel>>();
            // Each factory resolves and loads its view model through ResolveViewModel, then pairs
            // it with a new user control built on that same instance.
            _settingCreators.Add(SettingsType.General, () =>
            {
                var viewModel = ResolveViewModel<General_SettingsViewModel>();
                return new SettingsModel(viewModel, new GeneralUserControl(viewModel));
            });
            _settingCreators.Add(SettingsType.Proxy, () =>
            {
                var viewModel = ResolveViewModel<Proxy_SettingsViewModel>();
                return new SettingsModel(viewModel, new ProxyUserControl(viewModel));
            });

            FocusFilterCommand = new RelayCommand(FocusFilterCommandExecute);
            OkCommand = new RelayCommand(OkCommandExecute);
            CopySelectedCommand = new RelayCommand(CopySelectedCommandExecute);
            ResetCommand = new RelayCommand(ResetCommandExecute);
            ClearFilterTextCommand = new RelayCommand(ClearFilterTextCommandExecute);
        }

        #endregion

        #region bindings

        /// <summary>
        /// Gets or sets the SettingsType.
        /// </summary>
        public CollectionViewSource SettingsTypes
        {
            get { return _settingsTypes; }
            private set { SetProperty(ref _settingsTypes, value, nameof(SettingsTypes)); }
        }
        private CollectionViewSource _settingsTypes;

        /// <summary>
        /// Gets or sets the SettingsTypeItem.
        /// </summary>
        public SettingsTypeItem SelectedSettingsType
        {
            get { return _selectedSettingsType; }
            // OnSettingsTypeChanged is passed to SetProperty as the callback, and it switches
            // CurrentSettingsModel to the page of the chosen item.
            set { SetProperty(ref _selectedSettingsType, value, nameof(SelectedSettingsType), OnSettingsTypeChanged); }
        }
        private SettingsTypeItem _selectedSettingsType;
        /// <summary>
        /// Gets or sets the SettingsModel.
        /// </summary>
        public SettingsModel CurrentSettingsModel
        {
            get { return _currentSettingsModel; }
            private set { SetProperty(ref _currentSettingsModel, value, nameof(CurrentSettingsModel)); }
        }
        private SettingsModel _currentSettingsModel;

        /// <summary>
        /// Gets or sets the FilterText.
        /// </summary>
        public string FilterText
        {
            get { return _filterText; }
            // OnFilterTextChanged is passed as the callback, so each edit re-runs the filter over
            // the list.
            set { SetProperty(ref _filterText, value, nameof(FilterText), OnFilterTextChanged); }
        }
        private string _filterText;

        #endregion

        #region methods

        /// <summary>
        /// Replaces the list and its view, then selects the requested page, which builds or reuses
        /// that page. Initialize makes one item per enum value, so Single finds exactly one match
        /// for any defined value.
        /// </summary>
        public void ApplySettingsType(SettingsType selectedItem)
        {
            var collection = Initialize();

            SettingsTypes = new CollectionViewSource();
            SettingsTypes.Filter += SettingsTypes_Filter;
            SettingsTypes.Source = collection;

            SelectedSettingsType = collection.Single(t => t.Item == selectedItem);
        }

        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebinding) call SetCultureChanged on the object.
        /// </summary>
        public override void SetCultureChanged()
        {
            foreach (var item in _settings)
                item.Value.Model.SetCultureChanged();

            // The Source holds every item, so those the filter hides are notified too.
            foreach (var item in (List<SettingsTypeItem>)SettingsTypes.Source)
                item.SetCultureChanged();
        }
        private void OkCommandExecute(object parameter)
        {
            // The selected type is logged, or null when nothing is selected.
            LogAnalyticsEvent("Settings_Ok", SelectedSettingsType?.Item);
            
            // Subscribers are notified before any page is saved.
            OkRequested.Invoke();

            // Only pages the user opened are saved, because unopened pages never enter the cache.
            foreach (var model in _settings)
                model.Value.Model.Save();

            DialogResult = true;
        }
        private void ResetCommandExecute(object parameter)
        {
            LogAnalyticsEvent("Settings_Reset", SelectedSettingsType?.Item);

            // Resets only the page on screen; other cached pages keep their edits until OK saves
            // them.
            CurrentSettingsModel.Model.Reset();
        }
        private void FocusFilterCommandExecute(object parameter)
        {
            FocusFilterRequested.Invoke();
        }
        private void CopySelectedCommandExecute(object parameter)
        {
            if (SelectedSettingsType == null)
                return;

            ClipboardHelper.Copy(SelectedSettingsType.Title);
        }
        /// <summary>
        /// A null selection leaves the current page in place.
        /// </summary>
        private void OnSettingsTypeChanged(SettingsTypeItem item)
        {
            SettingsModel viewModel;

            if (item == null)
                return;

            var settingsType = item.Item;

            // On the first visit the page is built, tagged with its type and cached. Later visits
            // reuse the same instance, so unsaved edits survive switching between pages.
            if (!_settings.TryGetValue(settingsType, out viewModel))
            {
                viewModel = _settingCreators[settingsType]();
                viewModel.SetType(settingsType);
                _settings[settingsType] = viewModel;
            }
            CurrentSettingsModel = viewModel;
        }
        private void OnFilterTextChanged(string filterText)
        {
            // Refresh runs SettingsTypes_Filter again for every item in Source.
            SettingsTypes.View.Refresh();
        }
        private List<SettingsTypeItem> Initialize()
        {
            // Items are listed in ascending order of their underlying enum values.
            return ((SettingsType[])Enum.GetValues(typeof(SettingsType)))
                .OrderBy(t => t)
                .Select(t => new SettingsTypeItem(t))
                .ToList();
        }
        private void SettingsTypes_Filter(object sender, FilterEventArgs e)
        {
            e.Accepted = SettingsTypes_Filter(e.Item);
        }
        /// <summary>
        /// A null or empty filter accepts every item. Otherwise an item is kept only if it is a
        /// SettingsTypeItem whose non-empty Title contains the filter text, ignoring case. For
        /// example, the filter "PRO" against a title such as "Proxy" gives IndexOf 0, which is not
        /// -1, so the item is accepted.
        /// </summary>
        private bool SettingsTypes_Filter(object item)
        {
            if (!string.IsNullOrEmpty(FilterText))
            {
                var viewModel = item as SettingsTypeItem;

                if (viewModel != null)
                {
                    if (!string.IsNullOrEmpty(viewModel.Title))
                    {
                        return !(viewModel.Title.IndexOf(FilterText?.ToLower(), StringComparison.InvariantCultureIgnoreCase) == -1);
                    }
                }
                return false;
            }
            return true;
        }
        private T ResolveViewModel<T>()
            where T : BaseSettingsViewModel
        {
            // Load runs right after resolution, so the page holds its stored values before its
            // user control is created.
            var viewModel = Injection.Resolve<T>();
            viewModel.Load();
            return viewModel;
        }
        private void ClearFilterTextCommandExecute(object parameter)
        {
            // Setting the filter to an empty string triggers OnFilterTextChanged, and with no
            // filter every item shows again.
            FilterText = string.Empty;
        }

        #endregion
    }
}
