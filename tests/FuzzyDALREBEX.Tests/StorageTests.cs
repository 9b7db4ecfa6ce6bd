/*
 * Runs the storage commands of Command.Instance against a database server started once for the
 * test class. SqlServerFixture starts the server with the program's schema script and writes the
 * connection string into the app settings. xUnit builds the fixture once and shares it among the
 * tests of StorageTests. One test stores a fuzzy label with its functions, then reads, updates and
 * deletes it. The other saves a named query twice, expects the second save to replace the first,
 * then deletes it.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using FuzzyDALREBEX.DTO.XML;
using FuzzyDALREBEX.ViewModel;
using SqlServer;
using Xunit;

namespace FuzzyDALREBEX.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in on a free port with the program's schema, and points the
    /// connection string at it as Database > Connection does.
    /// </summary>
    public class SqlServerFixture
    {
        public SqlServerFixture()
        {
            // The schema script is read from the test output folder, and port 0 lets the server
            // pick a free port, which is then read back from server.Port.
            TdsServer server = TdsServer.Start(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "FuzzyDALREBEX.sql")), 0);
            // The connection string is set in AppSettings at run time, so the program's later
            // reads of ConnectionString reach this server.
            ConfigurationManager.AppSettings.Set("ConnectionString",
                "Data Source=127.0.0.1," + server.Port + ";User ID=fuzzy;Password=fuzzy;Encrypt=False");
        }
    }

    public class StorageTests : IClassFixture<SqlServerFixture>
    {
        [Fact]
        public void FuzzyLabelIsSavedLoadedUpdatedAndDeleted()
        {
            FElementXML cheap = new FElementXML("cheap", null);
            cheap.FFunctions.Add(new FFunctionXML("-1/(Max-Min)*x + Max/(Max-Min)", cheap, 0, 10.5));
            // A null minimum with maximum 0 checks that an absent bound comes back as null, not as
            // 0.
            cheap.FFunctions.Add(new FFunctionXML("1", cheap, null, 0));
            Command.Instance.InsertFuzzyLingValue(StorageType.DB, cheap);

            // The stored bounds are read back the same on a machine whose decimal separator is a comma.
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            FElementXML loaded;
            try
            {
                // Single fails if more than one label named cheap is stored, so each load below
                // also checks that no duplicate was written.
                loaded = Command.Instance.LoadFuzzyLingValue(StorageType.DB).Single(l => l.Value == "cheap");
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal(new[] { "-1/(Max-Min)*x + Max/(Max-Min)", "1" }, loaded.FFunctions.Select(f => f.Value));
            // Functions come back in insertion order, and the null minimum stays null.
            Assert.Equal(new double?[] { 0, null }, loaded.FFunctions.Select(f => f.MinValue));
            Assert.Equal(new double?[] { 10.5, 0 }, loaded.FFunctions.Select(f => f.MaxValue));
            // Loaded functions point back to the loaded label, not to the object that was
            // inserted.
            Assert.Same(loaded, loaded.FFunctions[0].Parent);

            // After the second function is removed and the label updated, only one function
            // remains stored, so an update replaces the stored functions rather than adding to
            // them.
            cheap.FFunctions.RemoveAt(1);
            Command.Instance.UpdateFuzzyLingValue(StorageType.DB, cheap);
            Assert.Single(Command.Instance.LoadFuzzyLingValue(StorageType.DB).Single(l => l.Value == "cheap").FFunctions);

            Command.Instance.DeleteFuzzyLingValue(StorageType.DB, cheap);
            Assert.DoesNotContain(Command.Instance.LoadFuzzyLingValue(StorageType.DB), l => l.Value == "cheap");
        }

        [Fact]
        public void QueryIsInsertedThenUpdatedUnderItsNameAndDeleted()
        {
            // The apostrophe in the name must survive both saving and lookup.
            Command.Instance.SaveXQ("Bob's books", "for $x in /shop/book return $x");
            // Saving again under the same name must replace the query, since GetXQList then holds
            // the name only once.
            Command.Instance.SaveXQ("Bob's books", "for $x in /shop/book where $x/price is #cheap return $x/title");

            Assert.Equal("for $x in /shop/book where $x/price is #cheap return $x/title", Command.Instance.GetXQ("Bob's books"));
            Assert.Single(Command.Instance.GetXQList(), "Bob's books");

            Command.Instance.DeleteXQ("Bob's books");
            // A query that no longer exists is read back as an empty string, not as null.
            Assert.Equal("", Command.Instance.GetXQ("Bob's books"));
            Assert.DoesNotContain("Bob's books", Command.Instance.GetXQList());
        }
    }
}
