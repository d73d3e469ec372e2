/*
 * Reads and changes users and their role links in the identity tables. Each method opens its own
 * database context from ConnectionString, works inside it and disposes it, so calls share no state
 * except ConnectionString and ErrorMessage. The read methods clear ErrorMessage first and, on an
 * EntityException, set it and return an empty list or item; the write methods report through a
 * ReturnValue with IsSuccess and an error message. On writes, a "User" type with the risk library
 * enabled is stored with RoleId "3"; on reads, role id "3" is reported as "2" and the role name
 * "SuperUser" as "User".
 */
using Telbera.Cloud.General.Collection;
using Telbera.Cloud.General.Models.DB;
using System;
using System.Collections.Generic;
using System.Data.Entity.Core;
using System.Linq;

namespace Telbera.Cloud.General.Models.EntityManager
{
    public class CustomUserManager
    {
        /// <summary>
        /// Passed unchanged to every context this class opens; it is readonly, and the
        /// parameterless constructor leaves it null.
        /// </summary>
        public readonly string ConnectionString;
        /// <summary>
        /// Only the three read methods set this: they clear it at the start and fill it with the
        /// exception message when a database call fails. The write methods leave it as it was.
        /// </summary>
        public string ErrorMessage { get; set; }

        public CustomUserManager()
        {
        }

        public CustomUserManager(string connectionString)
        {
            ConnectionString = connectionString;
        }
        /// <summary>
        /// list all user in Database
        /// </summary>
        /// <returns></returns>
        public List<WelralinUserItem> GetUserList()
        {
            this.ErrorMessage = string.Empty;
            List<WelralinUserItem> userList = new List<WelralinUserItem>();
            try
            {               

                using (DBWelralinAppConfigEntities context = new DBWelralinAppConfigEntities(this.ConnectionString))
                {
                    // Each user costs up to two more queries, one for a role row and one for its
                    // role; only the first role row found is used, so a user with several roles
                    // shows just one.
                    foreach (var user in context.AspNetUsers)
                    {
                        var userRole = context.AspNetUserRoles.FirstOrDefault(a => a.UserId == user.Id);
                        // If the user has no role row, userRole is null and the user is listed
                        // without a type name.
                        var role = userRole == null ? null : context.AspNetRoles.FirstOrDefault(rl => rl.Id == userRole.RoleId);
                        // Example: role "SuperUser" is listed as "User", while role "Admin" stays
                        // "Admin"; a user with no role gets a null UserTypeName.
                        userList.Add(new WelralinUserItem
                        {
                            WelralinUserId = user.Id,
                            Email = user.Email.Trim(),
                            FirstName = user.FirstName,
                            LastName = user.LastName,
                            UserTypeName = role == null ? null : (role.Name == "SuperUser" ? "User" : role.Name)
                        });
                    }
                }
                return userList;
            }
            catch (EntityException ex)
            {
                // A failure drops the users collected so far and returns an empty list, so callers
                // must check ErrorMessage to tell a failure from an empty table.
                userList = new List<WelralinUserItem>();
                this.ErrorMessage = ex.Message;
                return userList;
            }
        }
        /// <summary>
        /// list all User Types from Database
        /// </summary>
        /// <returns></returns>
        public List<WelralinUserItem> GetUserTypeList()
        {
            this.ErrorMessage = string.Empty;
            List<WelralinUserItem> welralinUserTypeList = new List<WelralinUserItem>();
            try
            {
                using (DBWelralinAppConfigEntities context = new DBWelralinAppConfigEntities(this.ConnectionString))
                {
                    // Roles named "SuperUser" or "Admin*" are left out, and the filter runs as
                    // part of the database query.
                    foreach (var usertype in context.AspNetRoles.Where(x => x.Name != "SuperUser" && x.Name != "Admin*"))
                    {
                        // Only UserTypeId and UserTypeName are filled; the other fields keep their
                        // defaults.
                        welralinUserTypeList.Add(new WelralinUserItem
                        {
                            UserTypeId = usertype.Id,
                            UserTypeName = usertype.Name
                        });
                    }
                }
                return welralinUserTypeList;
            }
            catch (EntityException ex)
            {
                welralinUserTypeList = new List<WelralinUserItem>();
                this.ErrorMessage = ex.Message;
                return welralinUserTypeList;
            }
        }
        /// <summary>
        /// get User from Database
        /// </summary>
        /// <returns></returns>
        public WelralinUserItem GetUSerDetails(string userId)
        {
            this.ErrorMessage = string.Empty;
            WelralinUserItem welralinUser = new WelralinUserItem();
            try
            {
                using (DBWelralinAppConfigEntities context = new DBWelralinAppConfigEntities(this.ConnectionString))
                {
                    // The projection to an anonymous type reads only the listed columns instead of
                    // the whole user row.
                    var user = context.AspNetUsers.Where(user1 => user1.Id == userId).Select(user2 => new
                    {
                        user2.Id,
                        user2.FirstName,
                        user2.LastName,
                        user2.UserName,
                        user2.Email,
                        user2.RiskLibraryEnable
                    }).FirstOrDefault();
                    // An unknown userId leaves userRole and role null, so the empty item is
                    // returned.
                    var userRole = user == null ? null : context.AspNetUserRoles.FirstOrDefault(userrole => userrole.UserId == user.Id);
                    var role = userRole == null ? null : context.AspNetRoles.FirstOrDefault(i => i.Id == userRole.RoleId);

                    // A user found with no matching role is treated like an unknown id and gets
                    // the empty item.
                    if (user != null && role != null)
                    {
                        // Role id "3" is reported as "2" and role name "SuperUser" as "User"; any
                        // other id or name passes through unchanged. WelralinUserId is taken from
                        // the argument, not from the row.
                        return new WelralinUserItem
                        {
                            WelralinUserId = userId,
                            Email = user.Email.Trim(),
                            FirstName = user.FirstName,
                            LastName = user.LastName,
                            UserTypeId = role.Id == "3" ? "2" : role.Id,
                            UserTypeName = role.Name == "SuperUser" ? "User" : role.Name,
                            RiskLibrary = user.RiskLibraryEnable
                        };
                    }
                }
            }
            catch (EntityException ex)
            {
                // On failure the same empty item is returned as for an unknown id; only
                // ErrorMessage tells the two apart.
                this.ErrorMessage = ex.Message;
                return welralinUser;
            }
            return welralinUser;
        }
        /// <summary>
        /// Add User to Database
        /// </summary>
        /// <returns></returns>
        public ReturnValue AddCustomUser(WelralinUserItem model)
        {
            try
            {
                
                using (DBWelralinAppConfigEntities context = new DBWelralinAppConfigEntities(this.ConnectionString))
                {
                    // Looks up the role by name and the user by id. The user row must already
                    // exist, because this method only sets its names and flag and adds a role
                    // link.
                    var userType = context.AspNetRoles.FirstOrDefault(x => x.Name == model.UserTypeName);
                    var userIntegration = context.AspNetUsers.FirstOrDefault(x => x.Id == model.WelralinUserId);
                    // An "Admin" type always gets the risk library enabled, whatever
                    // model.RiskLibrary says.
                    if(userType.Name == "Admin")
                    {
                        userIntegration.RiskLibraryEnable = true;
                    }
                    else
                    {
                        userIntegration.RiskLibraryEnable = model.RiskLibrary;
                    }
                    userIntegration.FirstName = model.FirstName;
                    userIntegration.LastName = model.LastName;
                    // Each call adds a new role row with a fresh GUID as UserRoleId and leaves
                    // existing role rows in place, so calling it twice gives the user two role
                    // rows.
                    AspNetUserRole welralinUser = new AspNetUserRole
                    {
                        UserRoleId = Guid.NewGuid().ToString(),
                        UserId = model.WelralinUserId
                    };
                    // Example: "User" with RiskLibrary true stores "3", and "User" with
                    // RiskLibrary false stores the User role's own id. "Admin" stores the Admin
                    // role id, since its flag is forced on but the name check fails.
                    if(userType.Name == "User" && userIntegration.RiskLibraryEnable)
                    {
                        welralinUser.RoleId = "3";
                    }
                    else
                    {
                        welralinUser.RoleId = userType.Id;
                    }                    
                    context.AspNetUserRoles.Add(welralinUser);
                    // The user changes and the new role row are written together by this single
                    // SaveChanges.
                    context.SaveChanges();

                }
                return new ReturnValue
                {
                    IsSuccess = true
                };
            }
            catch (EntityException ex)
            {
                return new ReturnValue
                {
                    IsSuccess = false,
                    ErrorMessage = ex.Message
                };
            }
        }
        /// <summary>
        /// Update User in Database
        /// </summary>
        /// <returns></returns>
        public ReturnValue UpdateUser(WelralinUserItem model)
        {
            try
            {
                using (DBWelralinAppConfigEntities context = new DBWelralinAppConfigEntities(this.ConnectionString))
                {
                    // A null id is rejected here; an empty string still goes to the lookup below.
                    if (model.WelralinUserId != null)
                    {
                        AspNetUser user = context.AspNetUsers.FirstOrDefault(e => e.Id == model.WelralinUserId);
                        if (user == null)
                        {
                            return new ReturnValue
                            {
                                IsSuccess = false,
                                ErrorMessage = "Invalid User Details"
                            };
                        }
                        user.FirstName = model.FirstName;
                        user.LastName = model.LastName;
                        // Unlike AddCustomUser, the flag is taken from the model for every type,
                        // "Admin" included.
                        user.RiskLibraryEnable = model.RiskLibrary;
                        var userType = context.AspNetRoles.FirstOrDefault(x => x.Name == model.UserTypeName);
                        // Changes only the first role row; the user must already have one, or an
                        // error is returned.
                        var userrole = context.AspNetUserRoles.FirstOrDefault(e => e.UserId == user.Id);
                        // Returning here means the name and flag changes above are never saved,
                        // because SaveChanges is not reached and the context is then disposed.
                        if (userType == null || userrole == null)
                        {
                            return new ReturnValue
                            {
                                IsSuccess = false,
                                ErrorMessage = "Invalid User Details"
                            };
                        }
                        // Same RoleId rule as AddCustomUser: "User" with the flag set stores "3",
                        // and any other type stores its own role id.
                        if (userType.Name == "User" && user.RiskLibraryEnable)
                        {
                            userrole.RoleId = "3";
                        }
                        else
                        {
                            userrole.RoleId = userType.Id;
                        }
                        context.SaveChanges();
                        return new ReturnValue
                        {
                            IsSuccess = true
                        };

                    }
                    return new ReturnValue
                    {
                        IsSuccess = false,
                        ErrorMessage = "Invalid User Details"
                    };
                }
            }
            catch (EntityException ex)
            {
                return new ReturnValue
                {
                    IsSuccess = false,
                    ErrorMessage = ex.Message
                };
            }
        }
        /// <summary>
        /// Deletes the user with model.WelralinUserId together with every role row for that user.
        /// </summary>
        public ReturnValue UserDelete(WelralinUserItem model)
        {
            try
            {
                using (DBWelralinAppConfigEntities context = new DBWelralinAppConfigEntities(this.ConnectionString))
                {
                    // Both null and empty ids are rejected here, which is stricter than the
                    // null-only check in UpdateUser.
                    if (!string.IsNullOrEmpty(model.WelralinUserId))
                    {
                        AspNetUser user = context.AspNetUsers.FirstOrDefault(e => e.Id == model.WelralinUserId);
                        var welralinRole = context.AspNetUserRoles.Where(x => x.UserId == user.Id).ToList();
                        // The user and its role rows are removed together by one SaveChanges. Other
                        // rows that reference the user, such as claims and logins, are not removed
                        // here.
                        context.AspNetUsers.Remove(user);
                        context.AspNetUserRoles.RemoveRange(welralinRole);
                        context.SaveChanges();
                        return new ReturnValue
                        {
                            IsSuccess = true
                        };

                    }
                    return new ReturnValue
                    {
                        IsSuccess = false,
                        ErrorMessage = "Invalid User Details"
                    };
                }
            }
            catch (EntityException ex)
            {
                return new ReturnValue
                {
                    IsSuccess = false,
                    ErrorMessage = ex.Message
                };
            }
        }
    }
}
