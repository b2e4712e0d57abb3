/*
 * Loads the game's data tables into their sheets and checks keyed lookups, decimal parsing under
 * another culture, the download of a missing table, the stat formulas and how a malformed row
 * fails. Each load sets the static DBPath.path, initializes a fresh DBHelper, runs the sheet's
 * Load coroutine and only then calls Init. Run drives those coroutines to their end inside the
 * call, while the download test hands them to CoroutineRunner and pumps frames. The sheets are
 * static singletons, so a test that loads a broken table reloads the real one afterwards.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using Galrarel;
using Xunit;

[Collection("engine")]
public class DataTests
{
    static readonly string src = Path.Combine(Play.root, "src");

    /// <summary>
    /// Runs an enumerator to its end inside the call, depth-first: a yielded IEnumerator is run
    /// fully before the outer one resumes, and any other yielded value is dropped. An exception
    /// thrown by MoveNext leaves through Run unchanged, which BadRowFailsAsItsParseDoes asserts on.
    /// </summary>
    static void Run(IEnumerator e)
    {
        while (e.MoveNext())
            if (e.Current is IEnumerator inner) Run(inner);
    }

    /// <summary>
    /// The helper is initialized before the sheet loads through it, and Init comes after Load; the
    /// helper's error flag is checked last, with its message shown if set.
    /// </summary>
    static void Load(IDataBox sheet)
    {
        DBPath.path = src;
        var helper = new DBHelper();
        Run(helper.Initialize());
        Run(sheet.Load(helper));
        sheet.Init();
        Assert.False(helper.isError, helper.error);
    }

    [Fact]
    public void DataBoxSheetAnswersByKeyAndOwnLookup()
    {
        Load(CharacterEpisiodeSheet.sheet);
        Assert.Equal(3, CharacterEpisiodeSheet.sheet.GetAllItems().Count);
        CharacterEpisodeData second = CharacterEpisiodeSheet.sheet.GetEpisodeData("1021", 2);
        Assert.Equal("2", second.fix_reward);
        // The sheet's own key joins the hero number and the episode with an underscore and gives
        // back the very object GetEpisodeData found.
        Assert.Same(second, CharacterEpisiodeSheet.sheet.GetItem("1021_2"));
        Assert.Null(CharacterEpisiodeSheet.sheet.GetEpisodeData("1031", 2));
    }

    [Fact]
    public void DataListSheetKeepsEveryRowAndGroupsThem()
    {
        Load(FixMonGroupSheet.sheet);
        Load(TowerMonGroupSheet.sheet);
        Assert.Equal(3, TowerMonGroupSheet.sheet.GetAllItems().Count);
        // The three rows stay three items, yet floor 2 groups two of them as its two waves; a
        // floor with no rows gives null.
        TowerMonGroup floor = TowerMonGroupSheet.sheet.GetMonGroup(2);
        Assert.Equal(2, floor.waveCnt);
        Assert.Equal("5021", floor.GetMonGroup(2).mons[0].monNo);
        Assert.Equal(20, floor.GetLimitTurn());
        Assert.Null(TowerMonGroupSheet.sheet.GetMonGroup(3));
    }

    // A device whose numbers take a decimal comma reads the tables' decimal points as they are.
    [Fact]
    public void TablesLoadTheirDecimalsOnADecimalCommaDevice()
    {
        var culture = CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma; the old culture is restored in finally, before the
        // assertion, so a failed load cannot leave it set for later tests.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Load(ThrowobjectSheet.sheet);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        // Passes only when the table's 0.1 was read with its decimal point while de-DE was in
        // effect.
        Assert.Equal(0.1f, ThrowobjectSheet.sheet.GetItem("1031_arrow01").attackDelay);
    }

    [Fact]
    public void EveryTableLoadsIntoItsSheet()
    {
        int sheets = 0;
        foreach (Type t in typeof(DBHelper).Assembly.GetTypes())
        {
            // A sheet is any type with a static sheet property whose type implements IDataBox; its
            // fileName and GetAllItems are reached by reflection on that property's type.
            var p = t.GetProperty("sheet");
            if (p == null || !p.GetGetMethod().IsStatic || !typeof(IDataBox).IsAssignableFrom(p.PropertyType)) continue;
            var sheet = (IDataBox)p.GetValue(null);
            string file = (string)p.PropertyType.GetProperty("fileName").GetValue(sheet);
            Assert.True(File.Exists(Path.Combine(src, "DB", file)), "src/DB has no " + file);
            Load(sheet);
            Assert.NotEmpty((IList)p.PropertyType.GetMethod("GetAllItems").Invoke(sheet, null));
            sheets++;
        }
        Assert.NotEqual(0, sheets);
    }

    [Fact]
    public void TableMissingFromDBPathIsDownloadedFromThePatchServer()
    {
        string data = Play.Fresh();
        var server = Play.Server();
        try
        {
            PatchServer.uri = server.patchServerUri;
            DBPath.path = data;
            bool done = false;
            // Unlike Load, the sequence runs under CoroutineRunner, and Play.Until pumps the
            // engine until the callback sets done.
            CoroutineRunner.Start(LoadThen(new DBHelper(), MapSheet.sheet, () => done = true));
            Assert.True(Play.Until(() => done));
            Assert.True(File.Exists(Path.Combine(data, "DB", "map_info.txt")));
            Assert.Equal("forest_01", MapSheet.sheet.GetItem(1).res);
        }
        finally
        {
            server.Stop();
        }
    }

    static IEnumerator LoadThen(DBHelper helper, IDataBox sheet, Action done)
    {
        yield return helper.Initialize();
        yield return sheet.Load(helper);
        sheet.Init();
        done();
    }

    [Fact]
    public void FormulaGrowsStatsAlongThePatternAndMeasuresExpByTheTable()
    {
        Load(ExpSheet.sheet);
        Load(CharacterSheet.sheet);
        Load(CharacterDetailSheet.sheet);
        var ranger = new Character(CharacterSheet.sheet.GetItem("1031"), RankType.C, 2);
        var boss = new Character(CharacterSheet.sheet.GetItem("5021"), RankType.C, 1);
        // The expected 56 is written as a base of 40 plus four steps of 4, from level 1 to level
        // 5.
        Assert.Equal(40 + 4 * 4, Formula.atk(ranger, 5, false));
        Assert.Equal(605, Formula.hpMax(boss, 3, false));
        Assert.Equal(0f, Formula.normalizedExp(ranger));
        // 100 exp at level 2 gives 0.5, level 3 with 0 exp gives -1, and level 30 with a million
        // exp gives 0.
        Assert.Equal(0.5f, Formula.normalizedExp(ranger, 2, 100));
        Assert.Equal(-1f, Formula.normalizedExp(ranger, 3, 0));
        Assert.Equal(0f, Formula.normalizedExp(ranger, 30, 1000000));
    }

    /// <summary>
    /// Three cells under a four-column header end in IndexOutOfRangeException, and "half" in the
    /// val column in FormatException; Assert.Throws wants the exact type, so the parse's own
    /// exception must come out of Run unwrapped.
    /// </summary>
    [Theory]
    [InlineData("no\ttype\tval\tturn\n9\t40001\t0.5\n", typeof(IndexOutOfRangeException))]
    [InlineData("no\ttype\tval\tturn\n9\t40001\thalf\t0\n", typeof(FormatException))]
    public void BadRowFailsAsItsParseDoes(string table, Type error)
    {
        string dir = Path.Combine(Path.GetTempPath(), "datatests_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "DB"));
        File.WriteAllText(Path.Combine(dir, "DB", "penalty_info.txt"), table);
        try
        {
            DBPath.path = dir;
            var helper = new DBHelper();
            Run(helper.Initialize());
            Assert.Throws(error, () => Run(PenaltySheet.sheet.Load(helper)));
        }
        finally
        {
            // Load points DBPath.path back at src and reloads the real penalty table into the
            // shared sheet before the temporary folder is deleted.
            Load(PenaltySheet.sheet);
            Directory.Delete(dir, true);
        }
    }
}
