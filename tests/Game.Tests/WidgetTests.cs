// Lists and slots: the rules the screens' lists rest on (the screens themselves run in HeroTests and LobbyJobTests).
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Galrarel;
using StandIn;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class WidgetTests
{
    static T Part<T>() where T : Component
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    [Fact]
    public void ListGivenNoEntriesShowsNone()
    {
        Play.Fresh();
        var list = Part<UIMemberList>();
        list.SetList(new System.Collections.Generic.List<Character>());
        Assert.True(list.loaded);
        Assert.Null(list.grid.GetSlot<UICharacterSlot>(0));
        Assert.Null(list.selected);
    }
}
