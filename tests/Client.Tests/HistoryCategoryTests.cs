using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Dorvolor.Client.Helpers;
using Dorvolor.DataTypes;
using Xunit;

namespace Dorvolor.Client.Tests
{
    public class HistoryCategoryTests
    {
        /// <summary>
        /// A saved filter follows the server's categories: new ones are added, renamed ones keep
        /// the user's display choice, deleted ones go, and the list is ordered by description.
        /// </summary>
        [Fact]
        public void SavedFilterFollowsTheServersCategories()
        {
            var categories = new List<HistoryCategory>
            {
                new HistoryCategory { Id = 3, Description = "Recall" },
                new HistoryCategory { Id = 1, Description = "Billing" },
                new HistoryCategory { Id = 2, Description = "Appointments" }
            };
            var renamed = new HistoryCategory { Id = 1, Description = "Accounts", IsDisplayed = false };
            var filter = new ObservableCollection<HistoryCategory> { new HistoryCategory { Id = 9, Description = "Deleted" }, renamed };

            var result = HistoryCategoryManager.LoadHistoryCategories(categories, filter);

            Assert.Equal(new[] { 2, 1, 3 }, result.Select(category => category.Id));
            Assert.Same(renamed, result[1]);
            Assert.Equal("Billing", renamed.Description);
            Assert.False(renamed.IsDisplayed);
        }

        [Fact]
        public void CorrespondenceFilterSortsByDescription()
        {
            var categories = new List<HistoryCategory> { new HistoryCategory { Description = "Referral" }, new HistoryCategory { Description = "Letters" } };

            categories.Sort(new CorrespondenceHistoryFilterComparer());

            Assert.Equal(new[] { "Letters", "Referral" }, categories.Select(category => category.Description));
        }
    }
}
