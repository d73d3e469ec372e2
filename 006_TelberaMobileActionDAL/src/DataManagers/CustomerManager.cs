using System;
using System.Data.Entity;
using System.Linq;

namespace Telbera.MobileAction.DAL.DataManagers
{
    public class CustomerManager
    {
        /// <summary>
        /// Returns null both when no customer has this id and when the query throws. The exception
        /// is passed to ErrorManager, not rethrown.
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
            }
            return null;            
        }

       
    }
}
