/*
 * Pins the string and number helpers to their expected output. This includes formatting that
 * depends on culture, run under nb-NO.
 */
using System;
using System.Globalization;
using Telbera.Common.Code;
using Telbera.Common.Extensions;
using Xunit;

namespace Telbera.Common.Tests
{
    public class ExtensionsTests : TempStore
    {
        [Fact]
        public void TextIsTrimmedAndCleanedAsTheAppStoresIt()
        {
            // SafeTrim keeps null, while SafeTrimAll turns it into an empty string and strips tabs
            // as well as spaces.
            Assert.Null(((string)null).SafeTrim());
            Assert.Equal(string.Empty, ((string)null).SafeTrimAll());
            Assert.Equal("Page 1", "  Page 1\t".SafeTrimAll());
            // ToValidSystemId drops inner spaces as well as outer ones.
            Assert.Equal("SYS1", " SY S1 ".ToValidSystemId());
            Assert.Equal("/data/a.pdf", "file:///data/a.pdf".RemoveFilePrefix());
            Assert.Equal("data/a.pdf", "data/a.pdf".RemoveFilePrefix());
        }

        [Fact]
        public void NumbersFollowTheirCulture()
        {
            var deviceCulture = CultureInfo.CurrentCulture;
            // nb-NO uses a comma as its decimal separator, which shows which helpers follow the
            // current culture.
            CultureInfo.CurrentCulture = new CultureInfo("nb-NO");

            // ToFloat is expected to read a dot as the decimal point even under nb-NO.
            Assert.Equal(59.9139f, CommonOperations.ToFloat("59.9139"));
            Assert.Equal("0 B", Functions.ToFileSize(0));
            // 1536 bytes is 1.5 KB, written with the culture's comma.
            Assert.Equal("1,5 KB", Functions.ToFileSize(1536));
            Assert.Equal("2 MB", Functions.ToFileSize(2 * 1024 * 1024));
            // An explicit culture name overrides the current one.
            Assert.Equal("1,234.50", LocaleService.ToCurrencyString(1234.5, "en-US"));
            Assert.Equal("01.02.2024", LocaleService.ToDateString(new DateTime(2024, 2, 1), "nb-NO"));
            // The name <default> gives 02/01/2024 for 1 February, month first.
            Assert.Equal("02/01/2024", LocaleService.ToDateString(new DateTime(2024, 2, 1), "<default>"));
            // Puts the device culture back for later tests.
            CultureInfo.CurrentCulture = deviceCulture;
        }
    }
}
