namespace RPGSystem
{
    public enum ETilePowerUpType
    {
        none,
        drain,
        freeze,
        poison,
        health,
        multiplier_2x
    }
}
