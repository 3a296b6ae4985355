/// <summary>
/// IMovement with nothing added, so swimming uses only the movement members.
/// </summary>
public interface ISwim : IMovement
{
}
