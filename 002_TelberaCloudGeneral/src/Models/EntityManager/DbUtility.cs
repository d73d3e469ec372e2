/*
 * Declares DbUtility, a class with only an empty public constructor.
 */
namespace Telbera.Cloud.General.Models.EntityManager
{
    public class DbUtility
    {
        public DbUtility()
        {

        }
    }
}
