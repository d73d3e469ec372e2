/*
 * Declares an empty public parameterless constructor for this part of ThemeManager.
 */
using Telbera.MobileAction.DAL;

namespace Telbera.Cloud.General.DataAccess
{
	public partial class ThemeManager
	{
        public ThemeManager()
        {

        }
	}
}
