-- Stand-in for the host program's own tables: users (with granted operations), master items and the
-- label texts shown through the localizer. Idempotent: loading it again keeps tables and rows.
CREATE TABLE IF NOT EXISTS users (
    user_id   serial PRIMARY KEY,
    user_name text NOT NULL UNIQUE,
    phone_ext text,
    is_admin  boolean NOT NULL DEFAULT false
);

CREATE TABLE IF NOT EXISTS user_operations (
    user_name text NOT NULL REFERENCES users (user_name) ON UPDATE CASCADE ON DELETE CASCADE,
    operation text NOT NULL,
    PRIMARY KEY (user_name, operation)
);

CREATE TABLE IF NOT EXISTS master_items (
    item_id     serial PRIMARY KEY,
    name        text NOT NULL,
    description text
);

CREATE TABLE IF NOT EXISTS labels (
    label_id   integer PRIMARY KEY,
    label_text text NOT NULL
);
