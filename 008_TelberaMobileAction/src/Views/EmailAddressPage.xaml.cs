/*
 * Builds a searchable, checkable list of device contacts that have email addresses, and writes the
 * checked addresses back to the tool item when the done command runs. The constructor takes the
 * preselected addresses from the tool, wires the search and done handlers, then starts an async
 * load. The loaded panels are cached in Items, and each search re-filters that cache into
 * MenuList. Done reads the Value flag of every cached panel, so checks made while a panel is
 * hidden by the search are kept.
 */
using Acr.UserDialogs;
using Telbera.Common.Extensions;
using Telbera.MobileAction.Controls.CustomControls;
using Telbera.MobileAction.Code;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Data;
using Xamarin.Essentials;
using Telbera.MobileAction.Models;
using Plugin.ContactService;
using Telbera.MobileAction.ViewModels;
using Plugin.ContactService.Shared;
using System.Threading.Tasks;
using ZXing.Net.Mobile.Forms;
using ZXing;

namespace Telbera.MobileAction.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmailAddressPage : StackLayout
    {       
        public List<SelectionPanel> Items { get; set; }
        public List<string> SelectedEmails { get; set; }

        public EmailAddressPage(MasterDetailMainPage page, ToolItem tool)
        {
            InitializeComponent();

            BindingContext = new EmailAddressViewModel(page);

            DoneCommand.Command = new Command(() =>
            {
                // Only each contact's first address is offered and returned, because panels are
                // built from Emails[0].
                tool.SelectedEmails = Items.Where(i => i.Value).Select(i=>i.Subtitle).ToList();
                page.SendBackButtonPressed();
            });

            // Set before DataBind starts, since each panel's initial checked state is tested
            // against this list.
            SelectedEmails = tool.SelectedEmails;

            SearchBar.CancelButtonColor = Telbera.MobileAction.Code.Application.Instance.ButtonBorderColor;

            SearchBar.TextChanged += (sender, args) => {
                string searchText = args.NewTextValue.SafeTrim() ?? string.Empty;

                SetContactEmails(searchText);
            };

            DataBind();
        }

        /// <summary>
        /// async void lets the constructor return before contacts load, so Items stays null until
        /// the await finishes and any search before then shows an empty list.
        /// </summary>
        private async void DataBind()
        {
            IList<Contact> contacts = await GetContactEmails();
            
            if (Functions.IsDebug)
            {
                List<string> emails = new List<string> { "test1@mail.example", "test2@mail.example", "test3@mail.example" };

                contacts.Add(new Contact { Name = "Test User 1", Emails = new List<string> { emails[0] }, Email = emails[0] });
                contacts.Add(new Contact { Name = "Test User 2", Emails = new List<string> { emails[1] }, Email = emails[1] });
                contacts.Add(new Contact { Name = "Test User 2", Emails = new List<string> { emails[2] }, Email = emails[2] });
            }

            // Contacts with no email are dropped and the rest are sorted by name, e.g. "Bea"
            // before "Cal". A panel starts checked when its Emails[0] is in SelectedEmails.
            Items = contacts.Where(i => i.Emails?.Count > 0).Select(i => new SelectionPanel { Title = i.Name, Subtitle = i.Emails[0], Value = SelectedEmails.Contains(i.Emails[0]), Padding = new Thickness(0, 5) }).OrderBy(i => i.Title).ToList(); ;

            SetContactEmails();
        }

        private void SetContactEmails(string searchText = null)
        {
            // Clearing first lets each search rebuild the list from scratch while reusing the same
            // panel objects, so their checked state survives.
            MenuList.Children.Clear();

            if (Items == null)
                return;

            foreach(var item in Items.Where(i => { return string.IsNullOrEmpty(searchText) || i.Title.IndexOf(searchText, StringComparison.CurrentCultureIgnoreCase) > -1 || i.Subtitle.IndexOf(searchText, StringComparison.CurrentCultureIgnoreCase) > -1; }))
            {
                MenuList.Children.Add(item);
                MenuList.Children.Add(new Telbera.Common.Controls.MenuListSeparator());
            }
        }

        private async static Task<IList<Contact>> GetContactEmails()
        {
            IList<Contact> results = new List<Contact>();

            IList<Contact> contacts = await CrossContactService.Current.GetContactListAsync();

            if (contacts != null && contacts.Count > 0)
            {
                results = contacts.Where(e => e.Emails?.Count > 0).ToList();
            }

            // A null or empty contact list yields an empty list rather than null.
            return results ?? new List<Contact>();
        }
    }


    public class Email
    {
        public string Label { get; set; }
        public string Address { get; set; }        
    }
}
