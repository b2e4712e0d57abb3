// Lists, slots and sort popups through the first commit's screens (J38 inventory).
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
    // A fresh engine with every table of src/DB, the icon bundles of the patch stand-in, the two popup layers,
    // an empty user, and the game API pointed at the stand-in server.
    static StandInServer Start()
    {
        string data = Play.Fresh();
        var server = Play.Server();
        DBPath.path = Path.Combine(Play.root, "src");
        var helper = new DBHelper();
        Run(helper.Initialize());
        foreach (Type t in typeof(DBHelper).Assembly.GetTypes())
        {
            var p = t.GetProperty("sheet");
            if (p == null || !p.GetGetMethod().IsStatic || !typeof(IDataBox).IsAssignableFrom(p.PropertyType)) continue;
            var sheet = (IDataBox)p.GetValue(null);
            Run(sheet.Load(helper));
            sheet.Init();
        }
        PatchServer.uri = server.patchServerUri;
        LocalPath.path = data;
        Resources.Load<ReefSettings>("ReefSettings").__devServerUri = server.serverUri;
        Galrarel.Network.NetworkManager.Init(server.serverUri);
        bool ready = false;
        CoroutineRunner.Start(Images(() => ready = true));
        Assert.True(Play.Until(() => ready));
        EngineLoop.exceptions.Clear();
        Reef.CleanUser();
        Part<UICover>();
        new GameObject("popup layer").AddComponent<PopupLayer>();
        new GameObject("system layer").AddComponent<SystemLayer>();
        return server;
    }

    static IEnumerator Images(Action done)
    {
        yield return AssetBundleManager.Initialize(false);
        yield return ImagePool.Prepare();
        done();
    }

    static void Run(IEnumerator e)
    {
        while (e.MoveNext())
            if (e.Current is IEnumerator inner) Run(inner);
    }

    static T Part<T>() where T : Component
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    // Unity builds a popup from its prefab, parts included; here the popup's prefab gets a fresh part in the
    // scene for every widget or module it holds, which the shown popup then takes as its children.
    internal static void Prefab<T>(string name) where T : Component
    {
        var prefab = Resources.Load<T>(name);
        foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (typeof(MonoBehaviour).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly == typeof(T).Assembly)
                f.SetValue(prefab, new GameObject(f.Name).AddComponent(f.FieldType));
    }

    internal static void Adopt(Component popup)
    {
        foreach (var f in popup.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            var part = f.GetValue(popup) as MonoBehaviour;
            if (part != null && part.transform.parent == null) part.transform.SetParent(popup.transform, false);
        }
    }

    static void Item(string inum, string no, int cnt)
    {
        Reef.user.inventory.AddOrUpdateItem(new ItemResponse { i_num = inum, item_no = no, item_cnt = cnt, status = ItemStatus.ON });
    }

    [Fact]
    public void J38_InventoryListsTheItemsAndTheSortPopupReordersThem()
    {
        var server = Start();
        try
        {
            Item("11", "1001", 2);
            Item("12", "1002", 5);
            Item("13", "1003", 1);
            Item("14", "3001", 9);
            Prefab<PopupInventory>("popup inven");
            Prefab<PopupInvenSort>("popup inven sort");
            var inven = PopupInventory.ShowPopup();
            Adopt(inven);
            var list = inven.list;
            Assert.True(EngineLoop.exceptions.Count == 0, string.Join("\n", EngineLoop.exceptions));
            // The usable tab: the three field items, as the inventory holds them.
            Assert.Equal("1001 1002 1003", Items(list));
            Assert.Equal("5", list.grid.GetSlot<UIItemSlot>(1).count.text);

            inven.OnClickSortPopup();
            var sort = UnityEngine.Object.FindObjectOfType<PopupInvenSort>();
            sort.OnClickSortCount(-1);
            Assert.Equal("1002 1001 1003", Items(list));
            Assert.True(sort.tgCountDown.isOn && !sort.tgCountNo.isOn);
            // onSort selected the first item, which reaches the inventory's detail module.
            Assert.True(Play.Until(() => inven.mCurrent.item != null, 10), string.Join("\n", EngineLoop.exceptions));
            Assert.Equal("1002", inven.mCurrent.item.no);
            // The choice is kept: a list made later starts in that order.
            var other = Part<UIItemList>();
            other.SetList(ItemType.FIELD);
            Assert.Equal("1002 1001 1003", Items(other));
        }
        finally { server.Stop(); }
    }

    static string Items(UIItemList list)
    {
        var nos = new System.Collections.Generic.List<string>();
        for (int i = 0; list.GetItem(i) != null; i++) nos.Add(list.GetItem(i).no);
        return string.Join(" ", nos);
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
