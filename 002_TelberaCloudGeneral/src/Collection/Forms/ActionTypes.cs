/*
 * Three action kinds; Declare is zero, so an unset field reads Declare.
 */
namespace Telbera.Cloud.General.Collection.Forms
{
    public enum ActionTypes
    {
        Declare,
        Simple,
        None
    }
}
