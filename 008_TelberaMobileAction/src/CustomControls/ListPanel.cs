/*
 * Holds a list of PageGrid pages, an active page index and a no-records message. NoRecordsMessage
 * is empty unless ShowRecordsMessage is set, and then falls back to the NoRecordsAvailable
 * resource when no text was assigned.
 */
using Telbera.MobileAction.Code;
using Xamarin.Forms;
using System.Collections.Generic;
using Telbera.MobileAction.Properties;

namespace Telbera.MobileAction.Controls.CustomControls;

public partial class ListPanel : ContentView
{
	string _noRecordsMessage;

	public ListPanel()
	{
		InitializeComponent();
	}

	public List<PageGrid> ListPages { get; set; } = new List<PageGrid>();

	public int ActivePageIndex { get; set; }

	public bool ShowRecordsMessage { get; set; }

	public string NoRecordsMessage
	{
		get
		{
			if (ShowRecordsMessage)
			{
				if (string.IsNullOrEmpty(_noRecordsMessage))
					return Properties.Resources.NoRecordsAvailable;
				else
					return _noRecordsMessage;
			}
			return string.Empty;
		}
		set => _noRecordsMessage = value;
	}
}
