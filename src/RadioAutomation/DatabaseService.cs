/*
 * Keeps a radio station's advertisement schedule, its play history and a single row of planner
 * settings in a SQLite database file. Each method opens its own short-lived connection from the
 * stored connection string, runs one command and closes the connection, so the methods share no
 * state beyond that string. Initialize must run before anything else, because it creates the
 * tables and seeds the settings row with Id 1, which every settings read and update targets.
 * Advertisements are identified everywhere by their file path, and play history is linked to them
 * by looking up the row Id from that path at insert and query time.
 */
using System;
using System.Collections.Generic;
using RadioAutomation.Models;

namespace RadioAutomation
{
    public class DatabaseService
    {
        private readonly string _dbPath;
        private readonly string _connectionString;

        /// <summary>
        /// The path is resolved against the application's base directory, so the database sits
        /// beside the executable whatever the current working directory is. Nothing is opened here;
        /// under Microsoft.Data.Sqlite's default mode the file is created on the first Open.
        /// </summary>
        public DatabaseService(string databaseFileName)
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            _dbPath = System.IO.Path.Combine(baseDir, databaseFileName);
            _connectionString = $"Data Source={_dbPath}";
        }

        /// <summary>
        /// Can be called on every start: IF NOT EXISTS leaves existing tables alone, and INSERT OR
        /// IGNORE only seeds the settings row when Id 1 is absent, so saved settings are never
        /// reset. The CHECK (Id = 1) constraint limits PlannerSettings to that single row. The
        /// seeded defaults are 3 advertisements before and 3 after, empty folders and jingles, and
        /// every flag off. All statements are sent in one command text and run by a single
        /// ExecuteNonQuery.
        /// </summary>
        public void Initialize()
        {
            using var con = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
            con.Open();

            var cmd = con.CreateCommand();
            cmd.CommandText = @"
CREATE TABLE IF NOT EXISTS ReclameItem (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    FilePath TEXT NOT NULL UNIQUE,
    MaxPerDag INTEGER,
    VanDatum TEXT,
    TotDatum TEXT,
    Maandag INTEGER,
    Dinsdag INTEGER,
    Woensdag INTEGER,
    Donderdag INTEGER,
    Vrijdag INTEGER,
    Zaterdag INTEGER,
    Zondag INTEGER,
    Uren TEXT
);

CREATE TABLE IF NOT EXISTS PlayHistory (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    ReclameItemId INTEGER,
    PlayDate TEXT,
    PlayHour INTEGER
);

CREATE TABLE IF NOT EXISTS PlannerSettings (
    Id INTEGER PRIMARY KEY CHECK (Id = 1),
    SlimAanvullen INTEGER,
    ReclameVoor INTEGER,
    ReclameNa INTEGER,
    NieuwsMap TEXT,
    OutputMap TEXT,

    BeginJingle TEXT,
    BeginJingleEnabled INTEGER,

    VoorNieuwsJingle TEXT,
    VoorNieuwsJingleEnabled INTEGER,

    NaNieuwsJingle TEXT,
    NaNieuwsJingleEnabled INTEGER,

    EindJingle TEXT,
    EindJingleEnabled INTEGER,
    PlannerEnabled INTEGER
);

INSERT OR IGNORE INTO PlannerSettings
(Id, SlimAanvullen, ReclameVoor, ReclameNa, NieuwsMap, OutputMap,
 BeginJingle, BeginJingleEnabled,
 VoorNieuwsJingle, VoorNieuwsJingleEnabled,
 NaNieuwsJingle, NaNieuwsJingleEnabled,
 EindJingle, EindJingleEnabled,
 PlannerEnabled)
VALUES
(1, 0, 3, 3, '', '',
 '', 0,
 '', 0,
 '', 0,
 '', 0,
 0);

            ";

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Because FilePath is UNIQUE and the statement is INSERT OR IGNORE, inserting a path that
        /// already exists silently does nothing and leaves the stored row unchanged. To change an
        /// existing item, use the Update methods instead.
        /// </summary>
        public void InsertReclameItem(ReclameItem item)
        {
            using var con = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
            con.Open();

            var cmd = con.CreateCommand();
            cmd.CommandText = @"
        INSERT OR IGNORE INTO ReclameItem
        (FilePath, MaxPerDag, VanDatum, TotDatum,
         Maandag, Dinsdag, Woensdag, Donderdag,
         Vrijdag, Zaterdag, Zondag, Uren)
        VALUES
        ($filePath, $maxPerDag, $vanDatum, $totDatum,
         $maandag, $dinsdag, $woensdag, $donderdag,
         $vrijdag, $zaterdag, $zondag, $uren);
        ";

            cmd.Parameters.AddWithValue("$filePath", item.FilePath);
            cmd.Parameters.AddWithValue("$maxPerDag", item.MaxPerDag);

            // Dates are stored as yyyy-MM-dd text with the time of day dropped, and text in this
            // form sorts in date order. A missing date is stored as SQL NULL, which
            // GetAllReclameItems reads back as null.
            if (item.VanDatum.HasValue)
            {
                cmd.Parameters.AddWithValue("$vanDatum",
                    item.VanDatum.Value.ToString("yyyy-MM-dd"));
            }
            else
            {
                cmd.Parameters.AddWithValue("$vanDatum", DBNull.Value);
            }

            if (item.TotDatum.HasValue)
            {
                cmd.Parameters.AddWithValue("$totDatum",
                    item.TotDatum.Value.ToString("yyyy-MM-dd"));
            }
            else
            {
                cmd.Parameters.AddWithValue("$totDatum", DBNull.Value);
            }

            // SQLite has no boolean type, so each weekday is stored as 1 or 0. The readers treat
            // only the value 1 as true.
            cmd.Parameters.AddWithValue("$maandag", item.Maandag ? 1 : 0);
            cmd.Parameters.AddWithValue("$dinsdag", item.Dinsdag ? 1 : 0);
            cmd.Parameters.AddWithValue("$woensdag", item.Woensdag ? 1 : 0);
            cmd.Parameters.AddWithValue("$donderdag", item.Donderdag ? 1 : 0);
            cmd.Parameters.AddWithValue("$vrijdag", item.Vrijdag ? 1 : 0);
            cmd.Parameters.AddWithValue("$zaterdag", item.Zaterdag ? 1 : 0);
            cmd.Parameters.AddWithValue("$zondag", item.Zondag ? 1 : 0);
            // A null Uren is stored as an empty string, so this column never receives NULL from
            // this method.
            cmd.Parameters.AddWithValue("$uren", item.Uren ?? "");

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Rewrites only the seven weekday flags of the row matching FilePath. If no row has that
        /// path, the update changes nothing and raises no error.
        /// </summary>
        public void UpdateWeekdagen(ReclameItem item)
        {
            using var con = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
            con.Open();

            var cmd = con.CreateCommand();
            cmd.CommandText = @"
        UPDATE ReclameItem SET
            Maandag = $maandag,
            Dinsdag = $dinsdag,
            Woensdag = $woensdag,
            Donderdag = $donderdag,
            Vrijdag = $vrijdag,
            Zaterdag = $zaterdag,
            Zondag = $zondag
        WHERE FilePath = $filePath;
        ";

            cmd.Parameters.AddWithValue("$maandag", item.Maandag ? 1 : 0);
            cmd.Parameters.AddWithValue("$dinsdag", item.Dinsdag ? 1 : 0);
            cmd.Parameters.AddWithValue("$woensdag", item.Woensdag ? 1 : 0);
            cmd.Parameters.AddWithValue("$donderdag", item.Donderdag ? 1 : 0);
            cmd.Parameters.AddWithValue("$vrijdag", item.Vrijdag ? 1 : 0);
            cmd.Parameters.AddWithValue("$zaterdag", item.Zaterdag ? 1 : 0);
            cmd.Parameters.AddWithValue("$zondag", item.Zondag ? 1 : 0);
            cmd.Parameters.AddWithValue("$filePath", item.FilePath);

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The rows come back in whatever order SQLite returns them, because there is no ORDER BY.
        /// NULL columns map to defaults: MaxPerDag becomes 0, the dates become null, the weekdays
        /// become false and Uren becomes an empty string.
        /// </summary>
        public List<ReclameItem> GetAllReclameItems()
        {
            var lijst = new List<ReclameItem>();

            using var con = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
            con.Open();

            var cmd = con.CreateCommand();
            cmd.CommandText = @"
SELECT FilePath, MaxPerDag, VanDatum, TotDatum,
       Maandag, Dinsdag, Woensdag, Donderdag,
       Vrijdag, Zaterdag, Zondag, Uren
FROM ReclameItem;";

            using var reader = cmd.ExecuteReader();

            while (reader.Read())
            {
                // FilePath is NOT NULL in the schema, so it is read without a null check. The
                // stored yyyy-MM-dd text is parsed back to midnight of that date.
                var item = new ReclameItem
                {
                    FilePath = reader.GetString(0),
                    MaxPerDag = reader.IsDBNull(1) ? 0 : reader.GetInt32(1),

                    VanDatum = reader.IsDBNull(2) ? null : DateTime.Parse(reader.GetString(2)),
                    TotDatum = reader.IsDBNull(3) ? null : DateTime.Parse(reader.GetString(3)),

                    Maandag = !reader.IsDBNull(4) && reader.GetInt32(4) == 1,
                    Dinsdag = !reader.IsDBNull(5) && reader.GetInt32(5) == 1,
                    Woensdag = !reader.IsDBNull(6) && reader.GetInt32(6) == 1,
                    Donderdag = !reader.IsDBNull(7) && reader.GetInt32(7) == 1,
                    Vrijdag = !reader.IsDBNull(8) && reader.GetInt32(8) == 1,
                    Zaterdag = !reader.IsDBNull(9) && reader.GetInt32(9) == 1,
                    Zondag = !reader.IsDBNull(10) && reader.GetInt32(10) == 1,
                    Uren = reader.IsDBNull(11) ? "" : reader.GetString(11)
                };

                lijst.Add(item);
            }

            return lijst;
        }

        /// <summary>
        /// Only the ReclameItem row is removed. PlayHistory rows that carry its former Id stay in
        /// the table.
        /// </summary>
        public void DeleteReclameItem(string filePath)
        {
            using var con = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
            con.Open();

            var cmd = con.CreateCommand();
            cmd.CommandText = "DELETE FROM ReclameItem WHERE FilePath = $filePath;";
            cmd.Parameters.AddWithValue("$filePath", filePath);

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Changes only the daily limit of the row matching filePath. An unknown path leaves the
        /// table unchanged.
        /// </summary>
        public void UpdateMaxPerDag(string filePath, int maxPerDag)
        {
            using var con = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
            con.Open();

            var cmd = con.CreateCommand();
            cmd.CommandText = @"
            UPDATE ReclameItem
            SET MaxPerDag = $maxPerDag
            WHERE FilePath = $filePath;
        ";

            cmd.Parameters.AddWithValue("$maxPerDag", maxPerDag);
            cmd.Parameters.AddWithValue("$filePath", filePath);

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Both dates are always written together, so the caller must pass the item with both
        /// values set as they should end up. A null value clears that column to NULL.
        /// </summary>
        public void UpdateDatum(ReclameItem item)
        {
            using var con = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
            con.Open();

            var cmd = con.CreateCommand();
            cmd.CommandText = @"
        UPDATE ReclameItem
        SET VanDatum = $vanDatum,
            TotDatum = $totDatum
        WHERE FilePath = $filePath;
        ";

            if (item.VanDatum.HasValue)
                cmd.Parameters.AddWithValue("$vanDatum", item.VanDatum.Value.ToString("yyyy-MM-dd"));
            else
                cmd.Parameters.AddWithValue("$vanDatum", DBNull.Value);

            if (item.TotDatum.HasValue)
                cmd.Parameters.AddWithValue("$totDatum", item.TotDatum.Value.ToString("yyyy-MM-dd"));
            else
                cmd.Parameters.AddWithValue("$totDatum", DBNull.Value);

            cmd.Parameters.AddWithValue("$filePath", item.FilePath);

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The hours text is stored exactly as given, and this class never interprets its format.
        /// </summary>
        public void UpdateUren(ReclameItem item)
        {
            using var con = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
            con.Open();

            var cmd = con.CreateCommand();
            cmd.CommandText = @"
        UPDATE ReclameItem
        SET Uren = $uren
        WHERE FilePath = $filePath;
        ";

            cmd.Parameters.AddWithValue("$uren", item.Uren ?? "");
            cmd.Parameters.AddWithValue("$filePath", item.FilePath);

            cmd.ExecuteNonQuery();
        }

        public int GetReclameItemCount()
        {
            using var con = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
            con.Open();

            var cmd = con.CreateCommand();
            cmd.CommandText = "SELECT COUNT(*) FROM ReclameItem;";

            return Convert.ToInt32(cmd.ExecuteScalar());
        }

        /// <summary>
        /// The item Id is found by a subquery on FilePath at insert time. If no item has that path,
        /// the subquery yields NULL and a history row with a NULL ReclameItemId is still inserted.
        /// The play time is split into date text and hour, so a play at 14:35 is stored as that
        /// day's yyyy-MM-dd and hour 14, and the minutes are lost.
        /// </summary>
        public void InsertPlayHistory(string filePath, DateTime playTime)
        {
            using var con = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
            con.Open();

            var cmd = con.CreateCommand();
            cmd.CommandText = @"
        INSERT INTO PlayHistory (ReclameItemId, PlayDate, PlayHour)
        VALUES (
            (SELECT Id FROM ReclameItem WHERE FilePath = $filePath),
            $playDate,
            $playHour
        );";

            cmd.Parameters.AddWithValue("$filePath", filePath);
            cmd.Parameters.AddWithValue("$playDate", playTime.ToString("yyyy-MM-dd"));
            cmd.Parameters.AddWithValue("$playHour", playTime.Hour);

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Counts this item's history rows whose PlayDate equals the local current date in the same
        /// yyyy-MM-dd form used by InsertPlayHistory; matching works only because both sides use
        /// that format. The hour is ignored. For a path with no item, the subquery yields NULL, the
        /// comparison is never true, and the count is 0.
        /// </summary>
        public int GetTodayPlayCount(string filePath)
        {
            using var con = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
            con.Open();

            var cmd = con.CreateCommand();
            cmd.CommandText = @"
        SELECT COUNT(*)
        FROM PlayHistory
        WHERE ReclameItemId = (SELECT Id FROM ReclameItem WHERE FilePath = $filePath)
        AND PlayDate = $today;
        ";

            cmd.Parameters.AddWithValue("$filePath", filePath);
            cmd.Parameters.AddWithValue("$today", DateTime.Today.ToString("yyyy-MM-dd"));

            return Convert.ToInt32(cmd.ExecuteScalar());
        }

        /// <summary>
        /// The limit comes from the caller rather than the stored MaxPerDag. The result is clamped
        /// at zero: with a limit of 3 and 1 play today it returns 2, and with 5 plays it returns 0
        /// rather than -2.
        /// </summary>
        public int GetRemainingToday(string filePath, int maxPerDag)
        {
            int gespeeld = GetTodayPlayCount(filePath);
            int over = maxPerDag - gespeeld;

            if (over < 0)
                over = 0;

            return over;
        }

        /// <summary>
        /// ExecuteScalar gives null when the settings row is missing, and DBNull when the column is
        /// NULL; both read as false. Only a stored 1 counts as true.
        /// </summary>
        public bool GetSlimAanvullen()
        {
            using var con = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
            con.Open();

            var cmd = con.CreateCommand();
            cmd.CommandText = "SELECT SlimAanvullen FROM PlannerSettings WHERE Id = 1;";

            var result = cmd.ExecuteScalar();

            if (result == null || result == DBNull.Value)
                return false;

            return Convert.ToInt32(result) == 1;
        }

        /// <summary>
        /// Like every settings update, this touches only row Id 1 and has no effect if Initialize
        /// never created that row.
        /// </summary>
        public void UpdateSlimAanvullen(bool value)
        {
            using var con = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
            con.Open();

            var cmd = con.CreateCommand();
            cmd.CommandText = @"
        UPDATE PlannerSettings
        SET SlimAanvullen = $value
        WHERE Id = 1;
        ";

            cmd.Parameters.AddWithValue("$value", value ? 1 : 0);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Returns (0, 0) when the row is missing, and 0 for each NULL column. After Initialize the
        /// seeded values are (3, 3).
        /// </summary>
        public (int Voor, int Na) GetBlokInstellingen()
        {
            using var con = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
            con.Open();

            var cmd = con.CreateCommand();
            cmd.CommandText = "SELECT ReclameVoor, ReclameNa FROM PlannerSettings WHERE Id = 1;";

            using var reader = cmd.ExecuteReader();

            if (reader.Read())
            {
                int voor = reader.IsDBNull(0) ? 0 : reader.GetInt32(0);
                int na = reader.IsDBNull(1) ? 0 : reader.GetInt32(1);
                return (voor, na);
            }

            return (0, 0);
        }

        public void UpdateBlokInstellingen(int voor, int na)
        {
            using var con = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
            con.Open();

            var cmd = con.CreateCommand();
            cmd.CommandText = @"
        UPDATE PlannerSettings
        SET ReclameVoor = $voor,
            ReclameNa = $na
        WHERE Id = 1;
        ";

            cmd.Parameters.AddWithValue("$voor", voor);
            cmd.Parameters.AddWithValue("$na", na);

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// A missing row or a NULL column yields an empty string, so callers never receive null
        /// folder paths.
        /// </summary>
        public (string NieuwsMap, string OutputMap) GetMappen()
        {
            using var con = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
            con.Open();

            var cmd = con.CreateCommand();
            cmd.CommandText = "SELECT NieuwsMap, OutputMap FROM PlannerSettings WHERE Id = 1;";

            using var reader = cmd.ExecuteReader();

            if (reader.Read())
            {
                string nieuws = reader.IsDBNull(0) ? "" : reader.GetString(0);
                string output = reader.IsDBNull(1) ? "" : reader.GetString(1);
                return (nieuws, output);
            }

            return ("", "");
        }

        public void UpdateMappen(string nieuwsMap, string outputMap)
        {
            using var con = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
            con.Open();

            var cmd = con.CreateCommand();
            cmd.CommandText = @"
        UPDATE PlannerSettings
        SET NieuwsMap = $nieuws,
            OutputMap = $output
        WHERE Id = 1;
        ";

            // Null folder arguments are stored as empty strings, keeping these columns free of
            // NULL.
            cmd.Parameters.AddWithValue("$nieuws", nieuwsMap ?? "");
            cmd.Parameters.AddWithValue("$output", outputMap ?? "");

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// The reader indexes 0 to 7 must match the SELECT column order, and the tuple elements
        /// follow that same order. Any column added to the query must shift the indexes to match.
        /// </summary>
        public (string BeginFile, bool BeginChecked,
            string VoorFile, bool VoorChecked,
            string NaFile, bool NaChecked,
            string EindFile, bool EindChecked) GetJingles()
        {
            using var con = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
            con.Open();

            var cmd = con.CreateCommand();
            cmd.CommandText = @"
        SELECT 
            BeginJingle, BeginJingleEnabled,
            VoorNieuwsJingle, VoorNieuwsJingleEnabled,
            NaNieuwsJingle, NaNieuwsJingleEnabled,
            EindJingle, EindJingleEnabled
        FROM PlannerSettings
        WHERE Id = 1;
        ";

            using var reader = cmd.ExecuteReader();

            if (reader.Read())
            {
                return (
                    reader.IsDBNull(0) ? "" : reader.GetString(0),
                    !reader.IsDBNull(1) && reader.GetInt32(1) == 1,

                    reader.IsDBNull(2) ? "" : reader.GetString(2),
                    !reader.IsDBNull(3) && reader.GetInt32(3) == 1,

                    reader.IsDBNull(4) ? "" : reader.GetString(4),
                    !reader.IsDBNull(5) && reader.GetInt32(5) == 1,

                    reader.IsDBNull(6) ? "" : reader.GetString(6),
                    !reader.IsDBNull(7) && reader.GetInt32(7) == 1
                );
            }

            // Returned only when the settings row is missing: every path empty and every jingle
            // disabled.
            return ("", false, "", false, "", false, "", false);
        }

        /// <summary>
        /// All four jingle paths and flags are overwritten in one statement, so a caller changing
        /// one jingle must pass the current values of the other three. Null paths are stored as
        /// empty strings.
        /// </summary>
        public void UpdateJingles(
            string begin, bool beginEnabled,
            string voor, bool voorEnabled,
            string na, bool naEnabled,
            string eind, bool eindEnabled)
        {
            using var con = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
            con.Open();

            var cmd = con.CreateCommand();
            cmd.CommandText = @"
        UPDATE PlannerSettings
        SET 
            BeginJingle = $begin,
            BeginJingleEnabled = $beginEnabled,

            VoorNieuwsJingle = $voor,
            VoorNieuwsJingleEnabled = $voorEnabled,

            NaNieuwsJingle = $na,
            NaNieuwsJingleEnabled = $naEnabled,

            EindJingle = $eind,
            EindJingleEnabled = $eindEnabled
        WHERE Id = 1;
        ";

            cmd.Parameters.AddWithValue("$begin", begin ?? "");
            cmd.Parameters.AddWithValue("$beginEnabled", beginEnabled ? 1 : 0);

            cmd.Parameters.AddWithValue("$voor", voor ?? "");
            cmd.Parameters.AddWithValue("$voorEnabled", voorEnabled ? 1 : 0);

            cmd.Parameters.AddWithValue("$na", na ?? "");
            cmd.Parameters.AddWithValue("$naEnabled", naEnabled ? 1 : 0);

            cmd.Parameters.AddWithValue("$eind", eind ?? "");
            cmd.Parameters.AddWithValue("$eindEnabled", eindEnabled ? 1 : 0);

            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads with the same rule as GetSlimAanvullen: a missing row or NULL reads as false, and
        /// only 1 reads as true.
        /// </summary>
        public bool GetPlannerEnabled()
        {
            using var con = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
            con.Open();

            var cmd = con.CreateCommand();
            cmd.CommandText = @"
        SELECT PlannerEnabled
        FROM PlannerSettings
        WHERE Id = 1;
        ";

            var result = cmd.ExecuteScalar();

            if (result == null || result == DBNull.Value)
                return false;

            return Convert.ToInt32(result) == 1;
        }

        public void SetPlannerEnabled(bool enabled)
        {
            using var con = new Microsoft.Data.Sqlite.SqliteConnection(_connectionString);
            con.Open();

            var cmd = con.CreateCommand();
            cmd.CommandText = @"
        UPDATE PlannerSettings
        SET PlannerEnabled = $enabled
        WHERE Id = 1;
        ";

            cmd.Parameters.AddWithValue("$enabled", enabled ? 1 : 0);
            cmd.ExecuteNonQuery();
        }
    }
}
