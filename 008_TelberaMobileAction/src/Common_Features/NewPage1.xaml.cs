/*
 * Code-behind for a page that only loads its XAML-defined content.
 */
using Microsoft.Maui.Controls;

namespace Telbera.MobileAction.Common_Features;

public partial class NewPage1 : ContentPage
{
	public NewPage1()
	{
		this.InitializeComponent();
	}
}
