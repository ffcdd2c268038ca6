namespace BrariVan.Core.BOM.Library
{
    /// <summary>
    /// Loan status of a library item. The database stores only <see cref="In"/> and <see cref="Out"/>;
    /// <see cref="Overdue"/> is computed (out past the due date) and the pending values live only in
    /// memory between a check-in or check-out and the save that writes it.
    /// </summary>
    public enum ResourceAllocationStatus
    {
        /// <summary>On the shelf.</summary>
        In = 1,
        /// <summary>Lent to a user.</summary>
        Out = 2,
        /// <summary>Lent to a user and past its due date.</summary>
        Overdue = 3,
        /// <summary>Checked in, not saved yet.</summary>
        PendingIn = 4,
        /// <summary>Checked out, not saved yet.</summary>
        PendingOut = 5,
        /// <summary>Same value as <see cref="In"/>.</summary>
        Available = In,
        /// <summary>Same value as <see cref="Out"/>.</summary>
        CheckedOut = Out
    }
}
