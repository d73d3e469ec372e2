/*
 * Models a customer folder as the root of a three-level tree: each subfolder becomes a SystemId,
 * and that system id's own subfolders become ResourceLib entries listing their files. Each child
 * gets a reference back to its owner as it is added. Selection and expansion changes are reported
 * through static callbacks shared by all instances. ItemColor turns red when any system id below
 * is incomplete. The list is an ObservableCollection, so additions notify bound views.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Media;

namespace Telbera.Cloud.General.Entities
{
    public class Customer
    {
        /// <summary>
        /// Leaves Title and Directory null; fill SystemidsList through AddSystemId or
        /// AddSystemIdRange so that owners get set.
        /// </summary>
        public Customer()
        {
            this.SystemidsList = new ObservableCollection<SystemId>();
        }
        /// <summary>
        /// Scans the disk at once. GetDirectories throws DirectoryNotFoundException when the folder
        /// does not exist, and it covers only direct subfolders.
        /// </summary>
        public Customer(DirectoryInfo directoryInfo)
        {
            this.SystemidsList = new ObservableCollection<SystemId>();
            this.Directory = directoryInfo;
            this.Title = directoryInfo.Name;
            //Read Available System ids folder in directory
            foreach (DirectoryInfo subDir in directoryInfo.GetDirectories())
            {
                this.AddSystemId(new SystemId(subDir));
            }
        }
        public string Title { get; set; }
        public ObservableCollection<SystemId> SystemidsList { get; private set; }
        public DirectoryInfo Directory { get; set; }
        /// <summary>
        /// No duplicate check: adding the same SystemId twice lists it twice. A system id taken
        /// from another customer stays in that customer's list while its owner becomes this one.
        /// </summary>
        public void AddSystemId(SystemId systemId)
        {
            this.SystemidsList.Add(systemId);
            systemId.CustomerOwner = this;
        }

        public void AddSystemIdRange(IEnumerable<SystemId> systemIds)
        {
            foreach (var systemId in systemIds)
            {
                this.SystemidsList.Add(systemId);
                systemId.CustomerOwner = this;
            }
        }
        
        /// <summary>
        /// Static, so one handler serves every customer; assigning a new one replaces any earlier
        /// handler.
        /// </summary>
        public static Action<Customer> OnCustomerFolderItemSelected;
        private bool _isSelected = false;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Firing only on a real change keeps repeated sets of the same value from raising
                // the callback again.
                if(this._isSelected != value)
                {
                    this._isSelected = value;
                    //InvokeAction selected methode
                    if (this._isSelected == true && OnCustomerFolderItemSelected != null)
                    {
                        OnCustomerFolderItemSelected(this);
                    }
                }
            }
        }

        public static Action<Customer> OnCustomerFolderItemExpanded;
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
                    if (OnCustomerFolderItemExpanded != null)
                    {
                        OnCustomerFolderItemExpanded(this);
                    }
                }
            }

        }

        /// <summary>
        /// Is all systemids complete
        /// </summary>
        public bool IsCompleteFileSet
        {
            get
            {
                // All returns true on an empty list, so a customer with no system ids counts as
                // complete and shows black.
                return this.SystemidsList.All(i => i.IsCompleteFileSet == true);
            }
        }

        public Brush ItemColor
        {
            get
            {
                // Recomputed on each read, which walks every system id and resource lib below; no
                // change notification is raised when the color would change.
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
