-- Schema of the Pro-mode user store that UserManager reads and writes (MySQL / MariaDB).
-- Load it into the database named by the connection string in Properties.Settings
-- (CometConnectionString), e.g. `mariadb comet < comet.sql`. Safe to load again.

-- One row per Pro user. The remaining uses are available_count - used_count.
CREATE TABLE IF NOT EXISTS users (
    id              INT AUTO_INCREMENT PRIMARY KEY,
    name            VARCHAR(64)  NOT NULL UNIQUE,
    password        CHAR(64)     NOT NULL,          -- SHA2(password, 256), hex
    used_count      INT          NOT NULL DEFAULT 0, -- uses spent (UpdateUserCounts)
    available_count INT          NOT NULL DEFAULT 0, -- uses granted in all, bonuses included
    inviter_id      INT          NULL               -- the user who brought this one in
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Bonus uses: a user's first counted use (FromUserIdIntoBonus) earns its inviter one row,
-- once per invited user. UpdateBonusStatus adds the earned rows (status 0) to the inviter's
-- available_count and marks them added (status 1).
CREATE TABLE IF NOT EXISTS bonus (
    id           INT AUTO_INCREMENT PRIMARY KEY,
    user_id      INT     NOT NULL,          -- who gets the bonus
    from_user_id INT     NOT NULL UNIQUE,   -- whose use earned it
    count        INT     NOT NULL DEFAULT 10,
    status       TINYINT NOT NULL DEFAULT 0,
    KEY (user_id, status)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
