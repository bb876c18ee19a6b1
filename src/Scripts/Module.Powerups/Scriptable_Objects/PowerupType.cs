namespace Alrenix.Module.Powerup
{
public enum PowerupType
{
    Pickup,
    Spawn_Frequency
}
}
