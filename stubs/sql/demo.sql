-- Stand-in for the host's demo data: users, their operations, master items and library items.
-- Every load deletes the demo rows and inserts them again with identities restarted, so item ids are
-- 1..7 and user ids 1..3 (admin, tech, guest) after each load.
TRUNCATE "LibHist", "Library", user_operations, users, master_items RESTART IDENTITY CASCADE;

INSERT INTO users (user_name, phone_ext, is_admin) VALUES
    ('admin', '100', true),
    ('tech',  '210', false),
    ('guest', '300', false);

INSERT INTO user_operations (user_name, operation) VALUES
    ('tech', 'Library.View'),
    ('tech', 'Library.Add'),
    ('tech', 'Library.Modify');

INSERT INTO master_items (name, description) VALUES
    ('Laptop 14"',           'Portable computer for field work'),
    ('Projector',            'Meeting room projector with HDMI cable'),
    ('Network Cable Tester', 'RJ45 and coax tester'),
    ('USB Install Drive',    'Bootable installation media'),
    ('Conference Phone',     'Speaker phone for conference calls');

INSERT INTO "Library" (ITEM, SERIAL_NUMBER, ASSET_TAG, COMMENTS, STATUS_ID) VALUES
    ('Laptop 14"',           'LT-1001', 'A-0001', 'Spare laptop for visitors', 1),
    ('Projector',            'PJ-2001', 'A-0002', NULL, 1),
    ('Network Cable Tester', 'NT-3001', 'A-0003', 'Batteries in the case', 1),
    ('USB Install Drive',    'UD-4001', 'A-0004', NULL, 1),
    ('Conference Phone',     'CP-5001', 'A-0005', NULL, 1);

-- Out to tech, due in the future.
INSERT INTO "Library" (ITEM, SERIAL_NUMBER, ASSET_TAG, COMMENTS, STATUS_ID, ALLOCATED_TO, CHECK_OUT_DATE, DUE_DATE)
SELECT 'Laptop 15"', 'LT-1002', 'A-0006', 'Docking station included', 2, user_id,
       date_trunc('minute', LOCALTIMESTAMP) - interval '3 days', CURRENT_DATE + 11
FROM users WHERE user_name = 'tech';

-- Out to guest, past its due date (reads as Overdue).
INSERT INTO "Library" (ITEM, SERIAL_NUMBER, ASSET_TAG, COMMENTS, STATUS_ID, ALLOCATED_TO, CHECK_OUT_DATE, DUE_DATE)
SELECT 'Digital Camera', 'DC-6001', 'A-0007', NULL, 2, user_id,
       date_trunc('minute', LOCALTIMESTAMP) - interval '20 days', CURRENT_DATE - 5
FROM users WHERE user_name = 'guest';

-- Open loans of the two items that are out, made by admin.
INSERT INTO "LibHist" (LIB_ID, ALLOCATED_TO, TECHNICIAN, CHECK_OUT_DATE, DUE_DATE)
SELECT LIB_ID, ALLOCATED_TO, 'admin', CHECK_OUT_DATE, DUE_DATE FROM "Library" WHERE STATUS_ID = 2 ORDER BY LIB_ID;

-- A finished loan of the projector.
INSERT INTO "LibHist" (LIB_ID, ALLOCATED_TO, TECHNICIAN, CHECK_OUT_DATE, DUE_DATE, CHECK_IN_DATE)
SELECT 2, user_id, 'admin', date_trunc('minute', LOCALTIMESTAMP) - interval '40 days', CURRENT_DATE - 33,
       date_trunc('minute', LOCALTIMESTAMP) - interval '34 days'
FROM users WHERE user_name = 'tech';
