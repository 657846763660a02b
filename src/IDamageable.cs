/// <summary>
/// Anything that bullets and the Yeah wave can hurt.
/// </summary>
public interface IDamageable
{
    void GetDamage(int numDamages);
}
