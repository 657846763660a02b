/// <summary>
/// A pick-up that acts on the player who touches it.
/// </summary>
public interface ICollectible
{
    void Collect(PlayerController player);
}
