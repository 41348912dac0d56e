using System;
using System.Linq;
using Dorvolor.DataTypes.DataModel;
using Xunit;

namespace Dorvolor.DataTypes.Tests
{
    public class SelfTrackingEntityTests
    {
        [Fact]
        public void TrackedParentRecordsAnAddedAndARemovedChild()
        {
            // Built untracked, the way a query materializes it, then marked unchanged.
            var category = new ContactCategory { Id = 3 };
            var loaded = new Dorvolor.DataTypes.DataModel.ContactDetail { Id = 10 };
            category.ContactDetails.Add(loaded);
            category.MarkAsUnchanged();
            loaded.MarkAsUnchanged();

            var added = new Dorvolor.DataTypes.DataModel.ContactDetail();
            category.ContactDetails.Add(added);
            category.ContactDetails.Remove(loaded);

            Assert.Same(added, category.ChangeTracker.ObjectsAddedToCollectionProperties["ContactDetails"].Single());
            Assert.Same(loaded, category.ChangeTracker.ObjectsRemovedFromCollectionProperties["ContactDetails"].Single());
            Assert.Equal(ObjectState.Unchanged, category.ChangeTracker.State);
            Assert.Equal(3, added.ContactCategoryId);
            Assert.True(added.ChangeTracker.ChangeTrackingEnabled);
            Assert.Equal(ObjectState.Added, added.ChangeTracker.State);
            Assert.Null(loaded.ContactCategory);
            Assert.Null(loaded.ContactCategoryId);
            Assert.Same(category, loaded.ChangeTracker.OriginalValues["ContactCategory"]);
            Assert.Equal(3, loaded.ChangeTracker.OriginalValues["ContactCategoryId"]);
            Assert.Equal(ObjectState.Modified, loaded.ChangeTracker.State);
        }

        [Fact]
        public void DeletingAnAddedChildLeavesNoTraceOnTheParent()
        {
            var category = new ContactCategory { Id = 3 }.MarkAsUnchanged();
            var added = new Dorvolor.DataTypes.DataModel.ContactDetail();
            category.ContactDetails.Add(added);

            added.MarkAsDeleted();

            Assert.Empty(category.ContactDetails);
            Assert.Null(added.ContactCategoryId);
            Assert.Empty(category.ChangeTracker.ObjectsAddedToCollectionProperties);
            Assert.Empty(category.ChangeTracker.ObjectsRemovedFromCollectionProperties);
            Assert.Equal(ObjectState.Deleted, added.ChangeTracker.State);
        }

        [Fact]
        public void StateFollowsTrackingAndKeysAreFixedOnceStored()
        {
            var category = new ContactCategory { Id = 3 };
            category.ChangeTracker.State = ObjectState.Modified;
            Assert.Equal(ObjectState.Added, category.ChangeTracker.State);

            category.MarkAsUnchanged();
            category.Description = "Phone";
            Assert.Equal(ObjectState.Modified, category.ChangeTracker.State);
            Assert.Throws<InvalidOperationException>(() => category.Id = 4);
            Assert.Equal(3, category.Id);
        }

        [Fact]
        public void AnAddedGridColumnCanBeUndeleted()
        {
            var template = new GridTemplate { Id = 2 }.MarkAsUnchanged();
            var column = new GridColumn();
            template.GridColumns.Add(column);

            column.IsDeleted = true;
            column.IsDeleted = false;

            Assert.False(column.IsDeleted);
            Assert.Same(template, column.GridTemplate);
            Assert.Equal(ObjectState.Added, column.ChangeTracker.State);
        }

        [Fact]
        public void AnAddedAppliedGridColumnCanBeUndeleted()
        {
            var template = new GridTemplateApplied { Id = 2 }.MarkAsUnchanged();
            var column = new GridColumnApplied();
            template.AppliedGridColumns.Add(column);

            column.IsDeleted = true;
            column.IsDeleted = false;

            Assert.False(column.IsDeleted);
            Assert.Same(template, column.GridTemplateApplied);
        }
    }
}
