/*
 * Reads and writes app configuration rows through a new DBWelralinAppConfigEntities context per
 * call, built from ConnectionString and disposed before the method returns. One method copies a
 * library row with its evaluation and question rows into a LibraryItem, base64-encoding the
 * binary. The others add, update and read IFS user groups, either alone or through their links to
 * an app or page. Each data method clears the shared ErrorMessage first, and the read methods
 * store an EntityException's message there instead of throwing. CheckAndThrowException turns a
 * stored message into an exception, so it must run before the next data call clears it.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Telbera.Cloud.General.Models.DB;
using Telbera.Cloud.General.Models.Items;

namespace Telbera.Cloud.General.Models.EntityManager
{
    public partial class CustomAppManager : IDbManager
    {
        /// <summary>
        /// Return library item with its evaluations and questions for given library id , Normally used for binary download request from mobile app 
        /// </summary>
        public LibraryItem GetLibraryItem(Guid libId)
        {
            // Cleared first so CheckAndThrowException after this call reflects only this call, not
            // an earlier failure.
            ErrorMessage = string.Empty;
            try
            {
                using (var dbWelralinAppConfigEntities = new DBWelralinAppConfigEntities(ConnectionString))
                {
                    // No matching row skips to the final return null with ErrorMessage still
                    // empty, which lets a caller tell "not found" apart from a database failure.
                    var lib = dbWelralinAppConfigEntities.LIBRARY_TAB.FirstOrDefault(a => a.LIBRARY_ID == libId);
                    if (lib != null)
                    {
                        // Values are copied into a new LibraryItem, so nothing returned depends on
                        // the context after it is disposed; a null BINARY becomes an empty string,
                        // not null.
                        var libItem = new LibraryItem()
                        {
                            TITLE = lib.TITLE,
                            FILENAME = lib.FILENAME,
                            DocClass = lib.DocClass,
                            DocFormat = lib.DocFormat,
                            WorkState = lib.WorkState,
                            BinaryString = lib.BINARY != null ? Convert.ToBase64String(lib.BINARY) : string.Empty
                        };

                        // Set even when no evaluations exist, so callers get an empty list rather
                        // than null.
                        libItem.Evaluations = new List<EvaluationItem>();
                        var evaluations = dbWelralinAppConfigEntities.EVALUATION_TAB.Where(e => e.LIBRARY_ID == libId)?.ToList();
                        if (evaluations?.Count > 0)
                        {
                            foreach (var eitem in evaluations)
                            {
                                libItem.Evaluations.Add(new EvaluationItem()
                                {
                                    MAP_FIELD = eitem.MAP_FIELD,
                                    QUESTION = eitem.QUESTION,
                                    TYPE = eitem.TYPE,
                                    SEQ = eitem.SEQ,
                                    PlaceHolderShow = eitem.PlaceHolderShow,
                                    OptionNo = eitem.OptionNo,
                                    OptionYes = eitem.OptionYes,
                                    BackEndLogic = eitem.BackEndLogic,
                                    ElementText = eitem.ElementText,
                                    MAP_TEXT = eitem.MAP_TEXT
                                });
                            }
                        }

                        // Questions are matched on the same LIBRARY_ID as the evaluations and
                        // copied in stored order, with no sorting by SEQ.
                        var questions = dbWelralinAppConfigEntities.QUESTION_TAB.Where(e => e.LIBRARY_ID == libId)?.ToList();
                        if (questions?.Count > 0)
                        {
                            foreach (var item in questions)
                            {
                                libItem.Questions.Add(new QuestionItem()
                                {
                                    MAP_FIELD = item.MAP_FIELD,
                                    QUESTION = item.QUESTION,
                                    SEQ = item.SEQ,
                                    OptionNo = item.OptionNo,
                                    OptionYes = item.OptionYes,
                                    MAP_TEXT = item.MAP_TEXT,
                                });
                            }
                        }

                        // Returning inside the using still disposes the context.
                        return libItem;
                    }
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                ErrorMessage = ex.Message;
            }
            return null;
        }



        /// <summary>
        /// This method is used to save IFS group
        /// </summary>
        public ReturnValue AddIfsUserGroup(IFSUserGroup model)
        {
            ErrorMessage = string.Empty;
            try
            {
                using (var adc = new DBWelralinAppConfigEntities(ConnectionString))
                {
                    // Both the stored and the incoming names are lowercased, so the check ignores
                    // case.
                    if (!adc.IFSUserGroups.Any(e => e.IFSUserGroupName.ToLower() == model.IFSUserGroupName.ToLower()))
                    {
                        // Ids come from the current maximum plus one, and an empty table starts at
                        // 1. For example, existing ids 3 and 7 give 8. The Any check is needed
                        // because Max over an empty sequence of int throws.
                        var maxId = adc.IFSUserGroups.Select(w => new { maxId = w.IFSUserGroupId }).Any() ? adc.IFSUserGroups.Select(w => new { maxId = w.IFSUserGroupId }).Max(e => e.maxId) : 0;
                        maxId = maxId + 1;
                        // Any id the caller put on the model is overwritten.
                        model.IFSUserGroupId = maxId;
                        adc.IFSUserGroups.Add(model);
                        adc.SaveChanges();
                        return new ReturnValue() { IsSuccess = true };
                    }

                    // A clash in name, ignoring case, adds nothing and is reported only in the
                    // ReturnValue; ErrorMessage stays empty.
                    return new ReturnValue() { IsSuccess = false, ErrorMessage = "IFS group name is already exists." };
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                // Only EntityException is caught here; other exceptions reach the caller, and this
                // path also leaves ErrorMessage empty.
                return new ReturnValue() { IsSuccess = false, ErrorMessage = ex.Message };
            }
        }


        /// <summary>
        /// This method is used to update ifs user group
        /// </summary>
        public ReturnValue UpdateIfsUserGroup(IFSUserGroup model)
        {
            ErrorMessage = string.Empty;
            try
            {
                // A zero or negative id is rejected without opening a context.
                if (model.IFSUserGroupId > 0)
                {
                    using (var adc = new DBWelralinAppConfigEntities(ConnectionString))
                    {
                        // The group's own row is excluded, so saving it under its current name, or
                        // with only its case changed, is not treated as a duplicate.
                        if (!adc.IFSUserGroups.Any(e => e.IFSUserGroupName.ToLower() == model.IFSUserGroupName.ToLower() && e.IFSUserGroupId != model.IFSUserGroupId))
                        {
                            // Marking the passed entity Modified writes all its mapped columns, so
                            // the caller must send a fully populated group, not just the changed
                            // fields.
                            adc.Entry(model).State = EntityState.Modified;
                            adc.SaveChanges();
                            return new ReturnValue() { IsSuccess = true };
                        }

                        return new ReturnValue() { IsSuccess = false, ErrorMessage = "IFS group name is already exists." };
                    }
                }
                return new ReturnValue() { IsSuccess = false, ErrorMessage = "Invalid IFS group. Please check and try again" };

            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                // Unlike AddIfsUserGroup, the failure is recorded both in ErrorMessage and in the
                // ReturnValue.
                ErrorMessage = ex.Message;
                return new ReturnValue() { IsSuccess = false, ErrorMessage = ex.Message };
            }
        }

        /// <summary>
        /// Get IFS user group
        /// </summary>
        public IFSUserGroup GetIfsUserGroup(int groupId)
        {
            IFSUserGroup ifsUserGroup = null;
            ErrorMessage = string.Empty;
            try
            {
                // A zero or negative id returns null without a query, the same result as a missing
                // group.
                if (groupId > 0)
                {
                    using (var adc = new DBWelralinAppConfigEntities(ConnectionString))
                    {
                        // The entity is handed back after its context is disposed.
                        ifsUserGroup = adc.IFSUserGroups.FirstOrDefault(i => i.IFSUserGroupId == groupId);
                    }
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                ErrorMessage = ex.Message;
            }
            return ifsUserGroup;

        }
        /// <summary>
        /// Gets ifs user groups with the given active state
        /// </summary>
        public List<IFSUserGroup> GetIfsUserGroups(bool isActive)
        {
            List<IFSUserGroup> results = null;
            ErrorMessage = string.Empty;
            try
            {
                using (var adc = new DBWelralinAppConfigEntities(ConnectionString))
                {
                    // GroupActive is an integer flag: true matches 1 and false matches 0, and rows
                    // holding any other value are returned by neither call.
                    results = adc.IFSUserGroups.Where(i => i.GroupActive == (isActive ? 1 : 0)).ToList();
                    foreach (var ifsUserGroup in results)
                    {
                        // Names are trimmed in memory on the loaded entities. The stored values
                        // change only if these entities are later saved.
                        ifsUserGroup.IFSUserGroupName = ifsUserGroup.IFSUserGroupName.SafeTrim();
                    }
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                ErrorMessage = ex.Message;
            }
            return results;
        }

        /// <summary>
        /// Returns the groups linked to the given app, read through its IFSUserGroups navigation
        /// while the context is still open.
        /// </summary>
        public List<IFSUserGroup> GetIfsUserGroups(int appId, bool isActive)
        {
            List<IFSUserGroup> results = null;
            ErrorMessage = string.Empty;
            try
            {
                using (var adc = new DBWelralinAppConfigEntities(ConnectionString))
                {
                    var welralinApp = adc.AddoApps.FirstOrDefault(e => e.AddoAppId == appId);
                    // An unknown app gives an empty list, while a database failure leaves results
                    // null.
                    results = welralinApp?.IFSUserGroups.ToList() ?? new List<IFSUserGroup>();
                    foreach (var ifsUserGroup in results)
                    {
                        ifsUserGroup.IFSUserGroupName = ifsUserGroup.IFSUserGroupName.SafeTrim();
                    }
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                ErrorMessage = ex.Message;
            }
            return results;
        }
        /// <summary>
        /// Get ifs user groups based on appId
        /// </summary>
        public List<string> GetIfsUserGroupsForApp(int appId)
        {
            List<string> results = null;
            ErrorMessage = string.Empty;
            try
            {
                using (var adc = new DBWelralinAppConfigEntities(ConnectionString))
                {
                    // The projection, the app filter and Trim run as one database query. An app
                    // with no linked groups, or an unknown app, gives an empty list.
                    results = adc.IFSUserGroups.Select(e => new
                    {
                        e.IFSUserGroupName,
                        e.AddoApps
                    }).Where(e => e.AddoApps.Any(i => i.AddoAppId == appId)).Select(e => e.IFSUserGroupName.Trim()).ToList();
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                ErrorMessage = ex.Message;
            }
            return results;
        }
        /// <summary>
        /// Get ifs user group based on pageId
        /// </summary>
        public List<string> GetIfsUserGroupsForPage(long pageId)
        {
            List<string> results = null;
            ErrorMessage = string.Empty;
            try
            {
                using (var adc = new DBWelralinAppConfigEntities(ConnectionString))
                {
                    // An unknown page gives null rather than an empty list, unlike
                    // GetIfsUserGroupsForApp.
                    var welralinPage = adc.AddoPages.FirstOrDefault(e => e.AddoPageId == pageId);
                    // The Select runs in memory on the page's loaded group collection, so SafeTrim
                    // can be applied per name.
                    results = welralinPage?.IFSUserGroups.Select(e => e.IFSUserGroupName.SafeTrim()).ToList();
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                ErrorMessage = ex.Message;
            }
            return results;
        }

        /// <summary>
        /// Returns true when the last data call recorded no error and otherwise throws a plain
        /// Exception carrying ErrorMessage, so it never returns false.
        /// </summary>
        public bool CheckAndThrowException()
        {
            if (!string.IsNullOrEmpty(ErrorMessage))
                throw new Exception(ErrorMessage);
            return true;
        }

    }

}
