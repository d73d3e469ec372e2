/*
 * Declares a class whose only member is a parameterless constructor with an empty body.
 */
namespace Telbera.Cloud.General.Models.EntityManager
{
    public class ActionDbManager
    {
        public ActionDbManager()
        {
        }
    }
}
