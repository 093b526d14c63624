/*
 * Keeps the current battle stats of the player's tank in static fields so they persist across
 * stage changes. chushi derives them from User.user.chuzhan and the level and sets three lives;
 * swchushsheng recomputes the stats but keeps the life count.
 */
using tankTest.tank;

namespace tankTest.User
{
    class dqzdsx
    {
        public static int gongji = 0;
        public static int hp = 0;
        public static int ap = 0;
        public static int aphf = 0;
        public static float sudu = 0;
        public static int tank = 3;
        //因为切换关卡，所以需要用新的参数记住现在坦克状态
        public static void chushi()
        {
            //仅用于及第页面开始，进入战斗页面
            gongji = (int)(User.user.chuzhan.gongji * 0.2 * (User.user.dengji - 1) + User.user.chuzhan.gongji);
            // Attack, hp and ap each grow by 20% of their base per level above 1, then truncate.
            // For example, base hp 100 at dengji 3 gives 100*0.2*2+100 = 140.
            hp = (int)(User.user.chuzhan.hp * 0.2 * (User.user.dengji - 1) + User.user.chuzhan.hp);
            ap = (int)(User.user.chuzhan.ap * 0.2 * (User.user.dengji - 1) + User.user.chuzhan.ap);
            aphf = User.user.chuzhan.aphf;
            sudu = User.user.chuzhan.sudu;
            tank = 3;
        }

        //通关跳转页面，用于成功跳转后的重置
        public static void swchushsheng()
        {
            gongji = (int)(User.user.chuzhan.gongji * 0.2 * (User.user.dengji - 1) + User.user.chuzhan.gongji);
            hp = (int)(User.user.chuzhan.hp * 0.2 * (User.user.dengji - 1) + User.user.chuzhan.hp);
            ap = (int)(User.user.chuzhan.ap * 0.2 * (User.user.dengji - 1) + User.user.chuzhan.ap);
            aphf = User.user.chuzhan.aphf;
            sudu = User.user.chuzhan.sudu;
        }
    }
}
