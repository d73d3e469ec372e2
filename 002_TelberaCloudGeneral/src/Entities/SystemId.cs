/*
 * Models a system id folder in the middle of the customer tree: its subfolders become ResourceLib
 * children, and a certificate file named after the folder sits inside it. The Directory setter
 * derives that certificate path from Title, so Title must be set before Directory. Once a
 * directory is known, the Certificate setter passes each assigned value to
 * CertificateHelper.SaveCertificate. Completeness needs both a certificate and complete resource
 * libs, and selection and expansion are reported through static callbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Media;

namespace Telbera.Cloud.General.Entities
{
    public class SystemId
    {
        /// <summary>
        /// Leaves Title, Directory and the certificate path null; setting Directory before Title
        /// makes Path.Combine throw ArgumentNullException.
        /// </summary>
        public SystemId()
        {
            this.ResourcesList = new ObservableCollection<ResourceLib>();
        }
        public SystemId(DirectoryInfo directoryInfo)
        {
            this.ResourcesList = new ObservableCollection<ResourceLib>();
            // Title has to come first because the Directory setter on the next line builds the
            // certificate path from it.
            this.Title = directoryInfo.Name;
            this.Directory = directoryInfo;
            //Read Available resources lib folder in directory
            foreach (DirectoryInfo subDir in directoryInfo.GetDirectories())
            {
                this.AddResourceLib(new ResourceLib(subDir));
            }
            // For example, a folder named S1 gives the path S1.xml inside that folder. Without
            // that file, Certificate stays null and the system id counts as incomplete.
            if (File.Exists(_certificateConfigPath))
            {
                // Assigning through the property runs its setter, which, since Directory is set,
                // hands the value just read back to SaveCertificate for the same path.
                this.Certificate = CertificateHelper.ReadCertificate(this._certificateConfigPath);
            }
        }
        public string Title { get; set; }
        private CertificateConfiguration _certificate;
        public CertificateConfiguration Certificate
        {
            get
            {
                return _certificate;
            }
            set
            {
                this._certificate = value;
                // With no Directory, as after the default constructor, the value is only stored.
                if (this.Directory != null)
                {
                    // Called on every assignment, null included, with no check that the value
                    // changed.
                    CertificateHelper.SaveCertificate(this._certificate, this._certificateConfigPath);
                }
            }
        }
        public Customer CustomerOwner { get; set; }
        public ObservableCollection<ResourceLib> ResourcesList { get; private set; }
        
        private DirectoryInfo _directory;
        private string _certificateConfigPath;
        public DirectoryInfo Directory
        {
            get
            {
                return _directory;
            }
            set
            {
                this._directory = value;
                // A null value throws NullReferenceException on FullName, and a later Title change
                // does not update the path.
                this._certificateConfigPath = Path.Combine(_directory.FullName, Title) + ".xml";
            }
        }
        /// <summary>
        /// No duplicate check, and the lib's owner is overwritten even if the lib is still in
        /// another system id's list.
        /// </summary>
        public void AddResourceLib(ResourceLib resourceLib)
        {
            this.ResourcesList.Add(resourceLib);
            resourceLib.SystemidOwner = this;
        }

        public void AddResourceLibRange(IEnumerable<ResourceLib> resourceLibs)
        {
            foreach(var lib in resourceLibs)
            {
                this.ResourcesList.Add(lib);
                lib.SystemidOwner = this;
            }
        }

        public static Action<SystemId> OnSystemidFolderItemSelected;
        private bool _isSelected = false;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (this._isSelected != value)
                {
                    this._isSelected = value;
                    //InvokeAction selected methode
                    if (this._isSelected == true && OnSystemidFolderItemSelected != null)
                    {
                        OnSystemidFolderItemSelected(this);
                    }
                }
            }
        }

        public static Action<SystemId> OnSystemidFolderItemExpanded;
        private bool _isExpanded = false;
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                if (this._isExpanded != value)
                {
                    this._isExpanded = value;
                    //InvokeAction expanded methode
                    if (OnSystemidFolderItemExpanded != null)
                    {
                        OnSystemidFolderItemExpanded(this);
                    }
                }
            }
        }

        /// <summary>
        /// Has a certificate and all Resources lib directories contain their files
        /// </summary>
        public bool IsCompleteFileSet
        {
            get
            {
                // With a certificate and no resource libs, All returns true and the system id
                // counts as complete; a missing certificate here also turns the owning customer
                // red.
                return Certificate != null && this.ResourcesList.All(i => i.IsCompleteFileSet == true);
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
