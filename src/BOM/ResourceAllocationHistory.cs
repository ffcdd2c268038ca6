using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using BrariVan.Core.Security;

namespace BrariVan.Core.BOM.Library
{
    /// <summary>
    /// One loan of a library item: opened when the check-out is saved, closed (check-in date) when
    /// the check-in is saved.
    /// </summary>
    public class ResourceAllocationHistory : INotifyPropertyChanged
    {
        private int _id;
        private DateTime? _checkOutDate;
        private DateTime? _dueDate;
        private DateTime? _checkInDate;
        private UserInformation _allocatedToInformation;
        private string _user;
        private ResourceAllocation _parent;
        private string _comments;

        /// <summary>Raised when a property value changes.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Database id of the history row.</summary>
        public int Id
        {
            get { return _id; }
            set { Set(ref _id, value); }
        }

        /// <summary>When the item was checked out.</summary>
        public DateTime? CheckOutDate
        {
            get { return _checkOutDate; }
            set { Set(ref _checkOutDate, value); }
        }

        /// <summary>When the item was due back.</summary>
        public DateTime? DueDate
        {
            get { return _dueDate; }
            set { Set(ref _dueDate, value); }
        }

        /// <summary>When the item was checked in; null while the loan is open.</summary>
        public DateTime? CheckInDate
        {
            get { return _checkInDate; }
            set { Set(ref _checkInDate, value); }
        }

        /// <summary>The host user the item was lent to.</summary>
        public UserInformation AllocatedToInformation
        {
            get { return _allocatedToInformation; }
            set { Set(ref _allocatedToInformation, value); }
        }

        /// <summary>Name of the technician who made the check-out.</summary>
        public string User
        {
            get { return _user; }
            set { Set(ref _user, value); }
        }

        /// <summary>The item this loan belongs to.</summary>
        public ResourceAllocation Parent
        {
            get { return _parent; }
            set { Set(ref _parent, value); }
        }

        /// <summary>Comments on this loan.</summary>
        public string Comments
        {
            get { return _comments; }
            set { Set(ref _comments, value); }
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            field = value;
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// The loans of one library item, oldest first.
    /// </summary>
    public class ResourceAllocationHistoryCollection : BindingList<ResourceAllocationHistory>
    {
    }
}
