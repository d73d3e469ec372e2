using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.Host;
using Xamarin.Forms;
using Xunit;

namespace Telbera.MobileAction.Tests
{
    public class AutoCompleteViewTests
    {
        [Fact]
        public void TypedTextFiltersTheShownItems()
        {
            // Another test class may have set up the platform already: keep its set-up.
            try
            {
                _ = Device.PlatformServices;
            }
            catch (InvalidOperationException)
            {
                Platform.Init(new MainLoop(), Directory.CreateTempSubdirectory().FullName);
            }
            Xamarin.Forms.Application.Current ??= new Xamarin.Forms.Application();
            Code.Application.Instance.CurrentReources ??= new Models.Themes();
            var items = new[] { "Main St 4", "Side Rd 2", "main square" };
            var view = new AutoCompleteView();
            view.DataRequested += (sender, args) => args.Result = Task.FromResult(items
                .Where(i => i.IndexOf(args.Text, StringComparison.OrdinalIgnoreCase) > -1)
                .Select(i => new AutoCompleteItem(new Dictionary<string, string> { { i, i } }, 14)).ToList());

            view.FindByName<SearchBar>("SearchBar").Text = "main";

            var shown = (IEnumerable<AutoCompleteItem>)view.FindByName<ListView>("ResultsListView").ItemsSource;
            Assert.Equal(new[] { "MainSt4", "mainsquare" }, shown.Select(i => i.UniqueId));
            Assert.True(view.IsExpanded);
            Assert.False(view.IsLoading);
        }
    }
}
