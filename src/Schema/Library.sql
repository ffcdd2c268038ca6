-- Library add-in schema (PostgreSQL 15): statuses, items, loan history, the browse view and the label
-- texts of the add-in. Needs the host's tables (users, labels). Idempotent: tables are created when
-- missing, the view is recreated and the status and label rows are upserted.

CREATE TABLE IF NOT EXISTS "LibraryStatus" (
    STATUS_ID integer PRIMARY KEY,
    STATUS    text NOT NULL
);

INSERT INTO "LibraryStatus" (STATUS_ID, STATUS) VALUES
    (1, 'Available'),
    (2, 'Checked Out'),
    (3, 'Overdue'),
    (4, 'Pending In'),
    (5, 'Pending Out')
ON CONFLICT (STATUS_ID) DO UPDATE SET STATUS = EXCLUDED.STATUS;

-- Items. STATUS_ID holds 1 (In) or 2 (Out) only: Overdue is computed, pending statuses are never saved.
-- LOCKED_BY is the user name holding the edit lock, NULL when free.
CREATE TABLE IF NOT EXISTS "Library" (
    LIB_ID         serial PRIMARY KEY,
    ITEM           text,
    SERIAL_NUMBER  text,
    ASSET_TAG      text,
    COMMENTS       text,
    STATUS_ID      integer NOT NULL DEFAULT 1 REFERENCES "LibraryStatus" (STATUS_ID) CHECK (STATUS_ID IN (1, 2)),
    ALLOCATED_TO   integer REFERENCES users (user_id) ON DELETE SET NULL,
    CHECK_OUT_DATE timestamp,
    DUE_DATE       timestamp,
    LOCKED_BY      text
);

-- Loans: a row is opened (CHECK_IN_DATE NULL) when a check-out is saved and closed when the check-in is.
CREATE TABLE IF NOT EXISTS "LibHist" (
    LIB_HIST_ID    serial PRIMARY KEY,
    LIB_ID         integer NOT NULL REFERENCES "Library" (LIB_ID) ON DELETE CASCADE,
    ALLOCATED_TO   integer REFERENCES users (user_id) ON DELETE SET NULL,
    TECHNICIAN     text,
    CHECK_OUT_DATE timestamp NOT NULL,
    DUE_DATE       timestamp,
    CHECK_IN_DATE  timestamp,
    COMMENTS       text
);

CREATE INDEX IF NOT EXISTS "LibHist_LIB_ID" ON "LibHist" (LIB_ID);

-- The explorer's rows. Overdue (3) = Out with a due date before today. Only a lock held by another user
-- than the reader (the session setting brarivan.user_name) counts against modify and delete.
DROP VIEW IF EXISTS vLibraryBrowse;
CREATE VIEW vLibraryBrowse AS
SELECT l.LIB_ID                                   AS "LIB_ID",
       coalesce(l.ITEM, '')                       AS "ITEM",
       l.SERIAL_NUMBER                            AS "SERIAL_NUMBER",
       l.ASSET_TAG                                AS "ASSET_TAG",
       s.STATUS                                   AS "STATUS",
       l.COMPUTED_STATUS_ID                       AS "ComputedLibraryStatusId",
       u.user_name                                AS "ALLOCATED_TO",
       u.phone_ext                                AS "PHONE_EXT",
       l.CHECK_OUT_DATE                           AS "CHECK_OUT_DATE",
       l.DUE_DATE                                 AS "DUE_DATE",
       (l.STATUS_ID = 1 AND l.FREE_FOR_READER)    AS "PermitDelete",
       l.FREE_FOR_READER                          AS "PermitModify",
       l.LOCKED_BY                                AS "SessionId"
FROM (SELECT i.*,
             CASE WHEN i.STATUS_ID = 2 AND i.DUE_DATE < CURRENT_DATE THEN 3 ELSE i.STATUS_ID END AS COMPUTED_STATUS_ID,
             (i.LOCKED_BY IS NULL OR i.LOCKED_BY IS NOT DISTINCT FROM current_setting('brarivan.user_name', true)) AS FREE_FOR_READER
      FROM "Library" i) l
JOIN "LibraryStatus" s ON s.STATUS_ID = l.COMPUTED_STATUS_ID
LEFT JOIN users u ON u.user_id = l.ALLOCATED_TO;

-- Texts of the label ids the add-in shows. {0}/{1} are filled by the add-in's String.Format calls.
INSERT INTO labels (label_id, label_text) VALUES
    -- module, menus, common commands
    (1365, 'Library'),
    (545,  'Library'),
    (513,  'File'),
    (520,  'New'),
    (524,  'Close'),
    (526,  'Delete'),
    (549,  'Save'),
    (550,  'Save and Close'),
    (515,  'View'),
    (534,  'Toolbars'),
    (535,  'Standard'),
    (4735, 'Tabs'),
    (519,  'Actions'),
    (518,  'Help'),
    (547,  'BrariVan Help'),
    (548,  'About'),
    (536,  'Search...'),
    (1882, 'Open'),
    (3852, 'Print Report'),
    (568,  'Open'),
    (569,  'Print'),
    (571,  'Delete'),
    (584,  'Help'),
    (3330, 'Library Item'),
    (3331, 'Check Out'),
    (3332, 'Check In'),
    (3333, 'Check Out'),
    (3334, 'Check In'),
    (3335, 'Library Items'),
    -- navigation bar
    (427,  'Tasks'),
    (3754, 'See Also'),
    (3336, 'New Library Item'),
    (3337, 'Open Library Item'),
    (3338, 'Delete Library Item'),
    (3339, 'Check Out Library Item'),
    (3340, 'Check In Library Item'),
    (3341, 'Library Items'),
    (3342, 'Users'),
    (3343, 'Master Items'),
    -- editor
    (3372, 'Library Item'),
    (3344, 'Library Item Name:'),
    (3345, 'Serial Number:'),
    (3346, 'Asset Number:'),
    (3347, 'Status:'),
    (3348, 'Available'),
    (3349, 'Checked Out'),
    (3350, 'Overdue'),
    (8883, 'Pending In'),
    (8884, 'Pending Out'),
    (3351, 'Comments'),
    (3352, 'Comments:'),
    (3353, 'General'),
    (3363, 'History'),
    (8885, 'Library Item Locked'),
    (8886, 'The library item ''{0}'' is being edited by {1}. It is opened read-only.'),
    -- open
    (797,  'Open Many Items'),
    (798,  'You selected {0} items. Each one opens in its own window. Do you want to continue?'),
    -- delete
    (3040, 'Delete Confirmation'),
    (1903, 'Do you want to delete the library item ''{0}''?'),
    (3041, 'Do you want to delete {0}?'),
    (3662, 'the selected library items'),
    (3659, E'The following items could not be processed: they are not in the right status, are locked by another user or no longer exist:\n{0}'),
    (8880, E'The following items are being edited by another user and were not deleted:\n{0}'),
    (8882, 'Some library items were not deleted'),
    -- check out
    (4994, 'Check Out Confirmation'),
    (4995, 'Do you want to check out the selected library item?'),
    (3663, 'Checking Out Many Items'),
    (3664, 'You selected {0} items to check out. Each one opens in its own window. Do you want to continue?'),
    (8878, E'Another user took these items while the check-out was running; they were not checked out:\n{0}'),
    (3658, 'Some library items were not checked out'),
    -- check in
    (3366, 'Check In Confirmation'),
    (3367, 'Do you want to check in the selected library items?'),
    (8879, E'The following items are open for editing and were not checked in:\n{0}'),
    (8881, 'Some library items were not checked in'),
    -- search dialog
    (3665, 'Search Library'),
    (3666, 'Search for:'),
    (3667, 'Search in:'),
    (3668, 'Search'),
    (3669, 'New'),
    (3670, 'Results:'),
    (3671, 'Help'),
    (3672, 'Open'),
    (3673, 'Cancel')
ON CONFLICT (label_id) DO UPDATE SET label_text = EXCLUDED.label_text;
