/// <summary>
/// Groups an attacker, a target, the tile involved and an integer damage amount.
/// </summary>
public class SingleTileAttackInfo
{
    public CharacterBase attacker;
    public CharacterBase target;
    public Tile theTile;
    public int damageAmount;
}
