// The host's stand-in for the person at the screen, so that a run goes from the first launch to the lobby on its
// own: each frame it answers what the game waits on with the tap a player would give. Classes are named as text
// (as in the scene table), so one left out of the build only leaves its tap out.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Person
{
    static readonly string name = "p" + Environment.TickCount % 100000;
    static object lastPatchState, lastBattleState;

    public static void Tap()
    {
        // the patch's download question: OK
        var patch = Find("PanelPatch");
        if (patch != null)
        {
            object s = Get(patch, "stateValue");
            if (s.ToString() == "Warning" && !s.Equals(lastPatchState)) Call(patch, "OnClickOk");
            lastPatchState = s;
        }
        // the language on the first launch: keep the one offered
        var language = Find("PopupLanguage");
        if (language != null) Call(language, "OnCancel");
        // the nickname at sign-up
        var userName = Find("PopupUserName");
        if (userName != null && Get(userName, "onOk") != null && string.IsNullOrEmpty(((InputField)Get(userName, "input")).text))
        {
            ((InputField)Get(userName, "input")).text = name;
            Call(userName, "OnClickOk");
        }
        // the opening battle: the first hero offered, and its card at the end
        var battle = Find("StartBattleManager");
        object battleState = battle == null ? null : Get(battle, "stateValue");
        if (battleState != null && battleState.ToString() == "SELECTMEMBER" && !battleState.Equals(lastBattleState))
            Call(Find("StartBattleUI"), "OnSelectCharacter", "1021");
        lastBattleState = battleState;
        var exit = Find("StartBattleExit");
        if (exit != null && battleState != null && battleState.ToString() == "EXIT") Call(exit, "OnClickOk");
        // a new hero's popup: close it
        var newHero = Find("PopupNewCharacter");
        if (newHero != null) Call(newHero, "OnClose");
    }

    static Component Find(string type)
    {
        Type t = SceneTable.Find(type);
        if (t == null) return null;
        var find = typeof(UnityEngine.Object).GetMethod("FindObjectOfType", Type.EmptyTypes).MakeGenericMethod(t);
        return (Component)find.Invoke(null, null);
    }

    static object Get(Component c, string member)
    {
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        var f = c.GetType().GetField(member, all);
        if (f != null) return f.GetValue(c);
        return c.GetType().GetProperty(member, all).GetValue(c);
    }

    static void Call(Component c, string method, params object[] args)
    {
        c.GetType().GetMethod(method, Array.ConvertAll(args, a => a.GetType())).Invoke(c, args);
    }
}
