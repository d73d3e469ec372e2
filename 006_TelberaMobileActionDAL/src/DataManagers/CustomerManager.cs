using System;
using System.Data.Entity;
using System.Linq;

namespace Telbera.MobileAction.DAL.DataManagers
{
    public class CustomerManager
    {
        /// <summary>
        /// Returns null when no customer has this id. A failed query is passed to ErrorManager and
        /// rethrown, so the caller can tell it from a missing customer.
        /// </summary>
        public static Customer GetCustomer(int id)
        {
            try
            {
                // The context is disposed before the caller gets the entity, so lazy navigation
                // loads on it will fail.
                using (MobileActionDbEntities context = new MobileActionDbEntities())
                {
                    return context.Customers.FirstOrDefault(e => e.Id == id);
                }
            }
            catch (Exception ex)
            {
                ErrorManager.UpdateError(ex);
                throw;
            }
        }

       
    }
}
