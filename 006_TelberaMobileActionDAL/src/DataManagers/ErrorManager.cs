/*
 * Offers static UpdateError overloads, one taking an exception and one a message;
 * CustomerManager.GetCustomer calls the exception form before rethrowing.
 */
using System;

namespace Telbera.MobileAction.DAL.DataManagers
{
    public  class ErrorManager
    {
        
        public static void UpdateError(Exception ex)
        {       
       
        }  

        public static void UpdateError(string errorMsg)
        {       
        
        }
    }
}
