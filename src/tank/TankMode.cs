/*
 * Enum listing three tank modes: Run, Fire and Trun.
 */
namespace tankTest.tank
{
    public enum TankMode
    {
        Run,
        Fire,
        Trun
    }
}
