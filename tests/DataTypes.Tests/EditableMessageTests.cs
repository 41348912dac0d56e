using Dorvolor.DataTypes.DataClasses;
using Xunit;

namespace Dorvolor.DataTypes.Tests
{
    public class EditableMessageTests
    {
        [Fact]
        public void EmailTextWithAnAmpersandIsKeptAsText()
        {
            var email = new EditableEmailMessage { Template = "reminder", Subject = "Visit" };

            email.Message = "Braces & retainers <check>";

            Assert.Equal("Braces & retainers <check>", email.Message);
            Assert.Equal("reminder", email.Template);
            Assert.Equal("Visit", email.Subject);
        }
    }
}
