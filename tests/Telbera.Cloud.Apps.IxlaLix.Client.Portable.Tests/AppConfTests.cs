using Telbera.Cloud.Apps.IxlaLix.Client.Portable;
using Xunit;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Tests
{
    public class AppConfTests
    {
        [Fact]
        public void ToJsonAndParseKeepTheSettings()
        {
            var conf = new AppConf { SelectedTheme = "Dark", HideRememberMeAndDoNotSavePassword = true, EmployeeNumberTimeout = 30 };

            var back = AppConf.Parse(conf.ToJson());

            Assert.Equal("Dark", back.SelectedTheme);
            Assert.True(back.HideRememberMeAndDoNotSavePassword);
            Assert.Equal(30, back.EmployeeNumberTimeout);
            // A null string parses to null, not to a default configuration.
            Assert.Null(AppConf.Parse(null));
        }
    }
}
