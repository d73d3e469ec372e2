/*
 * Describes one resource folder under a system id: the folder name serves as the version, and the
 * names of its files are recorded once at construction. IsCompleteFileSet compares that snapshot
 * with a static list of required file names, and ItemColor shows the result as red or black.
 * HasResourcesDll looks at the disk on every read instead, so the two can disagree if files change
 * after construction. Selection is reported through a static callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media;

namespace Telbera.Cloud.General.Entities
{
    public class ResourceLib
    {
        public ResourceLib()
        {
            ExistingFiles = new List<string>();
        }
        /// <summary>
        /// GetFiles lists only files directly in the folder, not in subfolders, and throws
        /// DirectoryNotFoundException if the folder is missing.
        /// </summary>
        public ResourceLib(DirectoryInfo directoryInfo)
        {
            this.ExistingFiles = new List<string>();
            this.Directory = directoryInfo;
            this.Version = directoryInfo.Name;
            foreach (FileInfo item in directoryInfo.GetFiles())
            {
                ExistingFiles.Add(item.Name);
            }
        }
        public static Action<ResourceLib> OnResourceFolderItemSelected = null;
        private bool _isSelected = false;
        public string Version { get; set; }
        public List<string> ExistingFiles { get; set; }
        public SystemId SystemidOwner { get; set; }
        public DirectoryInfo Directory { get; set; }
        #region QuickApp Permission Files

        /// <summary>
        /// Static and writable, so a change affects every instance; it equals the first entry of
        /// RequiredFiles.
        /// </summary>
        public static string AddoResourceFileName = "Telbera.Cloud.Apps.IxlaLix.dll";
        /// <summary>
        /// Nine names that every resource folder must hold for IsCompleteFileSet to be true.
        /// </summary>
        public static string[] RequiredFiles = new string[] {
                                                 "Telbera.Cloud.Apps.IxlaLix.dll",
                                                 "Ifs.Fnd.Core.dll",
                                                 "Ifs.Fnd.Data.dll",
                                                 "Ifs.Fnd.Buffer.dll",
                                                 "Ifs.Fnd.AccessProvider.dll",
                                                 "Ifs.Cloud.ObjectModel.dll",
                                                 "Ifs.Cloud.Scripting.dll",
						 "Newtonsoft.Json.dll",
						 "itextsharp.dll"
                                                 };

        #endregion
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if(this._isSelected != value)
                {
                    this._isSelected = value;
                    //InvokeAction selected methode
                    if(this._isSelected == true && OnResourceFolderItemSelected != null)
                    {
                        OnResourceFolderItemSelected(this);
                    }
                }
            }
        }

        public bool IsCompleteFileSet
        {
            get
            {
                // Except yields the required names missing from the snapshot, compared
                // case-sensitively, and extra files do not matter. For example, if one of the nine
                // names is absent, Except yields that name, Any is true and the result is false.
                return !RequiredFiles.Except(this.ExistingFiles).Any();
            }   
        }

        public bool HasResourcesDll
        {
            get
            {
                // Enumerates the folder on each read and needs an exact-case name match. It
                // returns false when Directory is null, as after the default constructor.
                if(this.Directory != null)
                    return this.Directory.EnumerateFiles().Any(i => i.Name == AddoResourceFileName);
                else
                    return false;
            }
        }
        

        public Brush ItemColor
        {
            get
            {
                return GetItemColor();
            }
        }

        Brush GetItemColor()
        {
            if (this.IsCompleteFileSet == false)
            {
                return System.Windows.Media.Brushes.Red;
            }
            else //Complete
            {
                return System.Windows.Media.Brushes.Black;
            }
        }

    }
}
