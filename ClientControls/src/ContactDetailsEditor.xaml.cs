/*
 * Adds and removes ContactDetail rows on whatever IContactDetails object is the DataContext, and
 * shows them in the grid dgContactDetails. Add and remove both end any open cell edit first,
 * change the container's list, announce the change through NotifyPropertyChanged and refresh the
 * view. Each selection change rebuilds _excludedCategories, which the categorylist filter uses to
 * hide categories taken by other rows and inactive ones. Leaving a detail editor reformats phone,
 * cell phone and fax values when they parse as phone numbers.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using static Dorvolor.Client.Globals;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using ContactCategory = Dorvolor.DataTypes.DataModel.ContactCategory;
using Dorvolor.DataTypes.ExtensionMethods;
using Dorvolor.DataTypes.Interfaces;
using Xceed.Wpf.DataGrid;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Interaction logic for ContactDetailsEditor.xaml
    /// </summary>
    public partial class ContactDetailsEditor
    {
        /// <summary>
        /// Holds the categories used by rows other than the selected one. It stays null until the
        /// first selection change, and while it is null the category filter rejects every category.
        /// </summary>
        private List<ContactCategory> _excludedCategories;

        public ContactDetailsEditor()
        {
            InitializeComponent();
            DataContextChanged += ContactDetailsEditor_DataContextChanged;
        }

        private void ContactDetailsEditor_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Ends any open cell edit whenever the DataContext changes.
            EndEdit();
        }

        private void btnAddDetail_Click(object sender, RoutedEventArgs e)
        {
            AddContactDetail();
        }

        private void AddContactDetail()
        {
            // Ends a pending cell edit before the list changes underneath the grid.
            EndEdit();

            var container = DataContext as IContactDetails;

            if (container == null)
            {
                return;
            }

            if (Data.ContactCategories == null || Data.ContactCategories.Count == 0)
            {
                OurMessageBox.Show("Please add a Contact Category.", MainApplication.MainWindow);
                return;
            }

            var newDetail = new ContactDetail();

            // Collects the Ids of categories already used. A detail with no Category contributes
            // the Id of a freshly constructed ContactCategory.
            var usedCategoryIds = (container.ContactDetails ?? new List<ContactDetail>()).Select(detail => (detail.Category ?? new ContactCategory()).Id).ToList();

            // Takes the first category, in Data.ContactCategories order, whose Id is unused. For
            // example, with categories 1, 2 and 3 and used Ids [1, 3], the new detail gets
            // category 2. With all three used it gets null.
            newDetail.Category = Data.ContactCategories.FirstOrDefault(cc => !usedCategoryIds.Contains(cc.Id));
            if (newDetail.Category == null)
            {
                OurMessageBox.Show("All Contact Categories have been used.", MainApplication.MainWindow);
                return;
            }

            dgContactDetails.CurrentItem = null;

            if (container.ContactDetails == null)
            {
                container.ContactDetails = new List<ContactDetail>();
            }

            container.ContactDetails.Add(newDetail);
            // List<T>.Add raises no change notification, so the container is told by name that
            // ContactDetails changed.
            container.NotifyPropertyChanged("ContactDetails");

            this.RefreshCollectionViewSource("ContactDetailViewSource");

            dgContactDetails.SelectedItem = newDetail;

            // This call is queued at Background priority and awaited, so work already queued at
            // higher priorities runs before the new row is made current.
            Dispatcher.Invoke(
                new System.Action(
                    () =>
                    {
                        dgContactDetails.CurrentItem = newDetail;
                    }
                ), System.Windows.Threading.DispatcherPriority.Background);
            this.RefreshCollectionViewSource("ContactDetailViewSource");
        }

        private void RemoveContactDetail()
        {
            EndEdit();

            var container = DataContext as IContactDetails;

            if (container == null)
            {
                return;
            }

            // The old index lets the selection move to a neighbouring row. Removing index 2 of 3
            // rows leaves 2 rows, so the index is clamped to 1. Removing the only row gives -1,
            // and nothing is selected.
            int prevIndex = dgContactDetails.SelectedIndex;

            var detail = dgContactDetails.SelectedItem as ContactDetail;

            container.ContactDetails.Remove(detail);
            container.NotifyPropertyChanged("ContactDetails");

            // Refreshes the grid's items so Items.Count reflects the removal before the index is
            // clamped.
            dgContactDetails.Items.Refresh();

            if (prevIndex >= dgContactDetails.Items.Count)
            {
                prevIndex = dgContactDetails.Items.Count - 1;
            }

            if (prevIndex >= 0)
            {
                dgContactDetails.SelectedIndex = prevIndex;
            }
        }

        private void btnRemoveDetail_Click(object sender, RoutedEventArgs e)
        {
            RemoveContactDetail();
        }

        public void dgContactDetails_CellEditEnding(object sender, RoutedEventArgs e)
        {
            var container = DataContext as IContactDetails;

            if (container == null)
            {
                return;
            }

            // Raises a generic change under the name SomethingChanged instead of naming the edited
            // property.
            container.NotifyPropertyChanged("SomethingChanged");
        }

        public void EndEdit()
        {
            if (dgContactDetails.IsBeingEdited)
            {
                dgContactDetails.EndEdit();
            }
        }

        private void categorylist_Filter(object sender, FilterEventArgs e)
        {
            // Until a selection has built the exclusion list, every category is hidden.
            if (_excludedCategories == null)
            {
                e.Accepted = false;
                return;
            }

            // Also hides inactive categories. Membership uses the list's Contains, so it follows
            // ContactCategory's equality.
            if (_excludedCategories.Contains(e.Item as ContactCategory) || (e.Item as ContactCategory).IsInactive)
            {
                e.Accepted = false;
            }
            else
            {
                e.Accepted = true;
            }
        }
        private void UpdateContactCategoriesList(ContactDetail contactDetail)
        {
            var container = DataContext as IContactDetails;

            if (container == null || contactDetail == null)
            {
                _excludedCategories = new List<ContactCategory>();
            }
            else
            {
                _excludedCategories = new List<ContactCategory>();

                foreach (var detail in container.ContactDetails)
                {
                    // The selected row's own category stays available. With rows Email, Phone and
                    // Fax and Phone selected, the list becomes Email and Fax; each category is
                    // added once.
                    if (!_excludedCategories.Contains(detail.Category) && detail.Category != contactDetail.Category)
                    {
                        _excludedCategories.Add(detail.Category);
                    }
                }
            }

            // Refreshing the view re-runs categorylist_Filter against the new list.
            var collectionViewSource = FindResource("categorylist") as CollectionViewSource;
            collectionViewSource.View.Refresh();
        }
        private void dgContactDetails_SelectionChanged(object sender, DataGridSelectionChangedEventArgs e)
        {
            var contactDetail = dgContactDetails.SelectedItem as ContactDetail;
            UpdateContactCategoriesList(contactDetail);
        }
        private void DetailEditor_LostFocus(object sender, RoutedEventArgs e)
        {
            // The lookup takes two steps: the sender's DataContext is expected to be a
            // FrameworkElement, and that element's own DataContext is the ContactDetail.
            var frameworkElement = (sender as FrameworkElement).DataContext as FrameworkElement;

            if (frameworkElement == null || frameworkElement.DataContext == null)
            {
                return;
            }

            var contactDetail = frameworkElement.DataContext as ContactDetail;

            if (contactDetail == null)
            {
                return;
            }

            if (contactDetail.Category == null || contactDetail.Category.Type == null)
            {
                return;
            }

            // Cell phone, phone number and fax categories get phone-number reformatting; other
            // types are left untouched.
            if (contactDetail.Category.Type.Id == (int)ContactTypeEnumeration.CellPhone ||
                contactDetail.Category.Type.Id == (int)ContactTypeEnumeration.PhoneNumber ||
                contactDetail.Category.Type.Id == (int)ContactTypeEnumeration.Fax)
            {
                var inputString = contactDetail.Description;
                string outputString = string.Empty;

                // Description is replaced only when IsValidPhoneNumber succeeds; otherwise the
                // typed text is left as it is.
                if (inputString.IsValidPhoneNumber(out outputString))
                {
                    contactDetail.Description = outputString;
                }
            }

        }
    }
}
