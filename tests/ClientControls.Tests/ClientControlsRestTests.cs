using System.Collections.Generic;
using System.Linq;
using Dorvolor.Client.Controls.ClientControls.Helpers;
using Dorvolor.Client.Controls.ClientControls.Security;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Xunit;

namespace Dorvolor.Client.Controls.ClientControls.Tests
{
    // The screens of this part (settings pages, ribbon options, stacks, tasks...) are WPF controls
    // that don't load under Mono. These tests take the plain classes they work through.
    public class ClientControlsRestTests
    {
        // AutoCompleteTextBox drops repeated suggestions with StringSorter, which is internal.
        private static IEqualityComparer<string> NewStringSorter()
        {
            var type = typeof(ReportFieldType).Assembly.GetType("Dorvolor.Client.Controls.ClientControls.StringSorter");
            return (IEqualityComparer<string>)System.Activator.CreateInstance(type);
        }

        private static SecurityGroupHelper SettingRow(EdgeSecurityModel model, string propertyName)
        {
            return new SecurityGroupHelper { SecurityObject = model, SecurityPropertyMapping = typeof(EdgeSecurityModel).GetProperty(propertyName) };
        }

        [Fact]
        public void Suggestions_differing_only_in_case_are_one_suggestion()
        {
            var suggestions = new[] { "Smith", "SMITH", "smith", "Smithson" }.Distinct(NewStringSorter()).ToList();

            Assert.Equal(new[] { "Smith", "Smithson" }, suggestions);
        }

        [Fact]
        public void A_setting_row_edits_its_model_and_shows_the_group_mode_unless_the_group_is_custom()
        {
            var model = new EdgeSecurityModel();
            var row = SettingRow(model, "ModifySecurity");

            row.Access = EdgeSecurityMode.ReadOnly;
            Assert.Equal(EdgeSecurityMode.ReadOnly, model.ModifySecurity);
            Assert.Equal(EdgeSecurityMode.ReadOnly, row.Access);

            model.PracticeAdministrationGroup = EdgeSecurityMode.NoAccess;
            Assert.Equal(EdgeSecurityMode.NoAccess, row.Access);
        }

        [Fact]
        public void A_setting_row_reports_only_its_own_setting_changing_in_the_model()
        {
            var model = new EdgeSecurityModel();
            var row = SettingRow(model, "ModifySecurity");
            var changes = new List<string>();
            row.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);

            model.HrManager = EdgeSecurityMode.ReadOnly;
            model.ModifySecurity = EdgeSecurityMode.FullAccess;

            Assert.Equal(new[] { "Access" }, changes);
        }

        [Fact]
        public void Customize_the_ribbon_opens_the_options_page_of_the_tab()
        {
            Assert.Equal("PageSchedulerRibbonOptions", RibbonOptionsHelper.GetOptionsPage("Scheduler"));
            Assert.Equal("PageRealMorphRibbonOptions", RibbonOptionsHelper.GetOptionsPage("Real Morph"));
            Assert.Equal(string.Empty, RibbonOptionsHelper.GetOptionsPage("Development"));
        }
    }
}
