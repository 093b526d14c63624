/*
 * Checks the rules under the jobs directly. It builds small maps, tanks, shells and boards, calls
 * the collision, shell, stage gate, reward and stat methods, and asserts on their results without
 * playing. Most of these tests first put the game on the main screen and run their body inside one
 * Do on the game thread. Those that add to the game's static lists empty them in finally blocks,
 * so later tests start clear.
 */
using System.Reflection;
using Microsoft.Xna.Framework;
using tankTest.Action;
using tankTest.fuwen;
using tankTest.map;
using tankTest.pengzhuan;
using tankTest.State;
using tankTest.tank;
using tankTest.User;
using Xunit;

namespace TankTest.Tests
{
    /// <summary>The rules the jobs rest on, run on the game's own thread between frames.</summary>
    [Collection("game")]
    public class RuleTests
    {
        readonly GameFixture f;
        public RuleTests(GameFixture f) { this.f = f; }

        /// <summary>A map from the game's tile table: 1 is a brick (v50), 2 an "i" tile.</summary>
        static Map Grid(params string[] rows)
        {
            // Loadyuansu loads the game's tile table before the map is built. Rows that are not
            // given are filled with 0. Each row that is given needs at least 13 characters, one
            // digit per column.
            MapManagerState.Loadyuansu();
            Map m = new Map();
            for (int r = 0; r < 10; r++)
                for (int c = 0; c < 13; c++)
                    m.map[r, c] = r < rows.Length ? rows[r][c] - '0' : 0;
            m.jiadmapEs();
            return m;
        }

        static Tank At(int row, int col)
        {
            // Cells are 48 pixels apart, so At(5, 6) is X 446.35, Y 222.35.
            return new Tank { X = 158.35f + 48 * col, Y = -17.65f + 48 * row };
        }

        [Fact]
        public void TanksAreBlockedByTilesTheMapEdgeAndOtherTanks()
        {
            f.Go(new MainScreenState());
            f.Do(() =>
            {
                user.chuzhan = Tankxinxi.jtankxinxi()[0].Clone();
                // The only brick is at row 4, column 6, straight above the tank at row 5, column
                // 6. jiance returns false where the way is blocked.
                Map m = Grid("0000000000000", "0000000000000", "0000000000000", "0000000000000", "0000001000000");
                Tank t = At(5, 6);
                Assert.False(pjiance.jiance(t, Direction.Up, m));
                Assert.True(pjiance.jiance(t, Direction.Down, m));
                Assert.True(pjiance.jiance(t, Direction.Left, m));
                Assert.True(pjiance.jiance(t, Direction.Right, m));
                // A tank on an edge row or column cannot move off the map.
                Assert.False(pjiance.jiance(At(0, 2), Direction.Up, m));
                Assert.False(pjiance.jiance(At(9, 2), Direction.Down, m));
                Assert.False(pjiance.jiance(At(3, 0), Direction.Left, m));
                Assert.False(pjiance.jiance(At(3, 12), Direction.Right, m));
                // Another tank directly below blocks Down but not Left. zhandoutank is the game's
                // shared list, so it is emptied in finally even when an assert fails.
                Tankxinxi.zhandoutank.Add(At(6, 6));
                try
                {
                    Assert.False(pjiance.jiance(t, Direction.Down, m));
                    Assert.True(pjiance.jiance(t, Direction.Left, m));
                }
                finally
                {
                    Tankxinxi.zhandoutank.Clear();
                }
            });
        }

        [Fact]
        public void ShellsWearBricksDownByTheirLifeButNeverClearAnITile()
        {
            f.Go(new MainScreenState());
            f.Do(() =>
            {
                // Row 2 has a brick at column 3 and an i tile at column 5; column 4 is empty.
                Map m = Grid("0000000000000", "0000000000000", "0001020000000");
                Fire Shot(float x, float y) { return new Fire(new shellNode(12, 5), new Vector2(x, y), Direction.Up, 30, 0); }
                // AtCell(2, 3) aims at X 342.55, Y 116.
                Fire AtCell(int row, int col) { return Shot(178.55f + 48 * col + 20, 48 * row + 20); }
                try
                {
                    pjiance.zdpc(AtCell(2, 3), m);
                    // This shell leaves the brick at 1 after one hit and clears it to 0 after the
                    // second.
                    Assert.Equal(1, m.map[2, 3]);
                    pjiance.zdpc(AtCell(2, 3), m);
                    Assert.Equal(0, m.map[2, 3]);
                    for (int i = 0; i < 3; i++)
                        pjiance.zdpc(AtCell(2, 5), m);
                    // Three hits still leave the i tile at 2.
                    Assert.Equal(2, m.map[2, 5]);

                    Fire through = AtCell(2, 4), off = Shot(400, -5);
                    pjiance.zdpc(through, m);
                    pjiance.zdpc(off, m);
                    // A shell over the empty cell is not listed in swfires, while one above the
                    // top edge, at Y -5, is.
                    Assert.DoesNotContain(through, jiazaifure.swfires);
                    Assert.Contains(off, jiazaifure.swfires);
                }
                finally
                {
                    jiazaifure.swfires.Clear();
                    MapManagerState.explosions.Clear();
                }
            });
        }

        [Fact]
        public void EachStageOpensAtItsLevel()
        {
            int[] need = { 1, 2, 3, 5, 7, 10, 13, 16, 20 };
            // IsOpen is private, so it is called by reflection, here on the test thread with a
            // tollState built outside the game. Each stage must be shut one level below its need
            // and open at it; for example, stage 4 opens at 5.
            MethodInfo gate = typeof(tollState).GetMethod("IsOpen", BindingFlags.NonPublic | BindingFlags.Instance);
            tollState toll = new tollState();
            for (int i = 0; i < need.Length; i++)
            {
                Assert.False((bool)gate.Invoke(toll, new object[] { i + 1, need[i] - 1 }));
                Assert.True((bool)gate.Invoke(toll, new object[] { i + 1, need[i] }));
            }
        }

        [Fact]
        public void StageClearLevelsUpAtItsThresholdAndEachCardGivesItsReward()
        {
            f.Go(new MainScreenState());
            f.Do(() =>
            {
                // At dengji 3 a clear adds 50 jingyan. From 174 that gives 224 and no level up;
                // from 175 it reaches 225, which gives dengji 4 with 0 left.
                user.dengji = 3;
                user.jingyan = 174;
                new boardState().OnLoad();
                Assert.Equal("3,224", user.dengji + "," + user.jingyan);
                user.jingyan = 175;
                new boardState().OnLoad();
                Assert.Equal("4,0", user.dengji + "," + user.jingyan);

                // Flip fixes RandKey and suijishu, flips the card, and reports the change in
                // jinbi, the change in jingyan, and the first newly owned tank, or - when there is
                // none.
                string Flip(int key, int amount)
                {
                    boardState b = new boardState();
                    GameFixture.Set(b, "RandKey", key);
                    GameFixture.Set(b, "suijishu", amount);
                    int coins = user.jinbi, experience = user.jingyan, owned = user.ytanke.Count;
                    b.fanpai();
                    return (user.jinbi - coins) + "," + (user.jingyan - experience) + "," +
                        (user.ytanke.Count > owned ? user.ytanke[owned].tankName : "-");
                }
                // At dengji 7, RandKey 1 with 8 gives 400 coins and RandKey 2 with 9 gives 50
                // jingyan. RandKey 3 gives T2 with 2 and with 50 but nothing with 6. At dengji 25,
                // RandKey 3 with 2 gives nothing.
                user.dengji = 7;
                Assert.Equal("400,0,-", Flip(1, 8));
                Assert.Equal("0,50,-", Flip(2, 9));
                Assert.Equal("0,0,T2", Flip(3, 2));
                Assert.Equal("0,0,-", Flip(3, 6));
                Assert.Equal("0,0,T2", Flip(3, 50));
                user.dengji = 25;
                Assert.Equal("0,0,-", Flip(3, 2));
            });
        }

        [Fact]
        public void BattleStatsScaleByLevelAndRunesGiveTheirBonus()
        {
            f.Go(new MainScreenState());
            f.Do(() =>
            {
                user.dengji = 3;
                user.chuzhan = Tankxinxi.jtankxinxi()[0].Clone();
                // At dengji 3 with T1 equipped, chushi sets gongji 28, hp 280, ap 140, tank 3 and
                // sudu 6.
                dqzdsx.chushi();
                string Stats() { return dqzdsx.gongji + "," + dqzdsx.hp + "," + dqzdsx.ap + "," + dqzdsx.tank + "," + dqzdsx.sudu; }
                Assert.Equal("28,280,140,3,6", Stats());

                // With hp, ap and tank first knocked down, runes 1 to 5, with 3 taken twice, leave
                // gongji at 33 and sudu at 7, restore hp to 280 and ap to 140, and set tank to 6.
                dqzdsx.hp = 1;
                dqzdsx.ap = 0;
                dqzdsx.tank = 5;
                foreach (string rune in new[] { "1", "2", "3", "3", "4", "5" })
                    fuwenxiaoguo.leigai(new paper(Vector2.Zero, new paperNode(0, rune)));
                Assert.Equal("33,280,140,6,7", Stats());

                dqzdsx.tank = 2;
                // swchushsheng puts gongji and sudu back to 28 and 6 and keeps the tank value of
                // 2.
                dqzdsx.swchushsheng();
                Assert.Equal("28,280,140,2,6", Stats());
            });
        }
    }
}
