/*
 * Applies the effect of the current card, chosen by its PaperName "1" to "5", to the battle stats
 * in dqzdsx; any other name changes nothing.
 */
using System.IO.IsolatedStorage;

namespace tankTest.fuwen
{
    class fuwenxiaoguo
    {
        public static void leigai(tankTest.State.paper p)
        {
            if (p.PaperNow.PaperName == "1")
            {
                // HP grows 20 percent of the equipped tank's base per level above 1: base 100 at
                // level 3 gives 100 * 0.2 * 2 + 100 = 140, truncated to int.
                tankTest.User.dqzdsx.hp = (int)(tankTest.User.user.chuzhan.hp * 0.2 * (tankTest.User.user.dengji -1) + tankTest.User.user.chuzhan.hp); 
            }
            else if (p.PaperNow.PaperName == "2")
            {
                tankTest.User.dqzdsx.ap = (int)(tankTest.User.user.chuzhan.ap * 0.2 * (tankTest.User.user.dengji - 1) + tankTest.User.user.chuzhan.ap); 

            }
            else if (p.PaperNow.PaperName == "3")
            {
                // The count rises by one only while it is below 6.
                if (tankTest.User.dqzdsx.tank < 6)
                    tankTest.User.dqzdsx.tank++;
            }
            else if (p.PaperNow.PaperName == "4")
            {
                // Attack grows by 20 percent of its current value, truncated: 15 becomes 18, and
                // any value below 5 gains nothing.
                tankTest.User.dqzdsx.gongji += (int)(tankTest.User.dqzdsx.gongji * 0.2);               
            }
            else if (p.PaperNow.PaperName == "5")
            {
                tankTest.User.dqzdsx.sudu++;
            }
        }
    }
}
