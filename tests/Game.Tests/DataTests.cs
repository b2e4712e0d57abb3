using System;
using System.Collections;
using System.IO;
using Galrarel;
using Xunit;

[Collection("engine")]
public class DataTests
{
    static readonly string src = FindSrc();

    static string FindSrc()
    {
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            if (Directory.Exists(Path.Combine(dir.FullName, "src", "DB"))) return Path.Combine(dir.FullName, "src");
        throw new DirectoryNotFoundException("src/DB");
    }

    static void Run(IEnumerator e)
    {
        while (e.MoveNext())
            if (e.Current is IEnumerator inner) Run(inner);
    }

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
        Load(RankInfoSheet.sheet);
        Assert.Equal(12, RankInfoSheet.sheet.GetAllItems().Count);
        Assert.Equal(20, RankInfoSheet.sheet.GetItem(2, RankType.B).max_clv);
        Assert.Same(RankInfoSheet.sheet.GetItem(2, RankType.B), RankInfoSheet.sheet.GetItem("2_2"));
        Assert.Null(RankInfoSheet.sheet.GetItem(3, RankType.B));
    }

    [Fact]
    public void DataListSheetKeepsEveryRowAndGroupsThem()
    {
        Load(SkillUpgradeSheet.sheet);
        Assert.Equal(5, SkillUpgradeSheet.sheet.GetAllItems().Count);
        Assert.Equal(300, SkillUpgradeSheet.sheet.GetGroup(1).Get(3).gold);
        Assert.Null(SkillUpgradeSheet.sheet.GetGroup(1).Get(6));
    }

    [Fact]
    public void EveryTableLoadsIntoItsSheet()
    {
        int sheets = 0;
        foreach (Type t in typeof(DBHelper).Assembly.GetTypes())
        {
            var p = t.GetProperty("sheet");
            if (p == null || !p.GetGetMethod().IsStatic || !typeof(IDataBox).IsAssignableFrom(p.PropertyType)) continue;
            var sheet = (IDataBox)p.GetValue(null);
            Load(sheet);
            Assert.NotEmpty((IList)p.PropertyType.GetMethod("GetAllItems").Invoke(sheet, null));
            sheets++;
        }
        Assert.True(sheets >= 40, sheets + " sheets");
    }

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
            Load(PenaltySheet.sheet);
            Directory.Delete(dir, true);
        }
    }
}
