/*
 * Runs two saves, Alice and Bob, through the arena against a local ArenaServer. Each test
 * instance's constructor finds a free loopback port, starts the server there and points the game
 * at it through ARENA_SERVER, and Dispose stops it. The Arena helper loads one save, names the
 * fighter, raises it to a level and opens the arena panel, which uploads that fighter, so loading
 * the other save afterwards shows the first one as an opponent. Handlers set on the server's
 * point-upload path fix points from the test side, and clicks, waits and label reads go through
 * Fresh's Do, Text and Player.Find.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using static Fresh;

public class ArenaTests : IDisposable
{
    /// <summary>
    /// xUnit builds the class anew for each test, so every test gets its own server; Fresh turns
    /// off parallel runs, so ARENA_SERVER only ever names the running test's server.
    /// </summary>
    readonly ArenaServer server = new ArenaServer();
    /// <summary>
    /// Two temporary files serve as the two players' saves; Arena reopens one or the other by path,
    /// so each keeps its own name, level and points between switches.
    /// </summary>
    readonly string alice = Path.GetTempFileName(), bob = Path.GetTempFileName();

    public ArenaTests()
    {
        // Binding port 0 lets the system pick a free port; the probe is stopped to release that
        // port, and the server then starts on it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server.Start(port);
        // This has to be set before any Arena call starts the game, since the game takes the arena
        // address from it.
        Environment.SetEnvironmentVariable("ARENA_SERVER", "http://127.0.0.1:" + port);
    }

    public void Dispose() { server.Stop(); }

    /// <summary>A save named NAME at LEVEL, in town with the arena panel open.</summary>
    static void Arena(string save, string name, int level)
    {
        Game(save);
        Do("wait 3", "type Name " + name, "click Rename");
        // The level is raised only when the save is below it; the experience sent is the sum of l
        // × 100 for l from 1 to level − 1, e.g. 100 + 200 + 300 + 400 + 500 = 1500 for level 6, so
        // reopening a save already at that level adds nothing.
        if (Init<CharacterProperty>().C_property.Level < level)
            Messenger.Broadcast("AddExp", Enumerable.Range(1, level - 1).Sum(l => l * 100));
        PlayerPrefs.SetInt("GuideLv5", 1);
        // The guide clicks in ToTown are given only while Guide1 is still 0, so a save opened a
        // second time goes straight into the town.
        ToTown(PlayerPrefs.GetInt("Guide1") == 0);
        Do("click ArenaTab", "wait 1", "click MapTab", "click ArenaTab", "wait 1");
    }

    [Fact]
    public void ProfileUploadsTheFighterAndShowsPointsRatesAndRank()
    {
        Arena(alice, "Alice", 6);
        // Name and points come back with a trailing space, so these strings must match exactly,
        // space included.
        Assert.Equal("0 ", Text("ArenaProfile/Points"));
        Assert.Equal("1", Text("ArenaProfile/Rank"));
        Assert.Equal("Lv.6", Text("ArenaProfile/Level"));
        Assert.Equal("Victory Rate 0.00%      (0/0)", Text("WinRate"));
        Assert.NotNull(Player.Find("ArenaMenu"));
        Do("click RankingTab", "wait 0.5");
        // The ranking row carries the uploaded fighter's data, so the name, level and maximum HP
        // compared here are what reached the server.
        OtherPlayerData uploaded = Player.Find("RankingGrid/FighterRow(Clone)").GetComponent<ArenaDataPlayer>().m_PlayerData;
        Assert.Equal(("Alice ", 6, Init<CharacterProperty>().C_property.MaxHp), (uploaded.name, uploaded.lv, uploaded.maxHp));
    }

    [Fact]
    public void NearbyListShowsPlayersWithinReachOfMyPoints()
    {
        Arena(alice, "Alice", 6);
        Arena(bob, "Bob", 7);
        // The first handler adds a fighter with id far at 900 points; the second gives the current
        // save, Bob's, 50, while Alice stays at 0. Only Bob and Alice are expected nearby, so 900
        // is out of reach of 50 and 0 is within it.
        server.Handle("ArenaLoadseverResult/UploadPointUserPHP", f => f == "set_iduser" ? "far" : "900");
        server.Handle("ArenaLoadseverResult/UploadPointUserPHP", f => f == "set_iduser" ? PlayerPrefs.GetString("UniqueID") : "50");
        Do("click NearbyTab", "wait 0.5");
        PlayerInfor[] rows = Player.Find("NearbyGrid").GetComponentsInChildren<PlayerInfor>();
        // Rows put Bob, level 7, ahead of Alice, and each reads as LvN:Name with the name's
        // trailing space.
        Assert.Equal(new[] { "Lv7:Bob ", "Lv6:Alice " }, rows.Select(r => r.m_name.text));
        Assert.Equal("1", rows[0].m_Ranks.text);
    }

    [Fact]
    public void MatchupListsTheOthersCoolsDownItsRefreshGatesByLevelAndInspects()
    {
        Arena(alice, "Alice", 4);
        Arena(bob, "Bob", 7);
        // Bob, at level 7, is offered only Alice, the one other fighter on the server.
        Do("click MatchupTab", "wait 0.5");
        ArenaDataPlayer row = Player.Find("MatchupGrid/FighterRow(Clone)").GetComponent<ArenaDataPlayer>();
        Assert.Single(Player.Find("MatchupGrid").GetComponentsInChildren<ArenaDataPlayer>());
        Assert.Equal("Alice ", row.m_PlayerData.name);
        Assert.Equal(4, row.m_PlayerData.lv);
        // Refresh has a cooldown: it is disabled right after the list loads and enabled again once
        // ten seconds pass.
        Assert.False(Player.Find("Refresh").GetComponent<UIButton>().enabled);
        Do("wait 10");
        Assert.True(Player.Find("Refresh").GetComponent<UIButton>().enabled);

        Do("click MatchupGrid/FighterRow(Clone)");
        Assert.Equal("Alice ", Text("PlayerInfo/Name"));
        Assert.Equal(row.m_PlayerData.Atk.ToString(), Text("PlayerInfo/Damage"));
        // A touch at 640, 360 and its release close the info panel; Player.Find throwing
        // ArgumentException is how these tests show an object is gone.
        Do("touch 640 360", "untouch");
        Assert.Throws<ArgumentException>(() => Player.Find("PlayerInfo"));

        // Bob's attack puts him on Alice's history; the level gate holds there too.
        Do("wait 10", "click MatchupGrid/FighterRow(Clone)/Fight", "wait 5");
        KillTheOtherFighter();
        Do("wait 0.5");
        // Reloading Alice at level 4 puts her three levels below Bob; her history row for him then
        // refuses the fight with a warning, and the scene stays on GamePrepare.
        Arena(alice, "Alice", 4);
        Do("click HistoryTab", "wait 0.5", "click HistoryGrid/FighterRow(Clone)/Fight");
        Assert.Equal("Can't enter the arena!", Text("WarningWindow/Title"));
        Assert.Equal("GamePrepare", Application.loadedLevelName);
    }

    [Fact]
    public void RankingsListEveryoneBestFirstWithMedals()
    {
        Arena(alice, "Alice", 6);
        Arena(bob, "Bob", 7);
        // Bob's points are set to 40 while Alice's stay at 0, which decides the order checked
        // below.
        server.Handle("ArenaLoadseverResult/UploadPointUserPHP", f => f == "set_iduser" ? PlayerPrefs.GetString("UniqueID") : "40");
        Do("click RankingTab", "wait 0.5");
        ArenaDataPlayer[] rows = Player.Find("RankingGrid").GetComponentsInChildren<ArenaDataPlayer>();
        Assert.Equal(new[] { "Bob ", "Alice " }, rows.Select(r => r.m_txtname.text));
        Assert.Equal("40", rows[0].m_txtpoits.text);
        // First and second place each show their own medal, and the second row's data records rank
        // 2.
        Assert.True(rows[0].m_iconrank1.activeSelf);
        Assert.True(rows[1].m_iconrank2.activeSelf);
        Assert.Equal(2, rows[1].m_PlayerData.rankArena);
    }

    /// <summary>
    /// The arena opponent runs as _InitAI(Clone); a reduction far above any HP in these fights ends
    /// the fight at once.
    /// </summary>
    static void KillTheOtherFighter() { GameObject.Find("_InitAI(Clone)").GetComponent<AIProperty>().ReduceHp(1000000); }
    /// <summary>
    /// Fight-scene labels are UnityEngine.UI.Text, unlike the town panels, which Fresh.Text reads
    /// as UILabel.
    /// </summary>
    static string Said(string name) { return Player.Find(name).GetComponent<UnityEngine.UI.Text>().text; }

    [Fact]
    public void FightCountsDownBothSidesHitAndTheEndIsUploadedAndReadBack()
    {
        Arena(alice, "Alice", 6);
        Arena(bob, "Bob", 7);
        Do("click MatchupTab", "wait 0.5", "click MatchupGrid/FighterRow(Clone)/Fight", "wait 0.5");
        // Half a second after Fight the Arena scene is loaded, and a second later the countdown
        // shows 3.
        Assert.Equal("Arena", Application.loadedLevelName);
        Do("wait 1");
        Assert.Equal("3", Said("Countdown"));
        Do("wait 8");
        AIProperty other = GameObject.Find("_InitAI(Clone)").GetComponent<AIProperty>();
        // After eight more seconds both sides have been hit: the AI is below its MaxHp and the
        // hero below its arena maximum.
        Assert.True(other.curHp < other.MaxHp);
        BaseProperty hero = Init<CharacterProperty>().C_property;
        Assert.True(hero.CurHpArena < hero.MaxHpArena);
        // A potion heals the arena pool by 60% of its maximum while the stage HP is full.
        Init<CharacterKnapsack>().SetProp(PropEnum.HPPotion, 1);
        int before = hero.CurHpArena;
        Do("click HPPotion");
        // The cap matters when the heal overshoots: with a maximum of 1000 and 700 before, 700 +
        // 600 = 1300 is held to 1000.
        Assert.Equal(Math.Min(before + (int)(hero.MaxHpArena * 0.6f), hero.MaxHpArena), hero.CurHpArena);

        KillTheOtherFighter();
        Do("wait 0.5");
        Assert.NotNull(Player.Find("EndPanel/Victory"));
        // A first win between two fighters at 0 points gives 15, and Alice's total reads 0.
        Assert.Equal("15(+15)", Said("PlayerPoints"));
        Assert.Equal("0", Said("OtherPoints"));
        Do("click Continue", "wait 0.5", "click ArenaTab", "wait 1");
        Assert.Equal("15 ", Text("ArenaProfile/Points"));
        // Back in town the new total of 15 and the 1/1 record are read from the server again.
        Assert.Equal("Victory Rate 100.00%      (1/1)", Text("WinRate"));

        // A lost fight: losing to a far weaker fighter costs the most, as winning against one gives the least.
        server.Handle("ArenaLoadseverResult/UploadPointUserPHP", f => f == "set_iduser" ? PlayerPrefs.GetString("UniqueID") : "100");
        // Bob now holds 100 points against Alice's 0 and is made to lose: he drops 20 to 80 and
        // she gains 20, more than the 15 of the first, even win.
        Do("click MapTab", "click ArenaTab", "wait 1", "click MatchupTab", "wait 0.5", "click MatchupGrid/FighterRow(Clone)/Fight", "wait 5");
        // ReduceHPArena on the hero's CharacterControl drains the arena pool, which ends the fight
        // as a loss.
        GameObject.Find("CharacterControl").GetComponent<CharacterControl>().ReduceHPArena(1000000);
        Do("wait 0.5");
        Assert.NotNull(Player.Find("EndPanel/Lose"));
        Assert.Equal("80(-20)", Said("PlayerPoints"));
        Assert.Equal("20(+20)", Said("OtherPoints"));
    }

    [Fact]
    public void DefenceHistoryShowsWhoAttackedAndARevengeIsMarked()
    {
        Arena(alice, "Alice", 6);
        Arena(bob, "Bob", 7);
        // Bob attacks Alice and wins, which records a failed defence on Alice's side.
        Do("click MatchupTab", "wait 0.5", "click MatchupGrid/FighterRow(Clone)/Fight", "wait 5");
        KillTheOtherFighter();
        Do("wait 0.5");

        Arena(alice, "Alice", 6);
        Assert.Equal("Defense Rate 0.00%      (0/1)", Text("DefenseRate"));
        Do("click HistoryTab", "wait 0.5");
        ArenaDataPlayer row = Player.Find("HistoryGrid/FighterRow(Clone)").GetComponent<ArenaDataPlayer>();
        Assert.Equal("Bob ", row.m_txtname.text);
        Assert.Equal("Defense Failed", row.m_txtresultDefense.text);
        Assert.Equal("Revenge", row.m_txtbattle.text);
        // Fighting from a history row marks the coming fight as revenge in ManageSaveData.
        Do("click HistoryGrid/FighterRow(Clone)/Fight", "wait 5");
        Assert.True(ManageSaveData.m_dataPlayerFight.m_isRevenge);
        KillTheOtherFighter();
        Do("wait 0.5", "click Continue", "wait 0.5", "click ArenaTab", "wait 1", "click HistoryTab", "wait 0.5");
        row = Player.Find("HistoryGrid/FighterRow(Clone)").GetComponent<ArenaDataPlayer>();
        // After a won revenge the row shows the revenge-done marker instead of the fight button,
        // and the win counts in Alice's victory rate.
        Assert.True(row.m_btrevengeOK.activeSelf);
        Assert.False(row.m_btfight.activeSelf);
        Assert.Equal("Victory Rate 100.00%      (1/1)", Text("WinRate"));
    }

    [Fact]
    public void IconChoiceSavesTheIconAndClosesTheChooser()
    {
        Arena(alice, "Alice", 6);
        Do("click ChangeIcon", "wait 0.1");
        Assert.Equal(28, Player.Find("IconGrid").transform.childCount);
        // The #6 suffix picks one of the many IconItem(Clone) objects; the saved id 5 and the
        // texture name Icon5 must agree.
        Do("click IconGrid/IconItem(Clone)#6");
        Assert.Equal(5, PlayerPrefs.GetInt("IDICon"));
        Assert.Equal("Icon5", Player.Find("MyIcon").GetComponent<UITexture>().mainTexture.name);
        Assert.Throws<ArgumentException>(() => Player.Find("IconGrid"));
    }

    [Fact]
    public void BossRowsOpenInTurnAndPayGoldOnlyTheFirstTime()
    {
        Arena(alice, "Alice", 6);
        Do("click BossTab", "wait 0.1");
        ArenaDataPlayer[] rows = Player.Find("BossGrid").GetComponentsInChildren<ArenaDataPlayer>();
        // Of the ten boss rows only the first can be fought; the second stays locked until the
        // first is beaten.
        Assert.Equal(10, rows.Length);
        Assert.True(rows[0].m_btfight.activeSelf);
        Assert.True(rows[1].m_bosslock.activeSelf);
        Assert.False(rows[1].m_btfight.activeSelf);
        int gold = Init<CharacterProperty>().Gold;

        Do("click BossGrid/FighterRow(Clone)/Fight", "wait 5");
        KillTheOtherFighter();
        Do("wait 0.5");
        // The first win pays 5000 gold and raises BossOpen to 1, which opens the next row.
        Assert.Equal("+ 5000 gold", Said("Gold"));
        Assert.Equal(gold + 5000, Init<CharacterProperty>().Gold);
        Assert.Equal(1, PlayerPrefs.GetInt("BossOpen"));

        Do("click Continue", "wait 0.5", "click ArenaTab", "wait 1", "click BossTab", "wait 0.1");
        // A boss already paid shows Rewards received!, and beating it again leaves the gold where
        // it was.
        Assert.Equal("Rewards received!", Player.Find("BossGrid/FighterRow(Clone)/Result").GetComponent<UILabel>().text);
        Do("click BossGrid/FighterRow(Clone)/Fight", "wait 5");
        KillTheOtherFighter();
        Do("wait 0.5");
        Assert.Equal("You received this boss reward!", Said("Gold"));
        Assert.Equal(gold + 5000, Init<CharacterProperty>().Gold);
    }
}
