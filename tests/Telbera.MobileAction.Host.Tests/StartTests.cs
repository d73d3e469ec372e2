using System.IO;
using Telbera.MobileAction.Views;
using Xunit;

namespace Telbera.MobileAction.Host.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheAppStartsOnTheSplashPage()
        {
            var loop = new MainLoop();
            var app = Program.Start(loop, Directory.CreateTempSubdirectory().FullName, string.Empty, string.Empty, string.Empty);
            var device = new ConsoleDevice(app);

            loop.Run(() =>
            {
                device.OnIdle();
                return false;
            });

            Assert.IsType<Splash>(device.CurrentPage);
        }
    }
}
