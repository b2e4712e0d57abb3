// The host's scene table: each scene name with the game classes it holds and the links between them that the code
// reads. Nothing else of a scene is written. Classes are named here as text so that a class left out of the build
// only leaves its scene short (it is reported), not the host unbuilt.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class SceneTable
{
    // Every scene's screen cover, popup layers and toasts, which the game's static calls need alive.
    // NetworkAlarm and SessionAlarm answer NetworkCheck and SessionCheck, which every request's handler passes;
    // MenuClose is the menu's close button, whose escape the mode lobbies, the shops and the new hero's card set.
    static readonly string[] ui = { "ReefScreen", "SystemLayer", "PopupLayer", "Toast", "NetworkAlarm", "SessionAlarm", "MenuClose" };

    // scene name -> the classes it holds, in the order they are created: ui first (controllers fade in
    // their Awake), then the scene's controller (its Awake hides the panels that wait for their step).
    // Every scene but these holds ui: "-1 start", and the field and battle, which load into the area's scene and
    // use its ui (their own would go, and take the static ui calls with them, when they unload), and the developer
    // scenes that call none of it.
    static readonly string[] noUi = { "-1 start", "04 field", "05 battle", "map tester", "patch tester", "factory", "character viewer" };
    static readonly string[][] scenes =
    {
        new[] { "-1 start", "GameStarter" },
        new[] { "00 logo", "LogoScene" },
        new[] { "01 patch", "PatchScene", "PanelPatch", "TipManager", "RemoteNotification" },
        new[] { "01 init", "InitScene", "PanelLogin", "PanelSignup", "PopupUserName", "PanelLoading", "PanelOpening" },
        new[] { "01 restart", "RestartScene", "RestartPanelLoading", "RestartPanelComplete" },
        new[] { "01.1 start battle", "StartBattleManager", "StartBattleUI", "StartBattleExit", "BattleCameraManager", "BattleSkillEffect", "UIMotion", "ImageWithAlpha" },
        new[] { "02.1 new char checker", "NewCharChecker", "MainUI" },
        new[] { "02 lobby", "LobbyScene", "LobbyCharacterViewer", "UIMotionInterval", "MainUI", "Menu", "LocalNotification", "InApp", "ChatManager", "PostChecker" },
        new[] { "03 area", "AreaScene" },
        new[] { "03.1 area select", "AreaSelectScene" },
        new[] { "04 field", "FieldCamera", "FieldManager", "FieldCameraHandler", "FieldParty", "FieldHPBar", "UIField" },
        new[] { "05 battle", "BattleManager", "BattleUI", "BattleResultUI", "BattleCameraManager", "BattleSkillEffect", "UIMotion", "ImageWithAlpha" },
        new[] { "06 gacha", "GachaScene", "Protocols.UIGachaInfo", "GachaCamera" },
        new[] { "06.1 special shop", "SpecialShopScene" },
        new[] { "07.1 colosseum lobby", "ColosseumLobby" },
        new[] { "07.2 colosseum battle", "ColosseumBattleManager", "BattleUI", "BattleResultUI", "BattleCameraManager", "BattleSkillEffect", "ImageWithAlpha", "UIMotion" },
        new[] { "08.1 tower lobby", "TowerLobby" },
        new[] { "08.2 tower battle", "TowerBattleManager", "BattleUI", "BattleResultUI", "BattleCameraManager", "BattleSkillEffect", "ImageWithAlpha", "UIMotion" },
        new[] { "09.1 week lobby", "WeekLobby" },
        new[] { "09.2 week battle", "WeekBattleManager", "BattleUI", "BattleResultUI", "BattleCameraManager", "BattleSkillEffect", "ImageWithAlpha", "UIMotion" },
        new[] { "10.1 special lobby", "SpecialLobby" },
        new[] { "10.2 special battle", "SpecialBattleManager", "BattleUI", "BattleResultUI", "BattleCameraManager", "BattleSkillEffect", "ImageWithAlpha", "UIMotion" },
        // The developers' scenes, opened and played on their own (the host's --scene).
        new[] { "map tester", "Tester" },
        new[] { "patch tester", "PatchTester" },
        new[] { "opening test", "OpeningTest" },
        new[] { "character viewer", "CharacterViewerManager", "ViewerCameraController" },
        new[] { "factory", "FactoryManager", "FactoryCharListUI", "FactoryCharacter" },
        new[] { "battle sandbox", "TestBattleManager", "BattleUI", "BattleResultUI", "BattleCameraManager", "BattleSkillEffect", "UIMotion", "ImageWithAlpha" },
    };

    // scene, holder class, field, class of the object it points at
    static readonly string[][] links =
    {
        new[] { "01 patch", "PatchScene", "pPatch", "PanelPatch" },
        new[] { "01 init", "InitScene", "pLogin", "PanelLogin" },
        new[] { "01 init", "InitScene", "pSignup", "PanelSignup" },
        new[] { "01 init", "InitScene", "pLoading", "PanelLoading" },
        new[] { "01 init", "InitScene", "pOpening", "PanelOpening" },
        new[] { "01.1 start battle", "StartBattleManager", "mainUI", "StartBattleUI" },
        new[] { "05 battle", "BattleManager", "mainUI", "BattleUI" },
        new[] { "05 battle", "BattleManager", "resultUI", "BattleResultUI" },
        new[] { "07.2 colosseum battle", "ColosseumBattleManager", "mainUI", "BattleUI" },
        new[] { "07.2 colosseum battle", "ColosseumBattleManager", "resultUI", "BattleResultUI" },
        new[] { "07.2 colosseum battle", "BattleSkillEffect", "illust", "ImageWithAlpha" },
        new[] { "08.2 tower battle", "TowerBattleManager", "mainUI", "BattleUI" },
        new[] { "08.2 tower battle", "TowerBattleManager", "resultUI", "BattleResultUI" },
        new[] { "08.2 tower battle", "BattleSkillEffect", "illust", "ImageWithAlpha" },
        new[] { "09.2 week battle", "WeekBattleManager", "mainUI", "BattleUI" },
        new[] { "09.2 week battle", "WeekBattleManager", "resultUI", "BattleResultUI" },
        new[] { "09.2 week battle", "BattleSkillEffect", "illust", "ImageWithAlpha" },
        new[] { "10.2 special battle", "SpecialBattleManager", "mainUI", "BattleUI" },
        new[] { "10.2 special battle", "SpecialBattleManager", "resultUI", "BattleResultUI" },
        new[] { "01.1 start battle", "BattleSkillEffect", "illust", "ImageWithAlpha" },
        new[] { "05 battle", "BattleSkillEffect", "illust", "ImageWithAlpha" },
        new[] { "10.2 special battle", "BattleSkillEffect", "illust", "ImageWithAlpha" },
        new[] { "battle sandbox", "TestBattleManager", "mainUI", "BattleUI" },
        new[] { "battle sandbox", "TestBattleManager", "resultUI", "BattleResultUI" },
        new[] { "battle sandbox", "BattleSkillEffect", "illust", "ImageWithAlpha" },
    };

    // scene, holder class, the field holding the part with the event, the event, the class of the object whose method
    // it calls, that method
    static readonly string[][] events =
    {
        new[] { "factory", "FactoryCharListUI", "list", "onValueChanged", "FactoryCharListUI", "OnValueChanged" },
    };

    // scene, holder class, the object's name and tag (null: untagged) where the code finds it by them
    static readonly string[][] names =
    {
        new[] { "02 lobby", "LobbyScene", "manager", null },
        new[] { "04 field", "FieldCamera", "Main Camera", "MainCamera" },
        new[] { "07.2 colosseum battle", "ColosseumBattleManager", "battle manager", "Battle Manager" },
        new[] { "08.2 tower battle", "TowerBattleManager", "battle manager", "Battle Manager" },
        new[] { "09.2 week battle", "WeekBattleManager", "battle manager", "Battle Manager" },
        new[] { "10.2 special battle", "SpecialBattleManager", "battle manager", "Battle Manager" },
    };

    // scene (null: every scene that holds the ui), holder class, field, the prefab (in Resources) it points at
    static readonly string[][] prefabs =
    {
        new[] { null, "Toast", "pref", "toast" },
    };

    // scene, holder class, field, the value the scene gives it
    static readonly object[][] values =
    {
        new object[] { "01.1 start battle", "StartBattleManager", "mapNumber", 1 },
        new object[] { "01.1 start battle", "StartBattleManager", "enemyCharacters", new[] { "2041", "2051" } },
        new object[] { "01.1 start battle", "StartBattleManager", "sound", "bgm_field" },
        new object[] { "patch tester", "PatchTester", "nextScene", "map tester" },
        new object[] { "battle sandbox", "TestBattleManager", "allyCharacters", new[] { "1021", "1071" } },
        new object[] { "battle sandbox", "TestBattleManager", "enemyCharacters", new[] { "2041", "2051" } },
        new object[] { "battle sandbox", "TestBattleManager", "mapNumber", 1 },
    };

    // scene, holder class, the engine part on each object of that class, the bones under its body (its first child)
    // that the code reads: the characters' models and the cameras the scene holds
    static readonly object[][] models =
    {
        new object[] { "character viewer", "ViewerCharacter", typeof(Animator), new[] { "Bip001 Spine", "Bip001 HeadNub" } },
        new object[] { "character viewer", "ViewerCamera", typeof(Camera), null },
        new object[] { "factory", "FactoryCharacter", typeof(Animator), null },
    };

    // scene, holder class, the parts the scene's object holding it holds (a prefab's description, Cloner.Describe):
    // lists stand under the owner they report to
    static readonly string[][] descriptions =
    {
        // the boxes and effects a draw shows (boxIdx 6, effIdx 2), the open effect and skip button: hidden until a draw
        new[] { "06 gacha", "GachaScene", "{ \"gachaList\": { \"class\": \"Protocols.UIGachaItemList\" }, \"boxes\": { \"count\": 7, \"with\": [\"UnityEngine.Animator\"] }, \"effects\": 3, \"inactive\": [\"boxes\", \"effects\", \"openEff\", \"skipBtn\"] }" },
        // the opening battle's hero selector, shown at its step
        new[] { "01.1 start battle", "StartBattleUI", "{ \"inactive\": [\"selector\", \"selectorContents\"] }" },
        new[] { "09.1 week lobby", "WeekLobby", "{ \"list\": {}, \"difficultyBtnList\": 3 }" },
        new[] { "10.1 special lobby", "SpecialLobby", "{ \"dungeonList\": {} }" },
        new[] { "opening test", "OpeningTest", "{ \"scene1\": {}, \"scene2\": {}, \"inactive\": [\"scene1\", \"scene2\"] }" },
        new[] { "character viewer", "CharacterViewerManager", "{ \"character\": {}, \"enemy\": {}, \"cam\": { \"speed\": 3, \"distance\": 6, \"horizontalDeg\": 30, \"verticalDeg\": 10, \"minVerticalDeg\": 0, \"maxVerticalDeg\": 20, \"minHorizontalDeg\": 0, \"maxHorizontalDeg\": 60 } }" },
        // the factory's three cameras, one active at a time: the normal one first
        new[] { "factory", "FactoryManager", "{ \"inactive\": [\"illust\", \"special\"] }" },
        // the character list's dropdown, whose event the scene links
        new[] { "factory", "FactoryCharListUI", "{ \"list\": {} }" },
        new[] { "01 init", "PanelSignup", "{ \"takeover\": \"PopupTakeoverInput\", \"termCheck\": {}, \"pInfoCheck\": {}, \"inactive\": [\"takeover\"] }" },
        new[] { "02 lobby", "MainUI", "{ \"boxes\": 5, \"topLayer\": \"TopLayer\" }" },
        new[] { "03 area", "AreaScene", "{ \"newBox\": { \"icon\": {}, \"twinkle\": {}, \"boxes\": {} }, \"inactive\": [\"newBox\"] }" },
    };

    // scene, holder class, the class of the parts it holds under it that no field names, how many, and the field
    // each one's index goes to (or null), then each one's own values (field, value, ...) where the scene gives them
    static readonly object[][] children =
    {
        // the ways to draw that the gacha scene holds: gacha 1 for gold, gacha 2 (the ten draw) for gold
        new object[] { "06 gacha", "Protocols.UIGachaItemList", "UIGachaItem", 2, null, new[] {
            new object[] { "gachaNo", 1, "priceType", MoneyType.GOLD, "priceValue", 300 },
            new object[] { "gachaNo", 2, "priceType", MoneyType.GOLD, "priceValue", 3000 } } },
        new object[] { "09.1 week lobby", "UIDays", "UIWeekSlot", 7, "day" },
    };

    // the cut-in's frames by rarity (four), in every battle scene; the cut-in waits inactive
    static readonly string[] battles = { "01.1 start battle", "05 battle", "07.2 colosseum battle", "08.2 tower battle", "09.2 week battle", "10.2 special battle", "battle sandbox" };

    // scene, holder class, array field, how many the scene holds, the engine part each one carries (or null), where
    // the code indexes into them: blank objects under the holder (the field's element type on each)
    static readonly object[][] arrays =
    {
        new object[] { "02 lobby", "LobbyCharacterViewer", "seats", 5, null },
        new object[] { "02 lobby", "LobbyCharacterViewer", "focus", 5, null },
    };

    public static void Register()
    {
        var missing = new SortedSet<string>();
        foreach (var s in scenes)
        {
            var types = new List<Type>();
            var names = new List<string> { s[0] };
            if (Array.IndexOf(noUi, s[0]) < 0) names.AddRange(ui);
            for (int i = 1; i < s.Length; i++) names.Add(s[i]);
            for (int i = 1; i < names.Count; i++)
            {
                var t = Find(names[i]);
                if (t != null) types.Add(t);
                else missing.Add(names[i]);
            }
            SceneManager.Register(s[0], types.ToArray());
        }
        foreach (var l in links)
        {
            Type holder = Find(l[1]), target = Find(l[3]);
            if (holder != null && target != null) SceneManager.Link(l[0], holder, l[2], target);
        }
        foreach (var n in names)
        {
            Type holder = Find(n[1]);
            if (holder != null) SceneManager.Name(n[0], holder, n[2], n[3]);
        }
        foreach (var s in scenes)
            if (s[0] != "-1 start") SceneManager.Arrange(s[0], ArrangeLayers);
        foreach (var d in descriptions)
            if (Find(d[1]) != null) SceneManager.Describe(d[0], Find(d[1]), d[2]);
        foreach (var e in events)
            if (Find(e[1]) != null && Find(e[4]) != null) SceneManager.Arrange(e[0], made => Listen(made, e));
        foreach (var c in children)
            if (Find((string)c[1]) != null && Find((string)c[2]) != null) SceneManager.Arrange((string)c[0], made => Children(made, c));
        foreach (var b in battles)
        {
            SceneManager.Value(b, Find("BattleSkillEffect"), "frames", new List<Sprite> { Frame(), Frame(), Frame(), Frame() });
            // the cut-in, shown by ShowSkillEffect for a special
            SceneManager.Describe(b, Find("BattleManager"), "{ \"inactive\": [\"skillEffect\"] }");
        }
        foreach (var a in arrays)
            if (Find((string)a[1]) != null) SceneManager.Arrange((string)a[0], made => Fill(made, a));
        foreach (var p in prefabs)
        {
            Type holder = Find(p[1]);
            if (holder == null) continue;
            var field = holder.GetField(p[2]);
            string prefab = p[3];
            foreach (var s in scenes)
                if (p[0] == s[0] || (p[0] == null && Array.IndexOf(noUi, s[0]) < 0))
                    SceneManager.Arrange(s[0], made =>
                    {
                        foreach (var go in made)
                            if (go.GetComponent(holder) != null) field.SetValue(go.GetComponent(holder), Resources.Load(prefab, field.FieldType));
                    });
        }
        foreach (var v in values)
        {
            Type holder = Find((string)v[1]);
            if (holder != null) SceneManager.Value((string)v[0], holder, (string)v[2], v[3]);
        }
        foreach (var m in models)
            if (Find((string)m[1]) != null) SceneManager.Arrange((string)m[0], made => Model(made, m));
        if (missing.Count > 0) Debug.LogWarning("scene table: not in the build: " + string.Join(", ", missing));
    }

    // The popup layers as their prefab holds them: each with its cover as a child (the layers count their popups
    // among their children), SystemLayer with the question, alarm and shortage popups it copies.
    static void ArrangeLayers(List<GameObject> made)
    {
        Type cover = Find("UICover");
        foreach (var go in made)
            foreach (var layer in new[] { "PopupLayer", "SystemLayer" })
            {
                Type t = Find(layer);
                Component c = t == null ? null : go.GetComponent(t);
                if (c == null || cover == null) continue;
                var child = new GameObject("cover");
                child.transform.SetParent(go.transform, false);
                t.GetField("cover").SetValue(c, child.AddComponent(cover));
                if (layer != "SystemLayer") continue;
                foreach (var f in new[] { "prefPopup", "prefAlarm", "prefShortage" })
                {
                    var field = t.GetField(f);
                    field.SetValue(c, Resources.Load("popup " + field.FieldType.Name.ToLower(), field.FieldType));
                }
            }
    }

    // One row of arrays: the blank objects under the scene's holder, set as its array field.
    static void Fill(List<GameObject> made, object[] a)
    {
        Type t = Find((string)a[1]);
        foreach (var go in made.ToArray())
        {
            Component c = go.GetComponent(t);
            if (c == null) continue;
            var field = t.GetField((string)a[2]);
            Type et = field.FieldType.GetElementType();
            var list = Array.CreateInstance(et, (int)a[3]);
            for (int i = 0; i < list.Length; i++)
            {
                var child = new GameObject(a[2] + " " + i);
                child.transform.SetParent(go.transform, false);
                made.Add(child);
                if (a[4] != null) child.AddComponent((Type)a[4]);
                list.SetValue(et == typeof(GameObject) ? child : et == typeof(Transform) ? child.transform : (object)child.AddComponent(et), i);
            }
            field.SetValue(c, list);
        }
    }

    // One row of models: the part on each object holding the class, and its body with the bones.
    static void Model(List<GameObject> made, object[] m)
    {
        Type t = Find((string)m[1]);
        foreach (var go in made.ToArray())
        {
            if (go.GetComponent(t) == null) continue;
            go.AddComponent((Type)m[2]);
            if (m[3] == null) continue;
            var body = new GameObject("body");
            body.transform.SetParent(go.transform, false);
            made.Add(body);
            foreach (var bone in (string[])m[3])
            {
                var b = new GameObject(bone);
                b.transform.SetParent(body.transform, false);
                made.Add(b);
            }
        }
    }

    // One row of events: the method of the scene's object holding its class added to the part's event.
    static void Listen(List<GameObject> made, string[] e)
    {
        Component holder = null, target = null;
        foreach (var go in made) { holder = holder ?? go.GetComponent(Find(e[1])); target = target ?? go.GetComponent(Find(e[4])); }
        if (holder == null || target == null) return;
        object part = holder.GetType().GetField(e[2]).GetValue(holder);
        object ev = part.GetType().GetProperty(e[3]).GetValue(part);
        var add = ev.GetType().GetMethod("AddListener");
        add.Invoke(ev, new object[] { Delegate.CreateDelegate(add.GetParameters()[0].ParameterType, target, e[5]) });
    }

    // One row of children: blank objects of the class under the scene's holder, each its index in the field named.
    static void Children(List<GameObject> made, object[] c)
    {
        Type holder = Find((string)c[1]), part = Find((string)c[2]);
        foreach (var go in made.ToArray())
        {
            if (go.GetComponent(holder) == null) continue;
            for (int i = 0; i < (int)c[3]; i++)
            {
                var child = new GameObject(c[2] + " " + i);
                child.transform.SetParent(go.transform, false);
                made.Add(child);
                var p = child.AddComponent(part);
                if (c[4] != null)
                {
                    var f = part.GetField((string)c[4]);
                    f.SetValue(p, Enum.ToObject(f.FieldType, i));
                }
                if (c.Length > 5)
                {
                    var own = ((object[][])c[5])[i];
                    for (int k = 0; k < own.Length; k += 2) part.GetField((string)own[k]).SetValue(p, own[k + 1]);
                }
            }
        }
    }

    static Sprite Frame()
    {
        return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero, 100f);
    }

    public static Type Find(string name)
    {
        foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
        {
            var t = asm.GetType(name);
            if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
        }
        return Type.GetType(name + ", Game");
    }
}
