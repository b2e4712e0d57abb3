// Lists, slots and sort popups through the first commit's screens (J38 inventory, J27 member list, J37 party).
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

    static Character Hero(string no)
    {
        Reef.user.characters.AddOrUpdate(new CharacterResponse { char_no = no }, false);
        return Reef.user.characters[no];
    }

    [Fact]
    public void J27_MemberListFiltersByElementJobAndKindAndKeepsTheChoice()
    {
        var server = Start();
        try
        {
            Hero("1021"); Hero("1031"); Hero("2041"); Hero("2051");
            Prefab<PopupMembers>("popup members");
            Prefab<PopupMemberSort>("popup member sort");
            var members = PopupMembers.ShowPopup(null);
            var list = members.characterList;
            Assert.Equal("1021 1031 2041 2051", Shown(list));

            members.OnClickSort();
            var sort = UnityEngine.Object.FindObjectOfType<PopupMemberSort>();
            sort.OnElemSelect((int)Element.FIRE);
            Assert.Equal("1021 2041", Shown(list));
            sort.OnJobSelect((int)JobType.knight);
            Assert.Equal("2041", Shown(list));
            sort.OnJobSelect((int)JobType.all);
            // The kind a selector targets narrows the same sort: only heroes, no monsters.
            list.sort.kind = CharacterKind.hero;
            list.RefreshGrid();
            Assert.Equal("1021", Shown(list));

            // Reopened, the roster reads the saved sort again.
            members.OnClickClose();
            Prefab<PopupMembers>("popup members");
            var again = PopupMembers.ShowPopup(null).characterList;
            Assert.Equal("1021", Shown(again));
        }
        finally { server.Stop(); }
    }

    static string Shown(UIMemberList list)
    {
        var nos = new System.Collections.Generic.List<string>();
        for (int i = 0; list.grid.GetSlot<UICharacterSlot>(i) != null; i++)
            if (list.grid.GetSlot<UICharacterSlot>(i).character != null) nos.Add(list.grid.GetSlot<UICharacterSlot>(i).character.charNo);
        return string.Join(" ", nos);
    }

    [Fact]
    public void J37_PartyPopupSeatsTheTappedHeroInTheTappedSlotAndSendsTheParty()
    {
        var server = Start();
        try
        {
            Hero("1021");
            var hero = Hero("1031");
            Reef.user.parties.SetParty(new PartyResponse { p_idx = 0, set = 1, char_no_0 = "1021", status = PartyStatus.OPEN });
            var seats = new UIPartyMemberSlot[5];
            for (int i = 0; i < seats.Length; i++) seats[i] = Part<UIPartyMemberSlot>();
            Prefab<PopupPartyInfo>("popup party info");
            Resources.Load<PopupPartyInfo>("popup party info").slots = seats;
            Prefab<PopupMemberSelector>("popup member selector");
            var popup = PopupPartyInfo.Show(Reef.user.parties[0]);
            Assert.Equal("1021", seats[0].character.charNo);

            popup.OnClickSlot(seats[2].gameObject.AddComponent<UISlotHandler>());
            var selector = UnityEngine.Object.FindObjectOfType<PopupMemberSelector>();
            Assert.True(EngineLoop.exceptions.Count == 0, string.Join("\n", EngineLoop.exceptions));
            Adopt(selector);
            // The hero in the first party is left out; the tap on the other one picks it.
            Assert.Equal("1031", Shown(selector.list));
            selector.list.grid.GetSlot<UICharacterSlot>(0).OnClick();
            Assert.True(Play.Until(() => Reef.user.parties[0][2] == hero), string.Join("\n", EngineLoop.exceptions));
            var sent = server.requests.FindLast(r => r.target.EndsWith("setPartyInfo.php"));
            Assert.Equal("1031", sent["char_no_2"]);
            Assert.Equal("1021", sent["char_no_0"]);
        }
        finally { server.Stop(); }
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
