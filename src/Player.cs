/// <summary>
/// Holds just two enums: bullet kinds and firing modes.
/// </summary>
public class Player
{
    public enum BulletTypes { Bullet, Laser }
    public enum FireMode { Semi, Auto, Burst }
}
