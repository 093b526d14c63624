/*
 * Enum with two hurt kinds, Invincible and HealthPoint.
 */
namespace tankTest.map
{
    public enum HurtType
    {
        Invincible,//无敌
        HealthPoint //生命值
    }
}
