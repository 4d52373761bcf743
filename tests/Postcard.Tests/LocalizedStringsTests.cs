/*
 * Checks that the generated localized strings are English, that a tab label has text, and that the
 * birthday body formats both given names.
 */
using Postcard.Mobile.Client;
using Xunit;

namespace Postcard.Tests
{
    public class LocalizedStringsTests
    {
        [Fact]
        public void LocalizedStrings_ReadsTextsAndFormats()
        {
            Assert.Equal("en", LocalizedStrings.language);
            Assert.False(string.IsNullOrEmpty(LocalizedStrings.tab_bar_home));
            Assert.Contains("Ann Lee", string.Format(LocalizedStrings.birthday_notification_body, "Ann", "Lee"));
        }
    }
}
