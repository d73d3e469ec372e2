/*
 * Names master data entries; Version is the only member, value 0.
 */
namespace Telbera.Cloud.General.Collection.Forms
{
    public enum MasterDataName
    {
        Version
    }
}
