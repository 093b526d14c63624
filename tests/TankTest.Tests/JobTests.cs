/*
 * Plays each job through the one running game that all these tests share. A test puts the game on
 * a known screen with Go, then drives touches at points of the 800 by 480 panel and the Back key.
 * It reads the game's static fields, and private fields by reflection, inside Do, so the reads
 * happen on the game thread between frames. The tests run one at a time and share that game, its
 * static state and its stored profile. That is why many of them begin by setting the coins, dengji
 * or owned tanks that their asserts depend on.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using tankTest;
using tankTest.Action;
using tankTest.fuwen;
using tankTest.State;
using tankTest.tank;
using tankTest.User;
using Xunit;

namespace TankTest.Tests
{
    /// <summary>One test for each job of shared/JOBS.md, played through the running game.</summary>
    [Collection("game")]
    public class JobTests
    {
        readonly GameFixture f;
        public JobTests(GameFixture f) { this.f = f; }

        /// <summary>
        /// Replaces ytanke with catalogue entries by index (0 is T1, 1 is T2, 2 is T3, as the
        /// asserts below show) and equips a clone of the first entry. At least one index must be
        /// given, since catalogue[0] is read.
        /// </summary>
        void Owned(params int[] catalogue)
        {
            f.Do(() =>
            {
                user.ytanke.Clear();
                foreach (int i in catalogue)
                    user.ytanke.Add(Tankxinxi.jtankxinxi()[i]);
                user.chuzhan = Tankxinxi.jtankxinxi()[catalogue[0]].Clone();
            });
        }

        /// <summary>The coins and the owned tanks.</summary>
        string Purse()
        {
            return f.Do(() => user.jinbi + "," + string.Join("+", user.ytanke.Select(t => t.tankName)));
        }

        [Fact]
        public void Job01_StartReadsTheFirstProfileAndSavesIt()
        {
            // The fixture emptied the isolated store before the game started, so these are the
            // values a first start writes: dengji 1, chuzhan T1, jinbi 500, jingyan 0 and ytanke
            // T1. The file check shows that they were saved.
            Assert.Equal("1,T1,500,0,T1", f.FirstProfile);
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                Assert.True(store.FileExists("用户信息\\用户信息.xml"));
        }

        [Fact]
        public void Job02_BaseScreenLeadsToEachBuildingAndAnimates()
        {
            // Each building tap leaves the main screen, so Go puts a fresh main screen back before
            // the next tap.
            f.Go(new MainScreenState());
            f.Tap(150, 210);
            f.WaitFor<SellCenterState>();
            f.Go(new MainScreenState());
            f.Tap(620, 340);
            f.WaitFor<depotState>();
            f.Go(new MainScreenState());
            f.Tap(420, 200);
            f.WaitFor<MenuState>();
            f.Go(new MainScreenState());
            f.Tap(750, 430);
            f.WaitFor<tollState>();
            MainScreenState home = f.Go(new MainScreenState());
            // The tap on (260, 120) opens nothing: five frames later the same instance is still
            // current.
            f.Tap(260, 120);
            f.Frames(5);
            Assert.Same(home, f.Screen);

            var rivers = new HashSet<object>();
            // Until polls once per frame. The set grows on each new riverNum, and the loop ends
            // once four distinct values have been seen, within 20 seconds.
            f.Until(() => rivers.Add(GameFixture.Get(home, "riverNum")) && rivers.Count == 4, 20);
            f.Frames(300);
            List<unstabletextNode> labels = (List<unstabletextNode>)GameFixture.Get(home, "textNodes");
            var drift = labels.Select(l => new HashSet<Vector2>()).ToArray();
            // Driver runs one queued action per update, so each Do lands on a later frame and the
            // ten samples span ten frames. Every label must show at least two positions.
            for (int frame = 0; frame < 10; frame++)
                f.Do(() => { for (int i = 0; i < labels.Count; i++) drift[i].Add(labels[i].UnstableP); });
            Assert.All(drift, seen => Assert.True(seen.Count > 1));
        }

        [Fact]
        public void Job03_MenuTogglesSoundOpensAboutQuitsAndGoesBack()
        {
            MenuState menu = f.Go(new MenuState());
            // The sound flag is read first, so the test holds whichever way an earlier test left
            // it.
            bool sound = GameMain.yinb;
            f.Tap(250, 220);
            Assert.Equal(!sound, GameMain.yinb);
            // With yinb true the music node shows the menu's off texture; otherwise it shows the
            // on texture.
            Assert.Same(GameFixture.Get(menu, GameMain.yinb ? "off" : "on"), ((unstabletextNode)GameFixture.Get(menu, "music")).UnstableTexture);
            f.Tap(250, 220);
            Assert.Equal(sound, GameMain.yinb);
            f.Tap(400, 120);
            f.WaitFor<guanyuState>();

            f.Go(new MenuState());
            // This is cleared first so that a quit noted by an earlier test is not counted.
            // HeldGame turns the game's quit request into QuitAsked and keeps the game running.
            f.QuitAsked = false;
            f.Tap(410, 330);
            f.Until(() => f.QuitAsked, 5);
            // Because the game keeps running after the quit request, the tap on (600, 200) can
            // still lead back to the main screen.
            f.Tap(600, 200);
            f.WaitFor<MainScreenState>();
        }

        [Fact]
        public void Job04_AboutTextScrollsWithinItsRange()
        {
            guanyuState about = f.Go(new guanyuState());
            float Y() { return f.Do(() => ((Vector2)GameFixture.Get(about, "position")).Y); }
            f.Press(400, 300);
            f.Move(400, 200);
            f.Frames(2);
            // The asserted values fit -2 plus the drag measured from the press point, capped at
            // 198. Moving to 200 gives -102 and to 500 gives 198. Moving to 600 would give 298 but
            // is held at 198, and moving to 400 then gives 98, so the cap does not lose the drag.
            Assert.Equal(-102, Y());
            f.Move(400, 500);
            f.Frames(2);
            Assert.Equal(198, Y());
            f.Move(400, 600);
            f.Frames(2);
            Assert.Equal(198, Y());
            f.Move(400, 400);
            f.Frames(2);
            Assert.Equal(98, Y());
            f.Release(400, 400);

            // Two drags land exactly on -520, the end of the range; a drag back from there still moves it.
            foreach (int[] drag in new[] { new[] { 460, 0 }, new[] { 400, 242 }, new[] { 300, 358 } })
            {
                f.Press(400, drag[0]);
                f.Move(400, drag[1]);
                f.Release(400, drag[1]);
                f.Frames(2);
            }
            // Starting from 98, the first drag adds -460 for -362 and the second adds -158 for
            // -520. The third adds 58, giving -462.
            Assert.Equal(-462, Y());
        }

        [Fact]
        public void Job05_ShopPagesAndBuysOnlyWhatTheCoinsPayFor()
        {
            Owned(0);
            f.Do(() => user.jinbi = 500);
            SellCenterState shop = f.Go(new SellCenterState());
            f.Until(() => (bool)GameFixture.Get(shop, "TankShow"));
            f.Tap(230, 45);
            // Paging back from the first tank stays at index 0.
            Assert.Equal(0, GameFixture.Get(shop, "nowTankNum"));
            f.Tap(600, 45);
            Assert.Equal(1, GameFixture.Get(shop, "nowTankNum"));
            f.Tap(590, 430);
            // Buying the second tank, T2, takes jinbi from 500 down to 200 and sets cg.
            Assert.Equal("200,T1+T2", Purse());
            Assert.True((bool)GameFixture.Get(shop, "cg"));
            for (int i = 0; i < 4; i++)
                f.Tap(600, 45);
            Assert.Equal(4, GameFixture.Get(shop, "nowTankNum"));
            f.Tap(590, 430);
            // 200 coins do not pay for the tank at index 4, so jinbi and ytanke stay as they were
            // and jib is set.
            Assert.Equal("200,T1+T2", Purse());
            Assert.True((bool)GameFixture.Get(shop, "jib"));
            f.Tap(170, 430);
            f.WaitFor<MainScreenState>();
        }

        [Fact]
        public void Job06_DepotSwipesEquipsAndSellsAllButOne()
        {
            // T1 and T2 are owned, T1 is equipped and jinbi is 0, so after the sale jinbi equals
            // the price paid.
            Owned(0, 1);
            f.Do(() => user.jinbi = 0);
            depotState depot = f.Go(new depotState());
            f.Press(400, 200);
            f.Move(300, 200);
            // A drag 250 pixels to the left, made in two moves, turns to the next tank, index 1.
            f.Move(150, 200);
            f.Release(150, 200);
            f.Frames(2);
            Assert.Equal(1, GameFixture.Get(depot, "nowTankNum"));
            f.Tap(540, 385);
            Assert.Equal("T2", f.Do(() => user.chuzhan.tankName));
            f.Tap(640, 35);
            // Selling the equipped T2 pays 150 coins and leaves T1 equipped.
            Assert.Equal("150,T1", Purse());
            Assert.Equal("T1", f.Do(() => user.chuzhan.tankName));
            f.Tap(640, 35);
            // With one tank left, a sale changes nothing and sets lyylt.
            Assert.Equal("150,T1", Purse());
            Assert.True((bool)GameFixture.Get(depot, "lyylt"));
            f.Tap(140, 385);
            f.WaitFor<MainScreenState>();
        }

        [Fact]
        public void Job07_StageSelectOpensOnlyTheStagesTheLevelReaches()
        {
            Owned(0);
            // At dengji 1 the tap on (440, 340) opens nothing, while the tap on (190, 280) opens
            // liexi.
            f.Do(() => user.dengji = 1);
            f.Go(new tollState());
            f.Tap(40, 430);
            f.WaitFor<MainScreenState>();
            tollState toll = f.Go(new tollState());
            f.Tap(440, 340);
            f.Frames(5);
            Assert.Same(toll, f.Screen);
            f.Tap(190, 280);
            f.WaitFor<MapManagerState>();
            Assert.Equal("liexi", MapManagerState.fubenming);
        }

        [Fact]
        public void Job08_BattleMovesFiresTakesRunesAndClearsMaps()
        {
            Owned(0);
            f.Do(() => user.dengji = 1);
            f.Go(new MapManagerState("liexi"));
            // A tank of 101 frames firing down starts at frame 89, after its run frames 69-88.
            Assert.Equal(89, f.Do(() =>
            {
                // The 101 null textures give the tank a frame list of that length without loading
                // any images.
                Tank big = new Tank { dr = Direction.Down, Tankmode = TankMode.Fire };
                big.tu.AddRange(new Texture2D[101]);
                RunAndFire.RunFire(Direction.Down, big, 0);
                return big.RunBegin;
            }));
            // liexi holds three maps, keyed liexi/1 to liexi/3. The battle starts on the first map
            // with four tanks in zhandoutank.
            Assert.Equal("liexi/1,liexi/2,liexi/3|liexi/1|4", f.Do(() => string.Join(",", MapManagerState.gameMap.Keys) + "|" + MapManagerState.dangqian + "|" + Tankxinxi.zhandoutank.Count));

            // Facing up from the start cell, the shell flies up the open column to the brick at row 5.
            f.Do(() => jiazaifure.jfires.Clear());
            f.Tap(740, 440);
            Assert.Equal("1", f.Do(() => string.Join(",", jiazaifure.jfires.Select(s => s.Shell.name))));
            // The wait lasts up to 10 seconds, until the tile entry keyed 56 is down to lifeValue
            // 25 or less.
            f.Until(() => MapManagerState.gameMap["liexi/1"].dmapEs["56"].lifeValue <= 25, 10);

            float y = f.Do(() => user.chuzhan.Y);
            // A drag from (90, 390) 45 pixels up, held for 20 frames, must move the equipped tank
            // at least 24 pixels up.
            f.Press(90, 390);
            f.Move(90, 345);
            f.Frames(20);
            f.Release(90, 345);
            Assert.True(f.Do(() => user.chuzhan.Y) <= y - 24);

            int ap = f.Do(() => dqzdsx.ap);
            f.Press(740, 440);
            // The fire button stays pressed, and the wait ends only when ap is exactly 100 below
            // its earlier value, because Until compares for equality on each frame.
            f.Until(() => dqzdsx.ap == ap - 100, 10);
            f.Release(740, 440);

            // A rune of kind 3, dropped at the tank's X and Y plus 17.65, is picked up within two
            // frames: dqzdsx.tank becomes 4 and dfw empties.
            f.Do(() => fuwenstate.dfw.Add(new paper(new Vector2(user.chuzhan.X + 17.65f, user.chuzhan.Y + 17.65f), CreatePaper.papers["3"].Clone())));
            f.Frames(2);
            Assert.Equal("4,0", f.Do(() => dqzdsx.tank + "," + fuwenstate.dfw.Count));

            // Each frame sets every tank's hp to 0 until the second map loads. The set counts each
            // tank instance once, so the first map fielded 17 tanks.
            var enemies = new HashSet<Tank>();
            f.Until(() =>
            {
                if (MapManagerState.mapIndex == 2)
                    return true;
                foreach (Tank t in Tankxinxi.zhandoutank)
                {
                    enemies.Add(t);
                    t.hp = 0;
                }
                return false;
            });
            Assert.Equal(17, enemies.Count);
            f.Frames(1);
            // One frame later the second map runs, again with four tanks.
            Assert.Equal("liexi/2|4", f.Do(() => MapManagerState.dangqian + "|" + Tankxinxi.zhandoutank.Count));

            // With hp and tank both at 0 the battle is lost, and the stage select comes back.
            f.Do(() => { dqzdsx.hp = 0; dqzdsx.tank = 0; });
            f.WaitFor<tollState>();
        }

        [Fact]
        public void Job09_PauseStopsTheBattleUntilContinueOrBack()
        {
            Owned(0);
            f.Go(new MapManagerState("liexi"));
            f.Tap(765, 30);
            Assert.True(GameMain.showPause);
            string At() { return f.Do(() => string.Join(";", Tankxinxi.zhandoutank.Select(t => t.X + "," + t.Y))); }
            // Tank positions are taken before and after 30 paused frames, and they must match.
            string still = At();
            f.Frames(30);
            Assert.Equal(still, At());
            // The tap on (500, 250) continues the battle. Pausing again and tapping (300, 250)
            // leaves for the stage select with the pause flag cleared.
            f.Tap(500, 250);
            Assert.False(GameMain.showPause);
            f.Tap(765, 30);
            f.Tap(300, 250);
            f.WaitFor<tollState>();
            Assert.False(GameMain.showPause);
        }

        [Fact]
        public void Job10_StageClearRewardsLevelsUpAndFlipsOneCard()
        {
            Owned(0);
            // The asserts fit 50 coins and 50 jingyan per clear, with 150 jingyan needed at dengji
            // 2: 120 + 50 = 170, which is 20 over, giving dengji 3 and jinbi 1050.
            f.Do(() => { user.dengji = 2; user.jingyan = 120; user.jinbi = 1000; });
            f.Go(new MapManagerState("liexi"));
            f.Until(() =>
            {
                if (f.Screen is boardState)
                    return true;
                foreach (Tank t in Tankxinxi.zhandoutank)
                    t.hp = 0;
                return false;
            });
            boardState board = f.WaitFor<boardState>();
            Assert.Equal("3,1050,20", f.Do(() => user.dengji + "," + user.jinbi + "," + user.jingyan));
            // Fixing RandKey and suijishu makes the flipped card's reward known. After the taps
            // jinbi is 1250, which is 200 above the 1050 left by the clear.
            f.Do(() => { GameFixture.Set(board, "RandKey", 1); GameFixture.Set(board, "suijishu", 5); });
            f.Tap(175, 175);
            f.Tap(375, 175);
            Assert.Equal(1250, f.Do(() => user.jinbi));
            f.Tap(720, 415);
            f.WaitFor<tollState>();
        }

        [Fact]
        public void Job11_BackKeyAsksBeforeQuittingPausesAndGoesHome()
        {
            f.Go(new MainScreenState());
            f.QuitAsked = false;
            // One frame of Back on the main screen asks before quitting, with a message box.
            f.HoldBack(1);
            // The message box is a window of its own, shown from a process SDL forks: once it is
            // up, press its first button, 确定.
            f.Until(() => Guide.IsVisible, 10);
            // The pause and the polling that follows give the box's window time to appear in the X
            // window tree, for up to 10 seconds.
            Thread.Sleep(1000);
            Match box = Match.Empty;
            Stopwatch w = Stopwatch.StartNew();
            while (!box.Success && w.Elapsed.TotalSeconds < 10)
                box = Regex.Match(Run("xwininfo", "-root -tree"), @"""退出 \?"".*?(\d+)x(\d+)\+(-?\d+)\+(-?\d+)");
            Assert.True(box.Success);
            // The click goes 24 pixels in from the left edge and 32 up from the bottom, where the
            // first button is. For a box at (100, 200) with height 150, it lands at (124, 318).
            int x = int.Parse(box.Groups[3].Value) + 24, y = int.Parse(box.Groups[4].Value) + int.Parse(box.Groups[2].Value) - 32;
            Run("xdotool", "sleep 0.5 mousemove " + x + " " + y + " sleep 0.2 click 1");
            f.Until(() => f.QuitAsked, 10);

            Owned(0);
            f.Go(new MapManagerState("liexi"));
            // In battle, one frame of Back flips the pause flag exactly once, to paused.
            Assert.Equal(1, f.HoldBack(1));
            Assert.True(GameMain.showPause);
            // Held over several frames, Back still toggles the pause screen once.
            Assert.Equal(1, f.HoldBack(3));
            Assert.False(GameMain.showPause);

            f.Go(new SellCenterState());
            // In the shop, Back goes to the main screen.
            f.HoldBack(1);
            f.WaitFor<MainScreenState>();
        }

        static string Run(string file, string args)
        {
            // Standard output is read to its end before WaitForExit, so a full pipe cannot stall
            // the child while the test waits on it.
            using (Process p = Process.Start(new ProcessStartInfo(file, args) { RedirectStandardOutput = true }))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void Job12_SavedProfileIsReadAgainAtTheNextStart()
        {
            // Owned(1, 0, 2) equips T2 and owns T2, T1 and T3 in that order, as the saved string
            // shows.
            Owned(1, 0, 2);
            f.Do(() => { user.dengji = 4; user.jinbi = 1234; user.jingyan = 56; });
            f.Go(new MainScreenState());
            string saved = f.Do(GameFixture.Profile);
            // The fields are emptied before user.jiazai, so matching the snapshot afterwards shows
            // that these values came from what jiazai read back.
            f.Do(() =>
            {
                user.dengji = 0;
                user.jinbi = 0;
                user.jingyan = 0;
                user.ytanke.Clear();
                user.jiazai();
            });
            Assert.Equal("4,T2,1234,56,T2+T1+T3", saved);
            Assert.Equal(saved, f.Do(GameFixture.Profile));
        }
    }
}
