using System;
using System.Linq;
using Galrarel;
using Galrarel.Network;
using StandIn;
using UnityEngine;
using Xunit;

// What the client holds and shows after the stand-in server's replies, through Reef's requests
// and the model in Reef.user, for a player who signed up and reached the lobby (Play.Lobby).
[Collection("engine")]
public class ReplyTests : IDisposable
{
    StandInServer server;

    public void Dispose()
    {
        if (server != null) server.Stop();
        EngineLoop.Reset();
    }

    static T Send<T>(T req) where T : Request
    {
        Assert.True(Play.Until(() => req.isDone), "timed out");
        Assert.False(req.isError, req.error);
        return req;
    }

    [Fact]
    public void ThePlayerHoldsTheTablesItemsListsTheBannersAndStartsTheLevelAtZeroExp()
    {
        server = Play.Lobby("kai");
        var user = Reef.user;
        // The profile's exp within the level (PopupUserInfo) reads from 0 up.
        Assert.Equal(0, Formula.expInLevel(user));
        Assert.Equal(ExpSheet.sheet.GetItem(user.level + 1).exp - ExpSheet.sheet.GetItem(user.level).exp, Formula.maxExpInLevel(user));
        // The loading fetched both banner lists; the notice and event lists show the ListMedium ones.
        Assert.NotEmpty(user.noticeMgr.GetNoticeListByType(NoticeBannerType.ListMedium));
        Assert.NotEmpty(user.eventMgr.GetEventList(EventBannerType.ListMedium));

        // A post (its popup names the item) and the login stamp give items of the item table.
        var post = Send(Reef.SetPostInfo()).response;
        Assert.NotNull(ItemSheet.sheet.GetItem(post.post_list.Single().item_no_1));
        var stamp = Send(Reef.SetLoginStamp()).response.i_list;
        Assert.NotEmpty(post.item_list);
        Assert.NotEmpty(stamp);
        foreach (var got in post.item_list.Concat(stamp))
            Assert.NotNull(user.inventory.FindItemByNum(got.i_num).data);
    }

    [Fact]
    public void RuneRepliesAnswerTheRuneSent()
    {
        server = Play.Lobby("kai");
        var runes = Reef.user.runes;
        Send(Reef.SetRuneMake("7001"));
        Send(Reef.SetRuneMake("7003"));
        var made = runes.GetNotEquipItems();
        string a = made.Single(r => r.no == "7001").ii_num, b = made.Single(r => r.no == "7003").ii_num;
        Assert.NotEqual(a, b);

        var hero = Reef.user.characters["1021"];
        Send(Reef.SetRunePutOn("1021", b, 0));
        Assert.Same(runes.FindItem(b), hero.runes[0]);
        Assert.Equal("7003", hero.runes[0].no);
        Send(Reef.SetRuneTakeOff("1021", 0));
        Assert.Null(hero.runes[0]);
        Assert.False(runes.FindItem(b).isEquip);

        Send(Reef.SetRuneCrack("7003"));
        Assert.Null(runes.FindItem(b));
        Assert.NotNull(runes.FindItem(a));
    }

    [Fact]
    public void AnExpeditionStartsOnTheRepliedPartyAndTheShorteningEndsIt()
    {
        server = Play.Lobby("kai");
        var exp = Reef.user.expedition;
        // The party reply's open expedition parties.
        Assert.True(exp.parties[0].isOpen);
        Assert.True(exp.ablePartyCount > 0);

        exp.ResetExpeditions();
        var mission = exp.GetExpeditionsToShow().First();
        var party = exp.parties[0];
        party.SetMember(0, Reef.user.characters["1021"]);
        Send(Reef.SetExpeditionStart(mission.data.mission_no, party.idx, party, mission.data.ap + party.cost));
        var doing = exp.GetDoingExpeditionOrNull(0);
        Assert.Equal(ExpeditionState.Progress, doing.state);

        Reef.user.inventory.AddOrUpdateItem(new ItemResponse { i_num = "77", item_no = "1002", item_cnt = 2, status = ItemStatus.ON });
        Send(Reef.SetUseItemTimeShortenExpedition("77", 2, 0));
        Assert.Equal(ExpeditionState.End, doing.state);
    }

    [Fact]
    public void AMultiDrawGivesSeveralItems()
    {
        server = Play.Lobby("kai");
        Assert.Single(Send(Reef.SetBuyGItem(1, (int)MoneyType.GOLD)).response.ilist);
        var drawn = Send(Reef.SetBuyGItem(2, (int)MoneyType.GOLD)).response.ilist;
        Assert.Equal(10, drawn.Count);
        foreach (var got in drawn)
            Assert.Equal(got.item_no, Reef.user.inventory.FindItemByNum(got.i_num).no);
    }
}
