/*
 * Sets up the engine with a temporary data folder and the Resources folder found above the test
 * binary, then checks string-table lookup and formatting and the name filter.
 */
using System;
using System.IO;
using Galrarel;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class StringTests
{
    public StringTests()
    {
        string dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "src", "Resources"))) dir = Path.GetDirectoryName(dir);
        EngineLoop.Reset();
        EngineLoop.Setup(Path.Combine(Path.GetTempPath(), "game-tests-strings"), Path.Combine(dir, "src", "Resources"));
    }

    [Fact]
    public void GameStringLoadsTableAndFillsFormat()
    {
        new GameObject().AddComponent<GameString>();
        GameString.Initialize();
        // The language getter always answers Japanese, so the jp table is the one loaded.
        Assert.Equal("警告", GameString.GetString("label_warning"));
        // The format's two placeholders receive 2 and 12.
        Assert.Equal("ニックネームは2～12文字で入力してください。", GameString.GetStringFormat("form_nname_invalid_length", 2, 12));
    }

    [Fact]
    public void CurseRefusesListedWordAndTakesCleanName()
    {
        new GameObject().AddComponent<Curse>();
        Curse.Initialize();
        // A name with a listed word is refused and a plain one is accepted.
        Assert.False(Curse.IsValidName("the_admin_01"));
        Assert.True(Curse.IsValidName("brave01"));
    }
}
