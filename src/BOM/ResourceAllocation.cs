using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using BrariVan.Core.Security;

namespace BrariVan.Core.BOM.Library
{
    /// <summary>
    /// A library item that is lent to users (checked out) and returned (checked in).
    /// </summary>
    /// <remarks>
    /// Every settable property raises <see cref="PropertyChanged"/> when its value changes. A change of
    /// the item's data marks it dirty; the lock state (<see cref="LockedBy"/>, <see cref="WasLocked"/>,
    /// <see cref="WasAlreadyLockedBySelf"/>) is not data and leaves <see cref="IsDirty"/> alone.
    /// </remarks>
    public class ResourceAllocation : INotifyPropertyChanged
    {
        private int _id;
        private string _name;
        private string _serialNumber;
        private string _assetTag;
        private string _comments;
        private ResourceAllocationStatus _status = ResourceAllocationStatus.In;
        private int? _allocatedToId;
        private UserInformation _allocatedToInformation;
        private DateTime? _checkOutDate;
        private DateTime? _dueDate;
        private string _lockedBy;
        private bool _wasLocked;
        private bool _wasAlreadyLockedBySelf;
        private bool _isDirty;
        private readonly ResourceAllocationHistoryCollection _history = new ResourceAllocationHistoryCollection();

        /// <summary>
        /// Initializes a new, unsaved item (Id 0, status In).
        /// </summary>
        public ResourceAllocation()
        {
        }

        /// <summary>Raised when a property value changes.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Database id; 0 until the item is first saved.</summary>
        public int Id
        {
            get { return _id; }
            set { SetData(ref _id, value); }
        }

        /// <summary>Item name.</summary>
        public string Name
        {
            get { return _name; }
            set { SetData(ref _name, value); }
        }

        /// <summary>Serial number.</summary>
        public string SerialNumber
        {
            get { return _serialNumber; }
            set { SetData(ref _serialNumber, value); }
        }

        /// <summary>Asset tag (asset number).</summary>
        public string AssetTag
        {
            get { return _assetTag; }
            set { SetData(ref _assetTag, value); }
        }

        /// <summary>Free comments.</summary>
        public string Comments
        {
            get { return _comments; }
            set { SetData(ref _comments, value); }
        }

        /// <summary>Loan status; an item out past its due date loads as <see cref="ResourceAllocationStatus.Overdue"/>.</summary>
        public ResourceAllocationStatus Status
        {
            get { return _status; }
            set { SetData(ref _status, value); }
        }

        /// <summary>
        /// Id of the host user the item is lent to, or null. Setting an id other than the one of
        /// <see cref="AllocatedToInformation"/> clears that information.
        /// </summary>
        public int? AllocatedToId
        {
            get { return _allocatedToId; }
            set
            {
                if (SetData(ref _allocatedToId, value) && _allocatedToInformation != null && _allocatedToInformation.Id != value)
                {
                    _allocatedToInformation = null;
                    OnPropertyChanged("AllocatedToInformation");
                }
            }
        }

        /// <summary>
        /// The host user the item is lent to, or null. Setting it also sets <see cref="AllocatedToId"/>.
        /// </summary>
        public UserInformation AllocatedToInformation
        {
            get { return _allocatedToInformation; }
            set
            {
                if (SetData(ref _allocatedToInformation, value))
                {
                    SetData(ref _allocatedToId, value == null ? (int?)null : value.Id, "AllocatedToId");
                }
            }
        }

        /// <summary>When the item was checked out, or null.</summary>
        public DateTime? CheckOutDate
        {
            get { return _checkOutDate; }
            set { SetData(ref _checkOutDate, value); }
        }

        /// <summary>When the item is due back, or null.</summary>
        public DateTime? DueDate
        {
            get { return _dueDate; }
            set { SetData(ref _dueDate, value); }
        }

        /// <summary>
        /// Name of another user who holds the item's lock; null when the lock is free or held by the
        /// user of the session that loaded or locked the item.
        /// </summary>
        public string LockedBy
        {
            get { return _lockedBy; }
            set { SetState(ref _lockedBy, value); }
        }

        /// <summary>True when the last lock attempt left the item locked by this user.</summary>
        public bool WasLocked
        {
            get { return _wasLocked; }
            set { SetState(ref _wasLocked, value); }
        }

        /// <summary>True when the last lock attempt found the item already locked by this user.</summary>
        public bool WasAlreadyLockedBySelf
        {
            get { return _wasAlreadyLockedBySelf; }
            set { SetState(ref _wasAlreadyLockedBySelf, value); }
        }

        /// <summary>Loan history, oldest first.</summary>
        public ResourceAllocationHistoryCollection History
        {
            get { return _history; }
        }

        /// <summary>True when data changed since the item was loaded or last saved.</summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set { SetState(ref _isDirty, value); }
        }

        /// <summary>
        /// Turns a pending status into the one it leads to: PendingOut becomes Out and PendingIn becomes
        /// In. Leaves <see cref="IsDirty"/> as it was, since the saved status is already the final one.
        /// </summary>
        public void ReleasePendingStatus()
        {
            bool wasDirty = _isDirty;
            if (_status == ResourceAllocationStatus.PendingOut)
            {
                Status = ResourceAllocationStatus.Out;
            }
            else if (_status == ResourceAllocationStatus.PendingIn)
            {
                Status = ResourceAllocationStatus.In;
            }
            IsDirty = wasDirty;
        }

        /// <summary>Returns the item name.</summary>
        public override string ToString()
        {
            return _name ?? string.Empty;
        }

        /// <summary>Raises <see cref="PropertyChanged"/>.</summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private bool SetData<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            OnPropertyChanged(propertyName);
            IsDirty = true;
            return true;
        }

        private bool SetState<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
